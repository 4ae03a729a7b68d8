// Stand-in for the Unity engine: time, input (as the host sets it for a frame), cursor, screen,
// application, logging and player preferences.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float s_timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get; internal set; }
		public static int frameCount { get; private set; }
		public static float timeScale
		{
			get { return s_timeScale; }
			set
			{
				if (value < 0f || value > 100f) throw new ArgumentException("Time.timeScale is out of range. Needs to be between 0 and 100.");
				s_timeScale = value;
			}
		}
		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * s_timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Pause = 19, Escape = 27, Space = 32, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_wasHeld = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
		static Vector3 s_mouse, s_lastMouse, s_mouseDelta;
		static float s_scroll, s_scrollThisFrame;

		public static string[] JoystickNames = new string[0];

		// Host side: what is held in the coming frame.
		public static void SetKey(KeyCode key, bool held) { if (held) s_held.Add(key); else s_held.Remove(key); }
		public static void SetAxis(string axis, float value) { s_axes[axis] = value; }
		public static void SetMousePosition(Vector3 position) { s_mouse = position; }
		public static void Scroll(float amount) { s_scroll += amount; }

		internal static void BeginFrame()
		{
			s_down.Clear(); s_up.Clear();
			foreach (KeyCode k in s_held) if (!s_wasHeld.Contains(k)) s_down.Add(k);
			foreach (KeyCode k in s_wasHeld) if (!s_held.Contains(k)) s_up.Add(k);
			s_wasHeld.Clear();
			s_wasHeld.UnionWith(s_held);
			s_mouseDelta = s_mouse - s_lastMouse;
			s_lastMouse = s_mouse;
			s_scrollThisFrame = s_scroll;
			s_scroll = 0f;
		}

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		public static bool GetKey(string name) { return GetKey(Parse(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(Parse(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(Parse(name)); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetButton(string name) { return GetAxisRaw(name) != 0f; }
		/// <summary>
		/// This gives true on every frame the button is held, unlike Unity, where GetButtonDown is
		/// true only on the frame it is first pressed.
		/// </summary>
		public static bool GetButtonDown(string name) { return GetButton(name); }
		public static string[] GetJoystickNames() { return JoystickNames; }

		/// <summary>Parses a key name as the engine's string overloads take it ("space", "a", "left shift").</summary>
		public static KeyCode Parse(string name)
		{
			string n = name.Replace(" ", "").ToLowerInvariant();
			if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
			foreach (KeyCode k in Enum.GetValues(typeof(KeyCode))) if (k.ToString().ToLowerInvariant() == n) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		/// <summary>
		/// This gives the raw value with no smoothing, unlike Unity, where GetAxis eases keyboard
		/// axes toward their target by the axis's sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string name) { return GetAxisRaw(name); }
		public static float GetAxisRaw(string name)
		{
			float v;
			if (s_axes.TryGetValue(name, out v) && v != 0f) return v;
			switch (name)
			{
				case "Horizontal": return (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1f : 0f);
				case "Vertical": return (GetKey(KeyCode.W) || GetKey(KeyCode.UpArrow) ? 1f : 0f) - (GetKey(KeyCode.S) || GetKey(KeyCode.DownArrow) ? 1f : 0f);
				case "Mouse X": return s_mouseDelta.x * 0.1f;
				case "Mouse Y": return s_mouseDelta.y * 0.1f;
				case "Mouse ScrollWheel": return s_scrollThisFrame;
				default: return 0f;
			}
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
		public static CursorLockMode lockState { get; set; }
		public static Texture2D texture { get; private set; }
		public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { texture = tex; }
	}
	public enum CursorMode { Auto, ForceSoftware }

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool fullScreen { get; set; } = true;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Application
	{
		public static bool isPlaying { get { return true; } }
		public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin");
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Broadcast("OnApplicationQuit");
		}
		public static void CancelQuit() { Host.QuitRequested = false; }
		/// <summary>
		/// This does nothing, unlike Unity, which opens the URL with the system's handler.
		/// </summary>
		public static void OpenURL(string url) { }
	}

	public static class Debug
	{
		public static bool Quiet;
		public static void Log(object message) { if (!Quiet) Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { if (!Quiet) Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { if (!Quiet) Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { if (!Quiet) Console.Error.WriteLine(e); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { s_prefs[key] = value; }
		public static void SetFloat(string key, float value) { s_prefs[key] = value; }
		public static void SetString(string key, string value) { s_prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return s_prefs.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return s_prefs.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return s_prefs.TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return s_prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { s_prefs.Remove(key); }
		/// <summary>
		/// Prefs live only in this process's memory and Save writes nothing, unlike Unity, which
		/// stores them on disk so they outlast the run.
		/// </summary>
		public static void Save() { }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		/// <summary>What the host registered under the path; art nobody registered comes back blank.</summary>
		public static Object Load(string path, Type type)
		{
			Object asset = Host.LoadAsset(path, type);
			if (asset != null) return asset;
			// An unregistered sprite, texture, material or audio clip comes back as a new blank
			// asset named by the path, unlike Unity, which returns null for a path that has no
			// asset.
			if (type == typeof(Sprite)) return new Sprite { name = path };
			if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1) { name = path };
			if (type == typeof(Material)) return new Material((Shader)null) { name = path };
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			return null;
		}
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		public static void BeginSample(string name) { }
		public static void EndSample() { }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = Host.ActiveScene }; }
		public static void LoadScene(string name) { LoadSceneAsync(name); }
		/// <summary>
		/// The mode is ignored, so an Additive load replaces the scene instead of adding to it.
		/// Both overloads also load over several frames through AsyncOperation.Advance, unlike
		/// Unity, where a synchronous LoadScene finishes in the next frame.
		/// </summary>
		public static void LoadScene(string name, LoadSceneMode mode) { LoadSceneAsync(name); }
		public static AsyncOperation LoadSceneAsync(string name)
		{
			AsyncOperation op = new AsyncOperation(name);
			Host.RequestLoad(op);
			return op;
		}
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		readonly string m_scene;
		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }

		internal AsyncOperation(string scene) { m_scene = scene; }

		// One step a frame: the scene loads over a few frames, then waits for activation.
		internal void Advance()
		{
			if (progress < 0.9f) { progress = Mathf.Min(0.9f, progress + 0.3f); return; }
			if (!allowSceneActivation) return;
			progress = 1f;
			isDone = true;
			Host.FinishLoad(this, m_scene);
		}
	}
}
