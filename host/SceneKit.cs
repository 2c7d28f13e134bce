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
				t = new[] { typeof(Main), typeof(UIRoot), typeof(Vuforia.ImageTargetBehaviour), typeof(BezierSplineComponent), typeof(Camera) }.Select(x => x.Assembly)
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
						if (go != null) child.transform.SetParent(go.transform, false);   // placed at its parent, as a new object in a scene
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

		/// <summary>
		/// The NGUI root: "UI Root" with its "Camera" child, where the screens go; the camera orthographic with a UI unit a
		/// screen pixel. The UI stands aside (x = 5000) so the 3-D cameras' rays never meet its colliders.
		/// </summary>
		public static GameObject UiCamera()
		{
			GameObject ui = Make(null, "UI Root:UIRoot", "UI Root/Camera:Camera,UICamera");
			Camera cam = ui.GetComponent<Camera>();
			(cam.orthographic, cam.orthographicSize) = (true, UnityEngine.Screen.height / 2f);
			ui.transform.parent.position = new Vector3(5000, 0, 0);
			return ui;
		}

		/// <summary>The screen as the scene saves it hidden, as Gui.hide leaves one: its children off, its panel faded out.</summary>
		public static T Hidden<T>(T screen) where T : Component
		{
			NGUITools.SetActiveChildren(screen.gameObject, false);
			screen.GetComponent<UIPanel>().alpha = 0;
			return screen;
		}

		/// <summary>A tappable button: its NGUI collider and the ButtonSendMessage the GUIs configure.</summary>
		public static string Button(string path) => path + ":ButtonSendMessage,BoxCollider";

		/// <summary>A screen under the UI camera: a UIPanel root carrying T (BuildScreen), placed with the UI.</summary>
		public static T Screen<T>(GameObject ui, string name, params string[] specs) where T : Component
		{
			Make(ui, name + (name.Contains(':') ? ",UIPanel" : ":UIPanel"));
			T screen = BuildScreen<T>(ui, name, specs);
			screen.transform.localPosition = Vector3.zero;
			return screen;
		}

		/// <summary>
		/// Registers a body prefab under its Resources path (named by its last part): CelestInteraction on the root, the
		/// child "planet" that turns (tag CelestBody, a collider), the child "lights", and the children of specs. Bodies spin
		/// RIGHT (the comparator turns Venus LEFT).
		/// </summary>
		public static GameObject Body(string path, params string[] specs)
		{
			GameObject body = EngineHost.NewPrefab(path.Substring(path.LastIndexOf('/') + 1));
			body.AddComponent<CelestInteraction>().AutomaticRotationYDirection = CelestInteraction.rotationDirection.RIGHT;
			Make(body, "planet:SphereCollider", "lights");
			body.transform.Find("planet").tag = "CelestBody";
			Make(body, specs);
			EngineHost.RegisterPrefab(path, body);
			return body;
		}
	}
}
