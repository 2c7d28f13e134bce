// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, meshes, lights and cameras (no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
		public static int PropertyToID(string name) => name.GetHashCode();
		public int renderQueue = 2000;
		public bool isSupported => true;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; name = shader?.name ?? ""; }
		public Material(Material source) { shader = source.shader; name = source.name; props = new Dictionary<string, object>(source.props); renderQueue = source.renderQueue; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public Vector2 mainTextureOffset { get => Get("_MainTex_ST_o", Vector2.zero); set => props["_MainTex_ST_o"] = value; }
		public Vector2 mainTextureScale { get => Get("_MainTex_ST_s", Vector2.one); set => props["_MainTex_ST_s"] = value; }
		T Get<T>(string n, T def) => props.TryGetValue(n, out object v) && v is T t ? t : def;
		public bool HasProperty(string n) => props.ContainsKey(n);
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetColor(string n, Color c) => props[n] = c;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetFloat(string n, float f) => props[n] = f;
		public int GetInt(string n) => Get(n, 0);
		public void SetInt(string n, int f) => props[n] = f;
		public Texture GetTexture(string n) => Get<Texture>(n, null);
		public void SetTexture(string n, Texture t) => props[n] = t;
		public Vector4 GetVector(string n) => Get(n, Vector4.zero);
		public void SetVector(string n, Vector4 v) => props[n] = v;
		public void SetTextureOffset(string n, Vector2 o) => props[n + "_o"] = o;
		public void SetTextureScale(string n, Vector2 s) => props[n + "_s"] = s;
		public Vector2 GetTextureOffset(string n) => Get(n + "_o", Vector2.zero);
		public void CopyPropertiesFromMaterial(Material m) { foreach (var kv in m.props) props[kv.Key] = kv.Value; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, BGRA32 = 14 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; }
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
		public static Texture2D whiteTexture { get { var t = new Texture2D(4, 4); for (int i = 0; i < t.pixels.Length; i++) t.pixels[i] = Color.white; return t; } }
		public static Texture2D blackTexture => new Texture2D(4, 4);
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public Color[] GetPixels(int x, int y, int w, int h) { var r = new Color[w * h]; for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) r[j * w + i] = GetPixel(x + i, y + j); return r; }
		public void SetPixels(Color[] c) { if (c.Length == pixels.Length) pixels = (Color[])c.Clone(); }
		public void SetPixels(int x, int y, int w, int h, Color[] c) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, c[j * w + i]); }
		public Color32[] GetPixels32() { var r = new Color32[pixels.Length]; for (int i = 0; i < r.Length; i++) r[i] = pixels[i]; return r; }
		public void SetPixels32(Color32[] c) { for (int i = 0; i < c.Length && i < pixels.Length; i++) pixels[i] = c[i]; }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		public bool Resize(int w, int h) { width = Math.Max(w, 1); height = Math.Max(h, 1); pixels = new Color[width * height]; return true; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public bool LoadImage(byte[] data) { Resize(8, 8); return data != null && data.Length > 0; }
		// Not an image codec: a small header (magic, width, height) and the pixels as bytes.
		public byte[] EncodeToJPG() => Encode(new byte[] { 0xFF, 0xD8 });
		public byte[] EncodeToJPG(int quality) => EncodeToJPG();
		public byte[] EncodeToPNG() => Encode(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' });
		byte[] Encode(byte[] magic)
		{
			var b = new List<byte>(magic);
			b.AddRange(BitConverter.GetBytes(width)); b.AddRange(BitConverter.GetBytes(height));
			foreach (Color32 c in GetPixels32()) { b.Add(c.r); b.Add(c.g); b.Add(c.b); }
			return b.ToArray();
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
		public static RenderTexture active { get; set; }
		public bool Create() => true;
		public void Release() { }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0));
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => Create(texture, rect, pivot);
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Color[] colors = new Color[0];
		Bounds? b;
		public Bounds bounds
		{
			get
			{
				if (b != null) return b.Value;
				if (vertices.Length == 0) return new Bounds(Vector3.zero, Vector3.one);
				var r = new Bounds(vertices[0], Vector3.zero);
				foreach (Vector3 v in vertices) r.Encapsulate(v);
				return r;
			}
			set => b = value;
		}
		public int vertexCount => vertices.Length;
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; b = null; }
		public void RecalculateBounds() { b = null; }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		Mesh m;
		public Mesh sharedMesh { get => m; set => m = value; }
		public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
	}

	public class Renderer : Component
	{
		Material[] mats = new Material[0];
		bool en = true;
		public bool enabled { get => en; set => en = value; }
		public bool isVisible => en && go.activeInHierarchy;
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }
		public int sortingOrder { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] sharedMaterials { get => mats; set => mats = value ?? new Material[0]; }
		public Material material
		{
			get { if (mats.Length == 0) mats = new[] { new Material((Shader)null) { name = name } }; return mats[0]; }
			set => sharedMaterial = value;
		}
		public Material[] materials { get => mats; set => mats = value ?? new Material[0]; }
		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Bounds local = mf != null && mf.sharedMesh != null ? mf.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return Physics.WorldBounds(transform, local.center, local.size);
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int count) { }
		public void SetPosition(int index, Vector3 position) { }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public bool useWorldSpace = true;
	}
	public class TrailRenderer : Renderer { public float time; public float startWidth, endWidth; }
	public class ParticleSystemRenderer : Renderer { }

	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f, shadowStrength = 1f;
		public LightShadows shadows;
		public int cullingMask = -1;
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
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 dir) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		public bool useOcclusionCulling = true, hdr;
		float? aspectSet;
		public float aspect { get => aspectSet ?? pixelWidth / (float)Math.Max(1, pixelHeight); set => aspectSet = value; }
		public void ResetAspect() => aspectSet = null;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;
		public Vector3 velocity => Vector3.zero;
		public void Render() { }

		public static Camera main { get { foreach (Object o in Runtime.FindObjects(typeof(Camera))) if (((Camera)o).enabled && ((Camera)o).CompareTag("MainCamera")) return (Camera)o; return null; } }
		public static Camera current => main;
		public static Camera[] allCameras { get { var l = new List<Camera>(); foreach (Object o in Runtime.FindObjects(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o); l.Sort((a, b) => a.depth.CompareTo(b.depth)); return l.ToArray(); } }
		public static int allCamerasCount => allCameras.Length;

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

	public class GUILayer : Behaviour { }
	public class Halo : Behaviour { }
	public class FlareLayer : Behaviour { }
}
