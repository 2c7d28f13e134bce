// Stand-in for the Unity engine (UnityEngine): Object with Unity's null semantics, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		string objName;
		internal bool destroyed, destroyPending;

		public virtual string name { get => objName ?? ""; set => objName = value; }
		public int GetInstanceID() => id;
		public override int GetHashCode() => id;
		public override bool Equals(object o) => o is Object ob ? ReferenceEquals(this, ob) : (o == null && destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);

		internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.id = ++nextId; o.destroyed = o.destroyPending = false; return o; }

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj) || obj.destroyPending) return;
			if (t > 0) { Runtime.delayedDestroys.Add((obj, Time.time + t)); return; }
			obj.destroyPending = true;
			Runtime.pendingDestroys.Add(obj);
		}
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Here a child object gets its root marked to be kept. Unity only warns for a non-root
			// object and does not keep it.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) => Runtime.Instantiate(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Runtime.Instantiate(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type t) { foreach (Object o in Runtime.FindObjects(t)) return o; return null; }
		public static T[] FindObjectsOfType<T>() where T : Object { var l = new List<T>(); foreach (Object o in Runtime.FindObjects(typeof(T))) l.Add((T)o); return l.ToArray(); }
	}
}
