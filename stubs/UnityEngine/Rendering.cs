// Stands in for the game engine: cameras, renderers, materials, shaders, textures, sprites, lights and
// the immediate-mode GUI. Nothing is drawn; these keep the values set. Camera projections are computed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum DepthTextureMode
	{
		None = 0,
		Depth = 1,
		DepthNormals = 2
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		Default = 7
	}

	public enum RenderTextureReadWrite
	{
		Default,
		Linear,
		sRGB
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public enum FontStyle
	{
		Normal,
		Bold,
		Italic,
		BoldAndItalic
	}

	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public float depth { get; set; }
		public RenderTexture targetTexture { get; set; }
		public DepthTextureMode depthTextureMode { get; set; }
		public Color backgroundColor { get; set; }

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Camera c in allCameras)
				{
					if (c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach (Object o in EngineHost.FindLoadedObjects(typeof(Camera)))
				{
					if (((Camera)o).enabled) list.Add((Camera)o);
				}
				return list.ToArray();
			}
		}

		public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
		public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
		public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }

		public void Render() { }

		public void CopyFrom(Camera other)
		{
			fieldOfView = other.fieldOfView;
			orthographic = other.orthographic;
			orthographicSize = other.orthographicSize;
			nearClipPlane = other.nearClipPlane;
			farClipPlane = other.farClipPlane;
			depth = other.depth;
			targetTexture = other.targetTexture;
			depthTextureMode = other.depthTextureMode;
			backgroundColor = other.backgroundColor;
			transform.position = other.transform.position;
			transform.rotation = other.transform.rotation;
		}

		// x, y in 0..1 across the view; z the distance in front of the camera.
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			if (orthographic)
			{
				return new Vector3(v.x / (orthographicSize * aspect) * 0.5f + 0.5f, v.y / orthographicSize * 0.5f + 0.5f, v.z);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Math.Abs(v.z) < 1e-6f ? 1e-6f : v.z;
			return new Vector3(v.x / (z * tan * aspect) * 0.5f + 0.5f, v.y / (z * tan) * 0.5f + 0.5f, v.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z); }

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			return new Vector3(pixelWidth == 0 ? 0f : position.x / pixelWidth, pixelHeight == 0 ? 0f : position.y / pixelHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 vp = ScreenToViewportPoint(position);
			float x = vp.x * 2f - 1f, y = vp.y * 2f - 1f;
			if (orthographic)
			{
				Vector3 local = new Vector3(x * orthographicSize * aspect, y * orthographicSize, nearClipPlane);
				return new Ray(transform.position + transform.rotation * local, transform.forward);
			}
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 dir = transform.rotation * new Vector3(x * tan * aspect, y * tan, 1f);
			return new Ray(transform.position + dir * nearClipPlane, dir);
		}
	}

	public class Renderer : Component
	{
		private Material[] m_materials = new Material[0];

		public bool enabled { get; set; } = true;
		/// <summary>
		/// Unity gives the world-space box around the rendered geometry, but here the box is always
		/// zero-sized and centred on the transform's position.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }

		public Material material
		{
			// Unity's getter makes a copy of the first material and assigns it to this renderer
			// alone. This one returns the shared instance, so changes reach every renderer that
			// holds it.
			get { return m_materials.Length > 0 ? m_materials[0] : null; }
			set { m_materials = new[] { value }; }
		}

		/// <summary>
		/// The getter copies only the array, so the Material objects are the same ones. Unity
		/// instead makes a copy of each material for this renderer.
		/// </summary>
		public Material[] materials { get { return (Material[])m_materials.Clone(); } set { m_materials = value ?? new Material[0]; } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class TrailRenderer : Renderer
	{
		public void Clear() { }
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class Mesh : Object
	{
		/// <summary>Bounding box of the vertices in local space; no vertices are held here, so it is set by whoever builds the mesh.</summary>
		public Bounds bounds { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
	}

	public class Shader : Object
	{
		private static readonly Dictionary<string, object> s_globals = new Dictionary<string, object>();
		private static readonly HashSet<string> s_keywords = new HashSet<string>();

		// Any name is found.
		public static Shader Find(string name) { return new Shader { name = name }; }
		public static void SetGlobalFloat(string name, float value) { s_globals[name] = value; }
		public static void SetGlobalColor(string name, Color value) { s_globals[name] = value; }
		public static void SetGlobalVector(string name, Vector4 value) { s_globals[name] = value; }
		public static void SetGlobalTexture(string name, Texture value) { s_globals[name] = value; }
		public static void EnableKeyword(string keyword) { s_keywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { s_keywords.Remove(keyword); }
	}

	// Keeps the properties set; HasProperty tells whether one was set.
	public class Material : Object
	{
		private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();
		private readonly HashSet<string> m_keywords = new HashSet<string>();

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			foreach (KeyValuePair<string, object> p in source.m_properties) m_properties[p.Key] = p.Value;
			m_keywords.UnionWith(source.m_keywords);
		}

		private Material() { }

		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public bool HasProperty(string name) { return m_properties.ContainsKey(name); }
		public void SetFloat(string name, float value) { m_properties[name] = value; }
		public float GetFloat(string name) { return m_properties.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInt(string name, int value) { m_properties[name] = (float)value; }
		public void SetColor(string name, Color value) { m_properties[name] = value; }
		public Color GetColor(string name) { return m_properties.TryGetValue(name, out object v) && v is Color c ? c : default(Color); }
		public void SetVector(string name, Vector4 value) { m_properties[name] = value; }
		public void SetTexture(string name, Texture value) { m_properties[name] = value; }
		public void SetTextureOffset(string name, Vector2 value) { m_properties[name + "_ST.offset"] = value; }
		public void SetTextureScale(string name, Vector2 value) { m_properties[name + "_ST.scale"] = value; }
		public Vector2 GetTextureScale(string name) { return m_properties.TryGetValue(name + "_ST.scale", out object v) && v is Vector2 s ? s : Vector2.one; }
		public void EnableKeyword(string keyword) { m_keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_keywords.Remove(keyword); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		private byte[] m_encoded;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		private static Texture2D s_black;
		public static Texture2D blackTexture { get { return s_black ?? (s_black = new Texture2D(4, 4) { name = "UnityBlack" }); } }

		public void Apply() { }
		/// <summary>
		/// Unity copies pixels from the active render target into the texture, but both ReadPixels
		/// overloads here do nothing.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }

		// Image bytes are kept as given; their size is not read.
		public bool LoadImage(byte[] data)
		{
			m_encoded = data;
			// Unity returns false when the bytes are not a valid image. Here any non-empty array
			// gives true, whatever it holds.
			return data != null && data.Length > 0;
		}

		/// <summary>
		/// Unity encodes the texture's current pixels. This returns the very array last given to
		/// LoadImage, or an empty one if none was given.
		/// </summary>
		public byte[] EncodeToPNG() { return m_encoded ?? new byte[0]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

		/// <summary>
		/// The readWrite argument is dropped, so the texture records no colour-space choice.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth, format) { }

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}

		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		public int antiAliasing { get; set; } = 1;
		public static RenderTexture active { get; set; }

		public bool Create() { return true; }
		public void Release() { }

		/// <summary>
		/// Unity hands out pooled textures, and ReleaseTemporary returns them to the pool. Here
		/// each call makes a new texture, and ReleaseTemporary does nothing.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite) { return new RenderTexture(width, height, depthBuffer, format); }
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format, RenderTextureReadWrite readWrite, int antiAliasing) { return new RenderTexture(width, height, depthBuffer, format) { antiAliasing = antiAliasing }; }
		public static void ReleaseTemporary(RenderTexture temp) { }
	}

	public static class Graphics
	{
		public static void Blit(Texture source, RenderTexture dest) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
		public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; set; }
		public Texture2D texture { get; set; }

		/// <summary>
		/// The pivot argument is not kept, unlike Unity, whose sprite records it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Font : Object
	{
	}

	public class ParticleSystem : Component
	{
		private bool m_playing;
		private bool m_paused;

		public bool isPlaying { get { return m_playing && !m_paused; } }
		// Nothing is emitted.
		public int particleCount { get { return 0; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_playing = true;
			m_paused = false;
			if (withChildren) ForChildren(p => p.Play(false));
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_playing = false;
			m_paused = false;
			if (withChildren) ForChildren(p => p.Stop(false));
		}
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			if (m_playing) m_paused = true;
			if (withChildren) ForChildren(p => p.Pause(false));
		}
		public void Clear() { }

		private void ForChildren(Action<ParticleSystem> action)
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
			{
				if (p != this) action(p);
			}
		}
	}

	public struct LayerMask
	{
		private static readonly string[] s_names = new string[32];

		static LayerMask()
		{
			s_names[0] = "Default";
			s_names[1] = "TransparentFX";
			s_names[2] = "Ignore Raycast";
			s_names[4] = "Water";
			s_names[5] = "UI";
		}

		private int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

		// The project's own layer names are not known here: a new name takes the next free layer from 8 on.
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int index = Array.IndexOf(s_names, layerName);
			if (index >= 0) return index;
			// Unity returns -1 for any name not defined in the project. This stub hands out layers
			// instead, so GetMask never skips a new name while free layers remain.
			for (int i = 8; i < 32; i++)
			{
				if (s_names[i] == null)
				{
					s_names[i] = layerName;
					return i;
				}
			}
			return -1;
		}

		public static string LayerToName(int layer) { return layer >= 0 && layer < 32 ? s_names[layer] ?? "" : ""; }

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}

	public struct SortingLayer
	{
		private static readonly List<string> s_names = new List<string> { "Default" };

		public int id { get; private set; }
		public string name { get; private set; }
		public int value { get; private set; }

		public static SortingLayer[] layers
		{
			get
			{
				SortingLayer[] result = new SortingLayer[s_names.Count];
				for (int i = 0; i < result.Length; i++) result[i] = new SortingLayer { id = i, name = s_names[i], value = i };
				return result;
			}
		}

		// The project's sorting layers are not known here: a new name is put after the known ones.
		public static int GetLayerValueFromName(string name)
		{
			int index = s_names.IndexOf(name);
			if (index >= 0) return index;
			s_names.Add(name);
			return s_names.Count - 1;
		}
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			// Unity's copy constructor copies every setting of the style. This one copies only the
			// font size, the alignment and the text colours of the normal and hover states, and
			// leaves backgrounds and all else at their defaults.
			fontSize = other.fontSize;
			alignment = other.alignment;
			normal.textColor = other.normal.textColor;
			hover.textColor = other.hover.textColor;
		}

		public static GUIStyle none { get { return new GUIStyle(); } }

		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
		public GUIStyleState hover { get; } = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
		public GUIStyle box { get; set; } = new GUIStyle();
	}

	// OnGUI is never called; drawing calls return what was passed in.
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color backgroundColor { get; set; } = Color.white;

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static string TextField(Rect position, string text) { return text; }
	}
}
