// Stand-in for the Unity engine. Host is the stand-in's own part, not Unity's: the program that
// plays the Unity player's role registers scene builders and assets here, sets the input for a
// frame and steps the frames. It runs the script lifecycle as the engine does: Awake and OnEnable
// when a component becomes active, Start before its first Update, FixedUpdate on the fixed step,
// Update, coroutines, LateUpdate, and destruction at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static readonly HashSet<Object> s_toDestroy = new HashSet<Object>();
		static readonly List<KeyValuePair<float, Object>> s_delayedDestroy = new List<KeyValuePair<float, Object>>();
		static readonly List<Scheduled> s_scheduled = new List<Scheduled>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		static int s_building;
		static AsyncOperation s_pendingLoad;

		/// <summary>Tags the project defines; FindGameObjectsWithTag throws for any other, as the engine does.</summary>
		public static readonly HashSet<string> Tags = new HashSet<string> { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };
		/// <summary>Layer names by number, for LayerMask.NameToLayer and GetMask.</summary>
		public static readonly string[] Layers = new string[32];
		/// <summary>Exceptions thrown by scripts: logged and carried on from, as the engine does.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Seconds of unscaled time a frame takes: a player's 60 frames a second.</summary>
		public static float FrameStep = 1f / 60f;
		public static string ActiveScene = "";
		public static bool QuitRequested;

		static Host()
		{
			Layers[0] = "Default"; Layers[1] = "TransparentFX"; Layers[2] = "Ignore Raycast"; Layers[4] = "Water"; Layers[5] = "UI";
		}

		public static void RegisterScene(string name, Action build) { s_scenes[name] = build; }
		public static void RegisterAsset(string path, Object asset)
		{
			s_assets[path] = asset;
			if (asset is GameObject go) MakeAsset(go);
		}
		/// <summary>Takes a game object out of the scene: it becomes a prefab that only Instantiate brings in.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.m_isAsset = true;
			Version++;
			if (go.transform.parent != null) go.transform.SetParent(null, false);
			return go;
		}
		internal static Object LoadAsset(string path, Type type)
		{
			Object asset;
			if (s_assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return null;
		}

		/// <summary>Replaces the scene's objects with the ones the builder of that name makes, then wakes them.</summary>
		public static void LoadScene(string name)
		{
			Action build;
			if (!s_scenes.TryGetValue(name, out build))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && !go.transform.root.gameObject.m_keepOnLoad && !go.transform.root.gameObject.m_isAsset && go.transform.parent == null)
					DestroyNow(go);
			ActiveScene = name;
			Build(build);
		}

		/// <summary>Runs code that makes objects with their Awake held back until it is done, as a scene load does.</summary>
		public static void Build(Action build)
		{
			s_building++;
			try { build(); }
			finally { s_building--; }
			if (s_building == 0) foreach (GameObject go in s_objects.ToArray()) Wake(go);
		}

		internal static void RequestLoad(AsyncOperation op) { s_pendingLoad = op; }

		/// <summary>Counts changes to which objects and components are live, for lists kept between them.</summary>
		internal static int Version;
		internal static void Changed() { Version++; }
		internal static void Register(GameObject go) { s_objects.Add(go); Version++; }
		/// <summary>Every live object, in the scene or a prefab, active or not.</summary>
		public static GameObject[] Objects() { return s_objects.Where(g => !g.m_destroyed).ToArray(); }
		static GameObject[] s_scene;
		static int s_sceneVersion = -1;
		internal static GameObject[] SceneObjects()
		{
			if (s_sceneVersion != Version)
			{
				s_scene = s_objects.Where(InScene).ToArray();
				s_sceneVersion = Version;
			}
			return s_scene;
		}
		static bool InScene(GameObject go) { return !go.m_destroyed && !go.transform.root.gameObject.m_isAsset; }

		internal static void ComponentAdded(Component c)
		{
			Version++;
			if (c is MonoBehaviour mb) s_behaviours.Add(mb);
			if (s_building == 0 && InScene(c.gameObject) && c.gameObject.activeInHierarchy) WakeComponent(c);
		}

		static void Wake(GameObject go)
		{
			if (!InScene(go) || !go.activeInHierarchy) return;
			foreach (Component c in go.m_components.ToArray()) WakeComponent(c);
		}
		static void WakeComponent(Component c)
		{
			if (c.m_destroyed || !(c is MonoBehaviour mb)) return;
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static void ActiveChanged(GameObject go, bool active)
		{
			Version++;
			if (s_building > 0 || !InScene(go)) return;
			foreach (Transform t in Hierarchy(go.transform))
			{
				if (active) { if (t.gameObject.activeInHierarchy) Wake(t.gameObject); }
				else foreach (Component c in t.gameObject.m_components.ToArray())
					if (c is MonoBehaviour mb)
					{
						foreach (Coroutine co in mb.m_coroutines) co.m_done = true;
						Disable(mb);
					}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || s_building > 0 || !InScene(b.gameObject) || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) WakeComponent(mb); else Disable(mb);
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_onEnabled) return;
			mb.m_onEnabled = false;
			Call(mb, "OnDisable");
		}
		static List<Transform> Hierarchy(Transform root)
		{
			List<Transform> all = new List<Transform> { root };
			for (int i = 0; i < all.Count; i++) all.AddRange(all[i].m_children);
			return all;
		}

		internal static void DestroyAtEndOfFrame(Object obj) { s_toDestroy.Add(obj); }
		internal static void DestroyLater(Object obj, float t) { s_delayedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			Version++;
			if (obj is GameObject go)
			{
				List<Transform> all = Hierarchy(go.transform);
				foreach (Transform t in all)
					foreach (Component c in t.gameObject.m_components.ToArray())
						if (c is MonoBehaviour mb) { Disable(mb); if (mb.m_awoken) Call(mb, "OnDestroy"); }
				foreach (Transform t in all)
				{
					foreach (Component c in t.gameObject.m_components) Forget(c);
					t.gameObject.m_destroyed = true;
					s_objects.Remove(t.gameObject);
				}
				if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour mb) { Disable(mb); if (mb.m_awoken) Call(mb, "OnDestroy"); }
				Forget(c);
				c.gameObject.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}
		static void Forget(Component c)
		{
			c.m_destroyed = true;
			if (c is MonoBehaviour mb) { s_behaviours.Remove(mb); foreach (Coroutine co in mb.m_coroutines) co.m_done = true; }
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			(Type, string) key = (type, name);
			MethodInfo m;
			if (s_methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return s_methods[key] = m;
		}

		/// <summary>Calls a message method by name, private ones too, if the script has it.</summary>
		internal static void CallMessage(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
			try
			{
				object result = m.Invoke(mb, args);
				if (result is System.Collections.IEnumerator routine && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}
		static void Call(MonoBehaviour mb, string name) { CallMessage(mb, name, null); }
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		struct Scheduled { public MonoBehaviour Target; public string Method; public float At; public float Repeat; }
		internal static void Schedule(MonoBehaviour mb, string method, float time, float repeat)
		{
			s_scheduled.Add(new Scheduled { Target = mb, Method = method, At = Time.time + time, Repeat = repeat });
		}
		internal static void CancelSchedule(MonoBehaviour mb, string method) { s_scheduled.RemoveAll(s => s.Target == (object)mb && (method == null || s.Method == method)); }
		internal static bool IsScheduled(MonoBehaviour mb, string method) { return s_scheduled.Any(s => s.Target == (object)mb && s.Method == method); }

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (!mb.m_destroyed && mb.enabled && InScene(mb.gameObject) && mb.gameObject.activeInHierarchy) yield return mb;
		}

		static void RunCoroutines(bool fixedStep, bool endOfFrame)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_destroyed) continue;
				foreach (Coroutine c in mb.m_coroutines.ToArray())
				{
					if (!c.Ready(fixedStep, endOfFrame)) continue;
					try { c.Step(); }
					catch (Exception e) { c.m_done = true; Report(e); }
				}
				mb.m_coroutines.RemoveAll(c => c.m_done);
			}
		}

		/// <summary>Runs one frame of FrameStep unscaled seconds.</summary>
		public static void Frame()
		{
			Time.Advance(FrameStep);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in Running())
				if (!mb.m_started && mb.m_awoken) { mb.m_started = true; Call(mb, "Start"); }
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time && Time.fixedDeltaTime > 0f)
			{
				Time.fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Running()) if (mb.m_started) Call(mb, "FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
				RunCoroutines(true, false);
			}
			Physics.MouseEvents();
			foreach (MonoBehaviour mb in Running()) if (mb.m_started) Call(mb, "Update");
			foreach (Scheduled s in s_scheduled.ToArray())
			{
				if (s.At > Time.time) continue;
				s_scheduled.Remove(s);
				if (s.Target.m_destroyed) continue;
				if (s.Repeat >= 0f) s_scheduled.Add(new Scheduled { Target = s.Target, Method = s.Method, At = s.At + Math.Max(s.Repeat, 1e-4f), Repeat = s.Repeat });
				if (s.Target.isActiveAndEnabled || s.Repeat < 0f) Call(s.Target, s.Method);
			}
			RunCoroutines(false, false);
			AI.NavMeshAgent.StepAll(Time.deltaTime);
			foreach (MonoBehaviour mb in Running()) if (mb.m_started) Call(mb, "LateUpdate");
			RunCoroutines(false, true);
			foreach (KeyValuePair<float, Object> d in s_delayedDestroy.ToArray())
				if (d.Key <= Time.time) { s_delayedDestroy.Remove(d); s_toDestroy.Add(d.Value); }
			foreach (Object o in s_toDestroy.ToArray()) DestroyNow(o);
			s_toDestroy.Clear();
			if (s_pendingLoad != null) s_pendingLoad.Advance();
		}

		internal static void FinishLoad(AsyncOperation op, string scene)
		{
			if (s_pendingLoad == op) s_pendingLoad = null;
			LoadScene(scene);
		}

		/// <summary>Runs frames for this many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += FrameStep) Frame();
		}

		/// <summary>Calls a message on every running script, as the player does for application events.</summary>
		public static void Broadcast(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in Running()) CallMessage(mb, message, arg);
		}
	}

	/// <summary>Copies a game object hierarchy with its components' serialized fields, as Instantiate does.</summary>
	static class Cloner
	{
		internal static GameObject Clone(GameObject source, Transform parent, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = null;
			Host.Build(() =>
			{
				copy = CopyObjects(source, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.name = source.name + "(Clone)";
				if (parent != null) copy.transform.SetParent(parent, position.HasValue);
				if (position.HasValue) copy.transform.position = position.Value;
				if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			});
			return copy;
		}

		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.layer = source.layer;
			go.m_active = source.m_active;
			map[source] = go;
			Transform st = source.transform;
			if (st is RectTransform) go.ReplaceTransform(new RectTransform());
			go.transform.localPosition = st.localPosition;
			go.transform.localRotation = st.localRotation;
			go.transform.localScale = st.localScale;
			map[st] = go.transform;
			foreach (Component c in source.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_gameObject = go;
				go.m_components.Add(nc);
				map[c] = nc;
				Host.ComponentAdded(nc);
			}
			foreach (Transform child in st.m_children.ToArray())
			{
				GameObject cc = CopyObjects(child.gameObject, map);
				cc.transform.m_parent = go.transform;
				go.transform.m_children.Add(cc.transform);
			}
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.DeclaringType.Assembly == typeof(Object).Assembly;
					if (!serialized || f.DeclaringType == typeof(MonoBehaviour)) continue;
					object value = Copy(f.GetValue(from), map);
					if (value != Skip) f.SetValue(to, value);
				}
		}

		// A value the engine doesn't serialize: the copy keeps what its own constructor gave it.
		static readonly object Skip = new object();

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if (value == null) return null;
			if (value is Object o) { Object mapped; return map.TryGetValue(o, out mapped) ? mapped : o; }
			Type type = value.GetType();
			// Delegates are copied by reference here, whereas Unity's Instantiate doesn't
			// serialize them, so a Unity clone's delegate fields keep what its own constructor
			// gave them.
			if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate) return value;
			if (value is Array a)
			{
				Array na = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map), i);
				return na;
			}
			if (value is System.Collections.IList list && type.IsGenericType)
			{
				System.Collections.IList nl = (System.Collections.IList)Activator.CreateInstance(type);
				foreach (object item in list) nl.Add(Copy(item, map));
				return nl;
			}
			if (value is Events.UnityEventBase ev) return ev.CopyFor(map);
			// Any struct is copied here, even one not marked Serializable, whereas Unity copies
			// such custom structs only when they are marked Serializable.
			if (type.IsValueType || type.IsSerializable)
			{
				object copy = type.IsValueType ? value : Activator.CreateInstance(type, true);
				// Every instance field of a nested value is copied here, private ones without
				// SerializeField included, whereas Unity copies only public or SerializeField
				// fields of nested classes and structs.
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsInitOnly) { object v = Copy(f.GetValue(value), map); if (v != Skip) f.SetValue(copy, v); }
				return copy;
			}
			return Skip;
		}
	}
}
