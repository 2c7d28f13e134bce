// Stand-in for the Unity engine (UnityEngine): the object registry, message calls, frame loop and scene loading.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<(Object obj, float at)> delayedDestroys = new List<(Object, float)>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		internal static readonly List<(int index, string name, Action build)> scenes = new List<(int, string, Action)>();
		internal static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		internal static bool inFrame, buildingPrefab;
		internal static readonly List<Action> afterFrame = new List<Action>();
		static readonly Dictionary<(Type, string), (MethodInfo method, Type param)[]> methodCache = new Dictionary<(Type, string), (MethodInfo, Type)[]>();

		internal static void Reset()
		{
			objects.Clear(); coroutines.Clear(); pendingDestroys.Clear(); delayedDestroys.Clear();
			prefabs.Clear(); scenes.Clear(); touching.Clear(); pendingLoad = null; pendingOp = null; afterFrame.Clear();
			inFrame = buildingPrefab = false;
		}

		// ---- reflection-based message calls ----
		// The methods of that name taking no argument (param null) or one, each with its parameter type, cached per type.
		static (MethodInfo method, Type param)[] Methods(Type t, string name)
		{
			lock (methodCache)
			{
				if (methodCache.TryGetValue((t, name), out var ms)) return ms;
				var l = new List<(MethodInfo method, Type param)>();
				for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(object); b = b.BaseType)
					foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (m.Name != name || m.IsGenericMethodDefinition || l.Exists(x => x.method.GetBaseDefinition() == m.GetBaseDefinition())) continue;
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length <= 1) l.Add((m, ps.Length == 0 ? null : ps[0].ParameterType));
					}
				return methodCache[(t, name)] = l.ToArray();
			}
		}

		// Calls the method by name with no argument or one; an IEnumerator result is returned (not started).
		internal static object CallMethod(Component target, string name, object value, out bool found)
		{
			found = false;
			(MethodInfo method, Type param) m0 = default, m1 = default;
			foreach (var m in Methods(target.GetType(), name))
			{
				if (m.param == null) { if (m0.method == null) m0 = m; }
				else if (m1.method == null && (value == null || m.param.IsInstanceOfType(value))) m1 = m;
			}
			var pick = value != null ? (m1.method != null ? m1 : m0) : (m0.method != null ? m0 : m1);
			if (pick.method == null) return null;
			found = true;
			object[] args = pick.param == null ? null : new object[] { value ?? DefaultOf(pick.param) };
			try { return pick.method.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
			catch (Exception e) { Debug.LogException(e, target); }
			return null;
		}
		static object DefaultOf(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;

		// A message call: an IEnumerator result starts a coroutine, as Unity does.
		internal static bool Message(MonoBehaviour mb, string name, object value = null)
		{
			object r = CallMethod(mb, name, value, out bool found);
			if (r is IEnumerator e && !Object.IsNull(mb)) mb.StartCoroutineNamed(e, null);
			return found;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (Object.IsNull(go) || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= Message(mb, name, value);
			return any;
		}

		internal static bool TypeNamed(Type t, string name) { for (; t != null; t = t.BaseType) if (t.Name == name || t.FullName == name) return true; return false; }

		// ---- components and activation ----
		internal static Component AddComponent(GameObject go, Type t)
		{
			if (t == typeof(Transform)) return go.transform;
			if (t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) { Debug.LogError("AddComponent: cannot add " + t.Name); return null; }
			foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && go.GetComponent(req) == null) AddComponent(go, req);
			Component c = (Component)Activator.CreateInstance(t, true);
			go.Attach(c);
			if (c is MonoBehaviour mb) Refresh(mb);
			return c;
		}

		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.go == null || !mb.go.inScene) return;
			bool act = mb.go.activeInHierarchy;
			if (act && !mb.awoken)
			{
				mb.awoken = true;
				Message(mb, "Awake");
				if (mb.destroyed) return;
				act = mb.go.activeInHierarchy;
			}
			bool should = act && mb.enabled;
			if (should && !mb.live) { mb.live = true; Message(mb, "OnEnable"); }
			else if (!should) Disable(mb);
		}
		static void Disable(MonoBehaviour mb) { if (mb.live) { mb.live = false; Message(mb, "OnDisable"); } }

		internal static void ActivationChanged(GameObject go, bool activating)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (activating) Refresh(mb);
					else { Disable(mb); StopCoroutines(mb); }
				}
				else if (c is Animation a && !activating) a.Deactivated();
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.go.activeSelfFlag) ActivationChanged(ch.go, activating);
		}

		internal static void SetInScene(GameObject go, bool inScene)
		{
			bool wasActive = go.activeInHierarchy;
			if (!inScene && wasActive) ActivationChanged(go, false);
			Mark(go, inScene);
			if (inScene && go.activeInHierarchy) ActivationChanged(go, true);
		}
		static void Mark(GameObject go, bool inScene) { go.inScene = inScene; foreach (Transform c in go.transform.children) Mark(c.go, inScene); }

		internal static void StopCoroutines(MonoBehaviour mb) { foreach (Coroutine c in coroutines.ToArray()) if (c.owner == mb) c.Stop(); }

		// ---- finding ----
		internal static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in objects.ToArray())
			{
				if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parentT; ok = t != null && t.go.name == parts[i]; }
				if (ok && (!rooted || t.parentT == null)) return g;
			}
			return null;
		}

		internal static IEnumerable<Object> FindObjects(Type t)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				if (t.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray()) if (!c.destroyed && t.IsInstanceOfType(c)) yield return c;
			}
		}

		// ---- destruction ----
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) ActivationChanged(go, false);
				DestroyTree(go);
				go.transform.parentT?.children.Remove(go.transform);
				go.transform.parentT = null;
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) Teardown(mb);
				c.destroyed = true;
				c.go?.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.go);
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb) Teardown(mb);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}
		// A behaviour going away: OnDisable if still live (in a tree, the tree's deactivation already did it),
		// its coroutines stopped, OnDestroy if it had its Awake.
		static void Teardown(MonoBehaviour mb) { Disable(mb); StopCoroutines(mb); if (mb.awoken) Message(mb, "OnDestroy"); }

		// Destroys what Destroy queued, and what their OnDisable/OnDestroy queue in turn.
		internal static void FlushDestroys()
		{
			while (pendingDestroys.Count > 0)
			{
				Object[] ds = pendingDestroys.ToArray();
				pendingDestroys.Clear();
				foreach (Object o in ds) { o.destroyPending = false; DestroyNow(o); }
			}
		}

		// ---- Instantiate: a deep copy of the hierarchy, references inside it pointing into the copy ----
		internal static Object Instantiate(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null) { Object o = original.ShallowCopy(); o.name = original.name + "(Clone)"; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(srcGo, map);
			copy.name = srcGo.name + "(Clone)";
			foreach (object c in new List<object>(map.Values)) if (c is Component comp && !(c is Transform)) RemapFields(comp, map, 0);
			Transform t = copy.transform;
			t.position = place ? pos : srcGo.transform.position;
			t.rotation = place ? rot : srcGo.transform.rotation;
			SetInScene(copy, !buildingPrefab);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			Transform st = src.transform;
			Transform t = new Transform { localPosition = st.localPosition, localRotation = st.localRotation, localScale = st.localScale };
			GameObject g = new GameObject(src.name, t) { activeSelfFlag = src.activeSelfFlag, inScene = false, tag = src.tag, layer = src.layer };
			map[src] = g; map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				// ShallowCopy copies every field, including private and non-serialized ones, and
				// RemapFields then walks all of them. Unity's Instantiate copies only serialized
				// fields and leaves the others at their defaults in the clone.
				Component cc = (Component)c.ShallowCopy();
				if (cc is Renderer r) r.sharedMaterials = (Material[])r.sharedMaterials.Clone();   // a copy keeps its own material slots
				if (cc is MonoBehaviour mb) { mb.awoken = mb.live = mb.started = false; }
				g.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform ch in st.children)
			{
				GameObject cg = CloneTree(ch.go, map);
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return g;
		}

		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static void RemapFields(object o, Dictionary<object, object> map, int depth)
		{
			for (Type t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.FieldType.IsPrimitive || f.FieldType == typeof(string) || f.FieldType.IsEnum) continue;
					object v = f.GetValue(o);
					object r = Remap(v, map, depth);
					if (!ReferenceEquals(v, r)) f.SetValue(o, r);
				}
		}
		static object Remap(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string || v is Delegate || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (map.TryGetValue(v, out object done)) return done;
			if (v is Object) return v;
			Type t = v.GetType();
			if (v is Array a)
			{
				if (t.GetElementType().IsPrimitive) return a.Clone();
				Array na = (Array)a.Clone();
				map[v] = na;
				for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (object e in (IList)v) nl.Add(Remap(e, map, depth + 1));
				return nl;
			}
			if (!t.IsValueType && (t.Attributes & TypeAttributes.Serializable) != 0 && depth < 6 && t.Assembly != typeof(object).Assembly)
			{
				object c = memberwiseClone.Invoke(v, null);
				map[v] = c;
				RemapFields(c, map, depth + 1);
				return c;
			}
			// Two kinds of class instance stay shared between original and clone here: a class
			// that is not [Serializable], and a [Serializable] one nested six or more levels deep.
			// Unity would not carry such a non-serializable reference over at all.
			return v;
		}

		// ---- scenes ----
		static (int index, string name, Action build)? pendingLoad;
		static AsyncOperation pendingOp;

		internal static AsyncOperation LoadLevel(int index, string name, bool async)
		{
			var op = new AsyncOperation();
			foreach (var s in scenes)
				if (name == null ? s.index == index : s.name == name)
				{
					pendingLoad = s; pendingOp = op;
					if (!inFrame && !async) DoPendingLoad();
					return op;
				}
			Debug.LogError("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
			op.done = true;
			return op;
		}

		internal static void DoPendingLoad()
		{
			if (pendingLoad == null || (pendingOp != null && !pendingOp.allowSceneActivation)) return;
			var s = pendingLoad.Value; AsyncOperation op = pendingOp;
			pendingLoad = null; pendingOp = null;
			foreach (GameObject g in objects.ToArray())
				if (!g.destroyed && g.inScene && g.transform.parentT == null && !g.keepOnLoad) DestroyNow(g);
			pendingDestroys.RemoveAll(o => o.destroyed);
			Application.loadedLevelIndex = s.index;
			try { s.build?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
			if (op != null) op.done = true;
			SendAll("OnLevelWasLoaded", s.index);
		}

		// The message to every behaviour of every active object in the scene.
		internal static void SendAll(string name, object value = null) { foreach (GameObject g in objects.ToArray()) if (!g.destroyed) Send(g, name, value); }

		// ---- the frame loop ----
		static void ForBehaviours(Action<MonoBehaviour> act, bool needStarted)
		{
			foreach (GameObject g in objects.ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.live && mb.started == needStarted && g.activeInHierarchy)
						act(mb);
			}
		}

		internal static void Frame(float dt)
		{
			inFrame = true;
			try
			{
				Time.Advance(dt);
				foreach (var d in delayedDestroys.ToArray()) if (Time.time >= d.at) { delayedDestroys.Remove(d); Object.Destroy(d.obj); }
				ForBehaviours(mb => { mb.started = true; Message(mb, "Start"); }, false);
				// FixedUpdate runs exactly once per frame, whatever dt is. Unity runs it on its
				// fixed timestep, which can mean zero, one or several times in a frame.
				ForBehaviours(mb => Message(mb, "FixedUpdate"), true);
				Physics.Triggers();
				ForBehaviours(mb => Message(mb, "Update"), true);
				foreach (Coroutine c in coroutines.ToArray()) if (!Object.IsNull(c.owner) && c.Ready(false)) c.Step();
				foreach (Object o in FindObjects(typeof(Animation))) if (o is Animation a && a.enabled) a.Tick();
				ForBehaviours(mb => Message(mb, "LateUpdate"), true);
				foreach (Coroutine c in coroutines.ToArray()) if (!Object.IsNull(c.owner) && c.Ready(true)) c.Step();
				FlushDestroys();
				coroutines.RemoveAll(c => c.done || Object.IsNull(c.owner));
				DoPendingLoad();
			}
			finally
			{
				inFrame = false;
				Input.EndFrame();
				foreach (Action a in afterFrame.ToArray()) { afterFrame.Remove(a); a(); }
			}
		}
	}
}
