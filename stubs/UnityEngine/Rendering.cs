// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, meshes, lights and cameras (no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		T Get<T>(string n, T def) => props.TryGetValue(n, out object v) && v is T t ? t : def;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetColor(string n, Color c) => props[n] = c;
		public void SetFloat(string n, float f) => props[n] = f;
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public TextureFormat format { get; private set; }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = Math.Max(width, 1); this.height = Math.Max(height, 1); this.format = format;
			pixels = new Color[this.width * this.height];
		}
		public Color32[] GetPixels32() { var r = new Color32[pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = pixels[i]; return r; }
		// Not an image codec: a small header (magic, width, height) and the pixels as bytes.
		public byte[] EncodeToJPG() => Encode(new byte[] { 0xFF, 0xD8 });
		byte[] Encode(byte[] magic)
		{
			var b = new List<byte>(magic);
			b.AddRange(BitConverter.GetBytes(width)); b.AddRange(BitConverter.GetBytes(height));
			foreach (Color32 c in GetPixels32()) { b.Add(c.r); b.Add(c.g); b.Add(c.b); }
			return b.ToArray();
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		Bounds? b;
		public Bounds bounds
		{
			get
			{
				// Once bounds has been set it stays fixed even when vertices change later. Unity
				// recalculates the bounds when vertices are assigned.
				if (b != null) return b.Value;
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.one);
				var r = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) r.Encapsulate(v);
				return r;
			}
			set => b = value;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] sharedMaterials { get => mats; set => mats = value ?? new Material[0]; }
		public Material material
		{
			// Unity gives each renderer its own copy of the shared material the first time
			// material is read. This stub returns the shared material itself, so a change reaches
			// every renderer sharing it. A new material is made only when the slots are empty.
			get { if (mats.Length == 0) mats = new[] { new Material((Shader)null) { name = name } }; return mats[0]; }
			set => sharedMaterial = value;
		}
		/// <summary>
		/// This is the shared array itself, not the per-renderer copies that Unity's materials
		/// returns.
		/// </summary>
		public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
		public static bool fog;
		public static Color fogColor = Color.gray;
		public static float fogDensity;
		public static Material skybox;
		internal static void Reset() { ambientLight = new Color(0.2f, 0.2f, 0.2f, 1); fog = false; fogColor = Color.gray; fogDensity = 0; skybox = null; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		float? aspectSet;
		public float aspect { get => aspectSet ?? pixelWidth / (float)Math.Max(1, pixelHeight); set => aspectSet = value; }
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;

		public static Camera main { get { foreach (Object o in Runtime.FindObjects(typeof(Camera))) if (o is Camera c && c.enabled && c.CompareTag("MainCamera")) return c; return null; } }

		float HalfH(float z) => orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		// viewport (0..1, z = distance along the view axis) <-> world
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float hh = HalfH(l.z), hw = hh * aspect;
			if (!orthographic && Math.Abs(l.z) < 1e-6f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / hw * 0.5f + 0.5f, l.y / hh * 0.5f + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float hh = HalfH(v.z), hw = hh * aspect;
			Vector3 l = new Vector3((v.x - 0.5f) * 2 * hw, (v.y - 0.5f) * 2 * hh, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / Math.Max(1, r.width), (s.y - r.y) / Math.Max(1, r.height), s.z); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			Vector3 dir = orthographic ? transform.forward : near - transform.position;
			return new Ray(near, dir);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public class Halo : Behaviour { }
}
