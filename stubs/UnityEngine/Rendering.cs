// Stand-in of the Unity engine: rendering objects (renderers, materials, shaders, textures, meshes, cameras); they keep their values and draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, PVRTC_RGB2 = 30, PVRTC_RGBA2 = 31, PVRTC_RGB4 = 32, PVRTC_RGBA4 = 33, ETC_RGB4 = 34, ATC_RGB4 = 35, ATC_RGBA8 = 36, BGRA32 = 37 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Renderer : Component
	{
		Material[] mats = { new Material() };
		// material and materials give this renderer its own copies the first time, as the engine does; the shared ones stay as they were
		[NonSerialized] bool ownCopies;
		public bool enabled { get; set; } = true;
		public Material material { get { return materials.Length > 0 ? mats[0] : null; } set { if (materials.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material sharedMaterial { get { return mats.Length > 0 ? mats[0] : null; } set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
		public Material[] materials
		{
			get
			{
				if (!ownCopies)
				{
					mats = Array.ConvertAll(mats, m => m == null ? null : new Material(m));
					ownCopies = true;
				}
				return mats;
			}
			set { sharedMaterials = value; ownCopies = true; }
		}
		public Material[] sharedMaterials { get { return mats; } set { mats = value ?? new Material[0]; } }
		/// <summary>
		/// Bounds here is a box centred on the transform's position and sized by its lossyScale,
		/// whatever mesh is drawn, unlike Unity, which gives the world bounds of the rendered
		/// geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, Vector3.one)); } }
		public int sortingOrder { get; set; }
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { }

	public class Shader : Object
	{
		/// <summary>
		/// Find always gives a new shader with the asked name, unlike Unity, which gives null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		internal Material() { }
		public Material(Material source)
		{
			if (source == null) return;
			shader = source.shader;
			foreach (var kv in source.props) props[kv.Key] = kv.Value;
			name = source.name;
		}
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		T Get<T>(string key, T fallback) { object v; return props.TryGetValue(key, out v) && v is T t ? t : fallback; }
		/// <summary>
		/// _Color and _MainTex count as present on every material here, and other names only once
		/// they are set, unlike Unity, which asks the shader.
		/// </summary>
		public bool HasProperty(string propertyName) { return props.ContainsKey(propertyName) || propertyName == "_Color" || propertyName == "_MainTex"; }
		public void SetColor(string propertyName, Color color) { props[propertyName] = color; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetFloat(string propertyName, float value) { props[propertyName] = value; }
		public void SetTexture(string propertyName, Texture texture) { props[propertyName] = texture; }
		Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { props[propertyName + "_ST_offset"] = offset; }
		Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST_offset", Vector2.zero); }
		public void SetTextureScale(string propertyName, Vector2 scale) { props[propertyName + "_ST_scale"] = scale; }
		Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST_scale", Vector2.one); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width; this.height = height; this.format = format;
			pixels = new Color[Math.Max(0, width * height)];
		}
		public TextureFormat format { get; private set; }
		public Color GetPixel(int x, int y) { int i = y * width + x; return i >= 0 && i < pixels.Length ? pixels[i] : Color.clear; }
		public void SetPixel(int x, int y, Color color) { int i = y * width + x; if (i >= 0 && i < pixels.Length) pixels[i] = color; }
		public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false) { }
		/// <summary>
		/// LoadImage only reports whether data is non-empty and leaves the size and pixels as they
		/// were, unlike Unity, which decodes the image into the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		/// <summary>
		/// EncodeToPNG gives an empty array here, where Unity gives the encoded image.
		/// </summary>
		public byte[] EncodeToPNG() { return new byte[0]; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (var v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void MarkDynamic() { }
	}

	public class MeshFilter : Component
	{
		// as in Unity, reading mesh of a filter with none assigns a new empty mesh
		Mesh mesh_;
		public Mesh mesh { get { return mesh_ ?? (mesh_ = new Mesh()); } set { mesh_ = value; } }
		public Mesh sharedMesh { get { return mesh_; } set { mesh_ = value; } }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> cameras = new List<Camera>();
		public Camera() { cameras.Add(this); }
		public static Camera main
		{
			get
			{
				foreach (var c in cameras) if (Alive(c) && c.isActiveAndEnabled && c.gameObject.tag == "MainCamera") return c;
				// When no enabled camera is tagged MainCamera, main here falls back to the first
				// enabled camera, unlike Unity, which gives null.
				foreach (var c in cameras) if (Alive(c) && c.isActiveAndEnabled) return c;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera current { get { return main; } }
		public float fieldOfView { get; set; } = 60f;
		public float farClipPlane { get; set; } = 1000f;
		const float nearClipPlane = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// screen (pixels, origin bottom left) <-> world: an orthographic view of size orthographicSize, or a perspective view of fieldOfView
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var v = ViewportFromWorld(position);
			return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return WorldFromViewport(new Vector3(position.x / Math.Max(1, pixelWidth), position.y / Math.Max(1, pixelHeight), position.z));
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			var near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			var far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
			return new Ray(near, far - near);
		}

		float HalfHeightAt(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
		Vector3 ViewportFromWorld(Vector3 world)
		{
			var local = transform.InverseTransformDirection(world - transform.position);
			float hh = HalfHeightAt(local.z), hw = hh * aspect;
			if (hh == 0f) return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3(0.5f + local.x / (2f * hw), 0.5f + local.y / (2f * hh), local.z);
		}
		Vector3 WorldFromViewport(Vector3 v)
		{
			float hh = HalfHeightAt(v.z), hw = hh * aspect;
			var local = new Vector3((v.x - 0.5f) * 2f * hw, (v.y - 0.5f) * 2f * hh, v.z);
			return transform.position + transform.TransformDirection(local);
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
	}
}
