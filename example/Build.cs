using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// What the scene builders make scenes and prefabs with: game objects, UI pieces, prefabs, tags and
/// the inspector's references.
/// </summary>
public static class B
{
	public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>An object at a position, with a box collider of that size.</summary>
	public static GameObject Solid(string name, GameObject parent, Vector3 position, Vector3 size)
	{
		GameObject go = Obj(name, parent);
		go.transform.localPosition = position;
		go.AddComponent<BoxCollider>().size = size;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	public static GameObject UI(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<RectTransform>();
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static Image Img(string name, GameObject parent) { return UI(name, parent).AddComponent<Image>(); }
	public static RawImage Raw(string name, GameObject parent) { return UI(name, parent).AddComponent<RawImage>(); }

	public static Text Txt(string name, GameObject parent, string text = "")
	{
		Text t = UI(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>A button with an image and a child label; the listener is its inspector OnClick.</summary>
	public static Button Btn(string name, GameObject parent, UnityAction onClick = null, string label = null)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		Txt("Text", go, label ?? name);
		if (onClick != null) b.onClick.AddListener(onClick);
		return b;
	}

	public static Toggle Tgl(string name, GameObject parent, ToggleGroup group = null)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		Toggle t = go.AddComponent<Toggle>();
		Txt("Label", go, name);
		t.group = group;
		return t;
	}

	public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

	public static GameObject Tag(GameObject go, string tag)
	{
		Host.Tags.Add(tag);
		go.tag = tag;
		return go;
	}

	public static GameObject Layer(GameObject go, int layer, string name = null)
	{
		if (name != null) Host.Layers[layer] = name;
		go.layer = layer;
		return go;
	}

	/// <summary>A prefab: built like a scene object, then taken out of the scene and registered under its name for Resources.Load.</summary>
	public static GameObject Prefab(string path, Action<GameObject> build)
	{
		GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		build(go);
		Host.RegisterAsset(path, go);
		return go;
	}


	/// <summary>The object of that name, active or not.</summary>
	public static GameObject Get(string name)
	{
		return Host.Objects().FirstOrDefault(g => g && g.name == name);
	}

	public static T Get<T>(string name) where T : Component { return Get(name).GetComponent<T>(); }

	/// <summary>
	/// The inspector's part for what the builder left unset: an art field gets a blank placeholder,
	/// and a reference field gets the object named as the field, if there is one.
	/// </summary>
	public static void Wire()
	{
		GameObject[] all = Host.Objects().Where(g => g).ToArray();
		Dictionary<string, GameObject> byName = new Dictionary<string, GameObject>();
		foreach (GameObject g in all) if (!byName.ContainsKey(g.name)) byName[g.name] = g;
		foreach (GameObject g in all)
			foreach (MonoBehaviour mb in g.GetComponents<MonoBehaviour>())
				for (Type t = mb.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
						object v = f.GetValue(mb);
						if (IsArt(f.FieldType))
						{
							if (v == null || !(Object)v) f.SetValue(mb, Art(f.FieldType, f.Name));
						}
						else if (f.FieldType.IsArray && IsArt(f.FieldType.GetElementType()) && v != null)
						{
							Array a = (Array)v;
							for (int i = 0; i < a.Length; i++) if (a.GetValue(i) == null) a.SetValue(Art(f.FieldType.GetElementType(), f.Name + i), i);
						}
						else if (typeof(Object).IsAssignableFrom(f.FieldType) && (v == null || !(Object)v))
						{
							GameObject found;
							if (!byName.TryGetValue(f.Name, out found)) continue;
							if (f.FieldType == typeof(GameObject)) f.SetValue(mb, found);
							else if (typeof(Component).IsAssignableFrom(f.FieldType) && found.GetComponent(f.FieldType) != null) f.SetValue(mb, found.GetComponent(f.FieldType));
						}
					}
	}

	static bool IsArt(Type t)
	{
		return t == typeof(Sprite) || t == typeof(Texture) || t == typeof(Texture2D) || t == typeof(Material) || t == typeof(AudioClip) || t == typeof(Font);
	}

	/// <summary>A blank placeholder for art.</summary>
	public static Object Art(Type t, string name)
	{
		if (t == typeof(Sprite))
		{
			Sprite s = Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), Vector2.zero);
			s.name = name;
			return s;
		}
		if (t == typeof(Material)) return new Material((Shader)null) { name = name };
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		if (t == typeof(Font)) return new Font { name = name };
		return new Texture2D(1, 1) { name = name };
	}
	public static T Art<T>(string name) where T : Object { return (T)Art(typeof(T), name); }
	public static T[] Arts<T>(string name, int count) where T : Object
	{
		return Enumerable.Range(0, count).Select(i => Art<T>(name + i)).ToArray();
	}
}
