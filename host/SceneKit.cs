using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SolarSystem.Host
{
	/// <summary>
	/// Builds scene objects as a Unity scene holds them: a tree of named objects with their components,
	/// inspector fields filled before Awake. A spec reads "Parent/Child:Comp1,Comp2"; each segment of
	/// the path is created when absent and the components go on its last object.
	/// </summary>
	public static class SceneKit
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		public static Type TypeNamed(string name)
		{
			if (!types.TryGetValue(name, out Type t))
			{
				t = AppDomain.CurrentDomain.GetAssemblies()
					.Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
					.FirstOrDefault(x => x != null && typeof(Component).IsAssignableFrom(x));
				types[name] = t ?? throw new ArgumentException("No component type " + name);
			}
			return t;
		}

		/// <summary>Creates the objects of each spec under parent (the scene root when null); returns the last one.</summary>
		public static GameObject Make(GameObject parent, params string[] specs)
		{
			GameObject last = null;
			foreach (string spec in specs)
			{
				string[] parts = spec.Split(':');
				GameObject go = parent;
				foreach (string name in parts[0].Split('/'))
				{
					Transform found = go == null ? GameObject.Find("/" + name)?.transform : go.transform.Find(name);
					if (found == null)
					{
						GameObject child = new GameObject(name);
						if (go != null) child.transform.parent = go.transform;
						found = child.transform;
					}
					go = found.gameObject;
				}
				if (parts.Length > 1)
					foreach (string c in parts[1].Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
					{
						Type type = TypeNamed(c);
						if (go.GetComponent(type) == null) go.AddComponent(type);
					}
				last = go;
			}
			return last;
		}

		/// <summary>
		/// Builds a screen: the root object with the children of specs, then the component T with its
		/// inspector fields (and those of every component below) wired to the objects named like them;
		/// Awake runs once the root is active.
		/// </summary>
		public static T BuildScreen<T>(GameObject parent, string name, params string[] specs) where T : Component
		{
			GameObject root = Make(parent, name);
			root.SetActive(false);
			Make(root, specs);
			T main = root.GetComponent<T>() ?? root.AddComponent<T>();
			Wire(root);
			root.SetActive(true);
			return main;
		}

		/// <summary>Fills each empty GameObject or component field of the components in the tree with the object named like the field.</summary>
		public static void Wire(GameObject root)
		{
			var named = root.GetComponentsInChildren<Transform>(true).GroupBy(t => t.name).ToDictionary(g => g.Key, g => g.First().gameObject);
			foreach (Component c in root.GetComponentsInChildren<Component>(true))
				for (Type t = c.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
						if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
						if (!named.TryGetValue(f.Name, out GameObject go) && !named.TryGetValue(char.ToUpper(f.Name[0]) + f.Name.Substring(1), out go)) continue;
						if (f.FieldType == typeof(GameObject)) f.SetValue(c, go);
						else if (f.FieldType == typeof(Transform)) f.SetValue(c, go.transform);
						else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
							f.SetValue(c, go.GetComponent(f.FieldType) ?? go.AddComponent(f.FieldType));
					}
		}

		/// <summary>The NGUI root: "UI Root" with its "Camera" child, where the screens go.</summary>
		public static GameObject UiCamera()
		{
			return Make(null, "UI Root:UIRoot", "UI Root/Camera:Camera,UICamera");
		}
	}
}
