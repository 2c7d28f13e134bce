// Stand-in for the Unity engine (UnityEngine): colliders, raycasts against collider bounds and trigger events.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		public virtual Bounds bounds => Physics.WorldBounds(transform, Vector3.zero, Vector3.one);
		/// <summary>
		/// The hit test uses the collider's world-space axis-aligned bounds. A rotated box, a
		/// capsule or a mesh is therefore hit as its enclosing box, not as its exact shape as in
		/// Unity.
		/// </summary>
		internal virtual bool Hit(Ray ray, out float dist) => bounds.IntersectRay(ray, out dist);
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!Hit(ray, out float d) || d > maxDistance) return false;
			// The normal is always the reversed ray direction, not the surface normal that Unity
			// reports.
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this, normal = -ray.direction };
			return true;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		public override Bounds bounds => Physics.WorldBounds(transform, center, size);
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); } }
		public override Bounds bounds => new Bounds(transform.TransformPoint(center), Vector3.one * 2 * WorldRadius);
		internal override bool Hit(Ray ray, out float dist)
		{
			Vector3 c = transform.TransformPoint(center), oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			dist = 0;
			if (disc < 0) return false;
			float s = (float)Math.Sqrt(disc), t = -b - s;
			if (t < 0) t = -b + s;
			if (t < 0) return false;
			dist = q <= 0 ? 0 : t;
			return true;
		}
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		public override Bounds bounds { get { Vector3 s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return Physics.WorldBounds(transform, center, s); } }
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public override Bounds bounds
		{
			get
			{
				Mesh m = sharedMesh ?? GetComponent<MeshFilter>()?.sharedMesh;
				Bounds l = m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.one);
				return Physics.WorldBounds(transform, l.center, l.size);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 e = size * 0.5f;
			Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
				b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
			return b;
		}

		static List<Collider> Live()
		{
			var l = new List<Collider>();
			foreach (Object o in Runtime.FindObjects(typeof(Collider))) if (o is Collider c && c.enabled) l.Add(c);
			return l;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Live())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(ray, maxDistance, layerMask);
			hit = all.Length > 0 ? all[0] : default;
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers);

		// Trigger enter/exit between overlapping colliders (one of them a trigger), sent to both objects.
		internal static void Triggers()
		{
			List<Collider> cs = Live();
			var bounds = new Bounds[cs.Count];
			for (int i = 0; i < cs.Count; i++) bounds[i] = cs[i].bounds;
			var now = new HashSet<(int, int)>();
			var byId = new Dictionary<int, Collider>();
			foreach (Collider c in cs) byId[c.GetInstanceID()] = c;
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++)
				{
					// Unlike Unity, a trigger pair here needs no Rigidbody, and overlap is judged
					// by bounds alone. No OnTriggerStay is ever sent, though Unity sends it while
					// a pair keeps touching.
					if (!cs[i].isTrigger && !cs[j].isTrigger) continue;
					if (cs[i].gameObject == cs[j].gameObject || !bounds[i].Intersects(bounds[j])) continue;
					int a = cs[i].GetInstanceID(), b = cs[j].GetInstanceID();
					now.Add(a < b ? (a, b) : (b, a));
				}
			HashSet<(int, int)> before = Runtime.touching;
			Runtime.touching = now;
			foreach (var p in now)
				if (!before.Contains(p)) Notify(byId[p.Item1], byId[p.Item2], "OnTriggerEnter");
			foreach (var p in before)
				if (!now.Contains(p) && byId.TryGetValue(p.Item1, out Collider a) && byId.TryGetValue(p.Item2, out Collider b)) Notify(a, b, "OnTriggerExit");
		}
		static void Notify(Collider a, Collider b, string msg)
		{
			if (Object.IsNull(a) || Object.IsNull(b)) return;
			Runtime.Send(a.gameObject, msg, b);
			Runtime.Send(b.gameObject, msg, a);
		}
	}
}
