// Stand-in for the Unity engine: cameras (rays and screen points from their transforms),
// renderers, materials, textures, lights, particles, animation and audio. They keep their state;
// nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public int cullingMask { get; set; } = -1;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture { get; set; }
		public Color backgroundColor { get; set; }
		/// <summary>
		/// The aspect here is the whole screen's whatever the rect, unlike Unity, which uses the
		/// camera's own viewport size.
		/// </summary>
		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.SceneObjects())
					if (go.CompareTag("MainCamera") && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>The enabled cameras, as the engine gives them.</summary>
		public static Camera[] allCameras { get { return System.Array.FindAll((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled); } }

		// The point in the camera's own space that a screen point at depth z stands for.
		Vector3 ViewPoint(Vector3 screen, float z)
		{
			float x = screen.x / Screen.width * 2f - 1f, y = screen.y / Screen.height * 2f - 1f;
			if (orthographic) return new Vector3(x * orthographicSize * aspect, y * orthographicSize, z);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(x * t * aspect * z, y * t * z, z);
		}
		public Ray ScreenPointToRay(Vector3 screen)
		{
			if (orthographic) return new Ray(transform.TransformPoint(ViewPoint(screen, 0f)), transform.forward);
			return new Ray(transform.position, transform.rotation * ViewPoint(screen, 1f));
		}
		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			return transform.position + transform.rotation * ViewPoint(screen, screen.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float x, y;
			if (orthographic) { x = v.x / (orthographicSize * aspect); y = v.y / orthographicSize; }
			else
			{
				float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
				x = v.x / (t * aspect * v.z); y = v.y / (t * v.z);
			}
			return new Vector3((x + 1f) / 2f * Screen.width, (y + 1f) / 2f * Screen.height, v.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public class Shader : Object
	{
		/// <summary>
		/// A shader of any name is returned here, unlike Unity, which gives null for a shader it
		/// cannot find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();
		readonly HashSet<string> m_keywords = new HashSet<string>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader; name = source.name;
			foreach (KeyValuePair<string, object> v in source.m_values) m_values[v.Key] = v.Value;
			m_keywords.UnionWith(source.m_keywords);
		}
		public Shader shader { get; set; }
		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public void SetColor(string property, Color value) { m_values[property] = value; }
		public Color GetColor(string property) { object v; return m_values.TryGetValue(property, out v) ? (Color)v : Color.white; }
		public void SetFloat(string property, float value) { m_values[property] = value; }
		public float GetFloat(string property) { object v; return m_values.TryGetValue(property, out v) ? (float)v : 0f; }
		public void SetInt(string property, int value) { m_values[property] = (float)value; }
		public void SetTexture(string property, Texture value) { m_values[property] = value; }
		public Texture GetTexture(string property) { object v; return m_values.TryGetValue(property, out v) ? (Texture)v : null; }
		/// <summary>
		/// Every property is reported present here, unlike Unity, which checks the shader's
		/// properties.
		/// </summary>
		public bool HasProperty(string property) { return true; }
		public void EnableKeyword(string keyword) { m_keywords.Add(keyword); }
		public void DisableKeyword(string keyword) { m_keywords.Remove(keyword); }
		public bool IsKeywordEnabled(string keyword) { return m_keywords.Contains(keyword); }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
		public Rect rect { get; internal set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material((Shader)null) };
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Material and sharedMaterial give the same object here, unlike Unity, where reading
		/// material gives the renderer its own copy.
		/// </summary>
		public Material material { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new[] { value }; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return m_materials; } set { m_materials = value; } }
		/// <summary>
		/// The box here is the transform's position and scale, unlike Unity, which uses the bounds
		/// of what is drawn.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class ParticleSystemRenderer : Renderer { }

	/// <summary>A light's halo; scripts reach it by name, GetComponent("Halo").</summary>
	public sealed class Halo : Behaviour { }

	public enum LightType { Spot, Directional, Point, Area }
	public class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
	}

	public class ParticleSystem : Component
	{
		bool m_playing;
		readonly MainModule.State m_main = new MainModule.State();
		readonly EmissionModule.State m_emission = new EmissionModule.State();
		public bool isPlaying { get { return m_playing; } }
		public bool isStopped { get { return !m_playing; } }
		public bool isPaused { get; private set; }
		public int particleCount { get; private set; }
		public MainModule main { get { return new MainModule(m_main); } }
		public EmissionModule emission { get { return new EmissionModule(m_emission); } }
		public void Play() { Play(true); }
		/// <summary>
		/// Playing emits nothing here: particleCount changes only through Emit, Stop and Clear,
		/// unlike Unity, where a playing system spawns particles.
		/// </summary>
		public void Play(bool withChildren) { m_playing = true; isPaused = false; if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false); }
		public void Stop() { Stop(true); }
		/// <summary>
		/// Live particles are dropped at once here, unlike Unity, whose Stop by default only stops
		/// emitting and lets them live out.
		/// </summary>
		public void Stop(bool withChildren) { m_playing = false; particleCount = 0; if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false); }
		/// <summary>
		/// Children keep playing here, unlike Unity, whose Pause pauses child systems too by
		/// default.
		/// </summary>
		public void Pause() { m_playing = false; isPaused = true; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		IEnumerable<ParticleSystem> Children()
		{
			foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) yield return p;
		}

		public struct MinMaxGradient
		{
			public Color color;
			public MinMaxGradient(Color color) { this.color = color; }
			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}
		public struct MainModule
		{
			internal class State { public MinMaxGradient startColor = Color.white; public bool loop = true; public float duration = 5f; }
			readonly State m_state;
			internal MainModule(State state) { m_state = state; }
			public MinMaxGradient startColor { get { return m_state.startColor; } set { m_state.startColor = value; } }
			public bool loop { get { return m_state.loop; } set { m_state.loop = value; } }
			public float duration { get { return m_state.duration; } set { m_state.duration = value; } }
		}
		public struct EmissionModule
		{
			internal class State { public bool enabled = true; }
			readonly State m_state;
			internal EmissionModule(State state) { m_state = state; }
			public bool enabled { get { return m_state.enabled; } set { m_state.enabled = value; } }
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	/// <summary>A clip's playback: it runs for the clip's length over speed, unless it loops.</summary>
	public class AnimationState
	{
		internal float m_startTime = -1f;
		public string name { get; internal set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; } = 1f;
		public float time { get { return m_startTime < 0f ? 0f : (Time.time - m_startTime) * speed; } set { m_startTime = Time.time - value / Mathf.Max(speed, 1e-4f); } }
		internal bool Playing { get { return m_startTime >= 0f && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); } }
	}

	public class Animation : Behaviour, System.Collections.IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		/// <summary>The state of the named clip; the clips are what the host gave the object, made on first use.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s)) m_states[name] = s = new AnimationState { name = name, wrapMode = wrapMode };
				return s;
			}
		}
		public bool isPlaying { get { foreach (AnimationState s in m_states.Values) if (s.Playing) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s; return m_states.TryGetValue(name, out s) && s.Playing; }
		public bool Play() { return Play(clip != null ? clip.name : "Default"); }
		/// <summary>
		/// A name with no clip still plays and gives true here, unlike Unity, which returns false
		/// for a clip it does not have.
		/// </summary>
		public bool Play(string name)
		{
			foreach (AnimationState s in m_states.Values) s.m_startTime = -1f;
			this[name].m_startTime = Time.time;
			this[name].enabled = true;
			return true;
		}
		/// <summary>
		/// The play mode is ignored here: every other state stops.
		/// </summary>
		public bool Play(string name, PlayMode mode) { return Play(name); }
		/// <summary>
		/// The clip starts at once with no fade here, unlike Unity, which blends into it.
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in m_states.Values) s.m_startTime = -1f; }
		public void Stop(string name) { this[name].m_startTime = -1f; }
		public void Rewind() { foreach (AnimationState s in m_states.Values) if (s.m_startTime >= 0f) s.m_startTime = Time.time; }
		public void AddClip(AnimationClip c, string name) { this[name].length = c.length; this[name].wrapMode = c.wrapMode; }
		public System.Collections.IEnumerator GetEnumerator() { return m_states.Values.GetEnumerator(); }
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;
		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public float GetFloat(string name) { object v; return m_parameters.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public bool GetBool(string name) { object v; return m_parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int value) { m_parameters[name] = value; }
		public void SetTrigger(string name) { m_parameters[name] = true; }
		public void Play(string state) { m_parameters["state"] = state; }
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 2f;
	}

	/// <summary>Plays for its clip's length over pitch, or until stopped when it loops.</summary>
	public class AudioSource : Behaviour
	{
		float m_startTime = -1f, m_pausedAt = -1f;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float time { get { return m_startTime < 0f ? 0f : (Time.unscaledTime - m_startTime) * pitch; } }
		public bool isPlaying { get { return m_pausedAt < 0f && m_startTime >= 0f && clip != null && (loop || time < clip.length); } }
		public void Play() { m_startTime = Time.unscaledTime; m_pausedAt = -1f; }
		public void Stop() { m_startTime = -1f; m_pausedAt = -1f; }
		public void Pause() { if (m_startTime >= 0f && m_pausedAt < 0f) m_pausedAt = Time.unscaledTime; }
		public void UnPause() { if (m_pausedAt >= 0f) { m_startTime += Time.unscaledTime - m_pausedAt; m_pausedAt = -1f; } }
		public bool IsPaused { get { return m_pausedAt >= 0f; } }
		public void PlayOneShot(AudioClip c) { LastOneShot = c; }
		public void PlayOneShot(AudioClip c, float volumeScale) { LastOneShot = c; }
		/// <summary>The stand-in's own: the clip the last PlayOneShot played.</summary>
		public AudioClip LastOneShot { get; private set; }
	}
	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}

namespace UnityEngine.Rendering
{
	public enum BlendMode { Zero, One, DstColor, SrcColor, OneMinusDstColor, SrcAlpha, OneMinusSrcColor, DstAlpha, OneMinusDstAlpha, SrcAlphaSaturate, OneMinusSrcAlpha }
}
