// Stand-in for the Unity engine: UI components that hold their values, UnityEvents that call their
// listeners, and the pointer events the host sends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal abstract object CopyFor(Dictionary<Object, Object> map);
		// Listeners added in the host's builder on a prefab's objects are pointed at the clone's own.
		protected static Delegate Retarget(Delegate d, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (d.Target is Object o && map.TryGetValue(o, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
			return d;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_listeners.Add(call); }
		public void RemoveListener(UnityAction call) { m_listeners.Remove(call); }
		public void RemoveAllListeners() { m_listeners.Clear(); }
		public void Invoke()
		{
			foreach (UnityAction a in m_listeners.ToArray())
			{
				try { a(); }
				catch (Exception e) { Host.Report(e); }
			}
		}
		internal override object CopyFor(Dictionary<Object, Object> map)
		{
			UnityEvent copy = (UnityEvent)Activator.CreateInstance(GetType(), true);
			foreach (UnityAction a in m_listeners) copy.m_listeners.Add((UnityAction)Retarget(a, map));
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_listeners.Remove(call); }
		public void RemoveAllListeners() { m_listeners.Clear(); }
		public void Invoke(T0 arg)
		{
			foreach (UnityAction<T0> a in m_listeners.ToArray())
			{
				try { a(arg); }
				catch (Exception e) { Host.Report(e); }
			}
		}
		internal override object CopyFor(Dictionary<Object, Object> map)
		{
			UnityEvent<T0> copy = (UnityEvent<T0>)Activator.CreateInstance(GetType(), true);
			foreach (UnityAction<T0> a in m_listeners) copy.m_listeners.Add((UnityAction<T0>)Retarget(a, map));
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}
	public enum PointerInputButton { Left, Right, Middle }
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 position { get; set; }
		public GameObject pointerEnter { get; set; }
		public GameObject pointerPress { get; set; }
		public InputButton button { get; set; }
		public int clickCount { get; set; } = 1;
		public enum InputButton { Left, Right, Middle }
	}
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public class UIBehaviour : MonoBehaviour { }

	public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick }
	/// <summary>The inspector's per-event listeners on a UI object (hover help and the like).</summary>
	public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
	{
		[Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
		[Serializable] public class Entry { public EventTriggerType eventID = EventTriggerType.PointerClick; public TriggerEvent callback = new TriggerEvent(); }
		public List<Entry> triggers = new List<Entry>();
		void Execute(EventTriggerType id, BaseEventData data) { foreach (Entry e in triggers.ToArray()) if (e.eventID == id) e.callback.Invoke(data); }
		public virtual void OnPointerEnter(PointerEventData eventData) { Execute(EventTriggerType.PointerEnter, eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { Execute(EventTriggerType.PointerExit, eventData); }
		public virtual void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public virtual void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
		public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
	}

	/// <summary>Sends the host's pointer to UI objects: enter, exit and click go to the object's handlers, as the engine's event system does.</summary>
	public class EventSystem : UIBehaviour
	{
		static GameObject s_hovered;
		/// <summary>
		/// Looks an instance up on each read, where Unity returns the event system it tracks as
		/// current.
		/// </summary>
		public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject go) { currentSelectedGameObject = go; }
		/// <summary>True while the host's pointer is over a UI object.</summary>
		public bool IsPointerOverGameObject() { return s_hovered != null; }

		static T[] Handlers<T>(GameObject go) where T : class
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				// Handlers are gathered without regard to raycastTarget or a CanvasGroup's
				// blocksRaycasts, which in Unity decide whether the pointer reaches the object at
				// all.
				T[] found = t.gameObject.GetComponents<Component>().OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();
				if (found.Length > 0) return found;
			}
			return new T[0];
		}
		static PointerEventData Data(GameObject go) { return new PointerEventData(current) { position = Input.mousePosition, pointerEnter = go, pointerPress = go }; }

		// Host side.
		public static void PointerEnter(GameObject go)
		{
			if (s_hovered == go) return;
			if (s_hovered) PointerExit(s_hovered);
			s_hovered = go;
			foreach (IPointerEnterHandler h in Handlers<IPointerEnterHandler>(go)) Guard(() => h.OnPointerEnter(Data(go)));
		}
		public static void PointerExit(GameObject go)
		{
			if (s_hovered == go) s_hovered = null;
			foreach (IPointerExitHandler h in Handlers<IPointerExitHandler>(go)) Guard(() => h.OnPointerExit(Data(go)));
		}
		/// <summary>The pointer moved off the UI: the object under it gets its exit.</summary>
		public static void PointerLeave() { if (s_hovered) PointerExit(s_hovered); s_hovered = null; }
		public static void PointerClick(GameObject go)
		{
			foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(go)) Guard(() => h.OnPointerDown(Data(go)));
			foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(go)) Guard(() => h.OnPointerUp(Data(go)));
			foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(go)) Guard(() => h.OnPointerClick(Data(go)));
		}
		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e) { Host.Report(e); }
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
		public bool raycastTarget { get; set; } = true;
		public Material material { get; set; }
		/// <summary>
		/// Sets the alpha at once and ignores duration and ignoreTimeScale, where Unity fades the
		/// canvas renderer over the duration and leaves color as it was.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { Color c = color; c.a = alpha; color = c; }
		/// <summary>
		/// Likewise sets color at once, and takes the alpha of target even when useAlpha is false.
		/// </summary>
		public void CrossFadeColor(Color target, float duration, bool ignoreTimeScale, bool useAlpha) { color = target; }
	}
	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
		public Type type { get; set; }
		public FillMethod fillMethod { get; set; }
		float m_fillAmount = 1f;
		public float fillAmount { get { return m_fillAmount; } set { m_fillAmount = Mathf.Clamp01(value); } }
		public bool preserveAspect { get; set; }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
	}

	public struct SpriteState
	{
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}
	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		/// <summary>
		/// Highlighted and pressed are plain white here; Unity's default block tints them grey and
		/// halves the alpha of the disabled color.
		/// </summary>
		public static ColorBlock defaultColorBlock { get { return new ColorBlock { normalColor = Color.white, highlightedColor = Color.white, pressedColor = Color.white, disabledColor = Color.grey, colorMultiplier = 1f }; } }
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		public Transition transition { get; set; } = Transition.ColorTint;
		public bool interactable { get; set; } = true;
		public Graphic targetGraphic { get; set; }
		public SpriteState spriteState { get; set; }
		public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
		public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } set { targetGraphic = value; } }
		/// <summary>
		/// Does nothing here; Unity's Select makes this object the event system's selected object.
		/// </summary>
		public virtual void Select() { }
		/// <summary>
		/// Ignores any CanvasGroup above the object, whose interactable flag Unity also checks;
		/// CanvasGroup here only holds its values.
		/// </summary>
		internal bool Usable { get { return interactable && isActiveAndEnabled; } }
	}

	/// <summary>The host clicks a button through Press: it fires onClick when the button is interactable and active, as a real click would.</summary>
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		/// <summary>
		/// Fires on any pointer button; Unity's button reacts only to the left one.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { if (Usable) onClick.Invoke(); }
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		bool m_isOn;
		ToggleGroup m_group;
		public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
		/// <summary>
		/// The graphic is only held; Unity fades it in and out as isOn changes.
		/// </summary>
		public Graphic graphic { get; set; }
		public ToggleGroup group
		{
			get { return m_group; }
			set { if (m_group != null) m_group.m_toggles.Remove(this); m_group = value; if (value != null) value.m_toggles.Add(this); }
		}
		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if (m_isOn == value) return;
				if (!value && m_group != null && !m_group.allowSwitchOff && m_group.m_toggles.All(t => t == this || !t.m_isOn)) return;
				m_isOn = value;
				if (value && m_group != null) foreach (Toggle t in m_group.m_toggles.ToArray()) if (t != this) t.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
		/// <summary>
		/// Like the button, this toggles on any pointer button, where Unity takes only the left.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) { if (Usable) isOn = !isOn; }
	}

	public class ToggleGroup : UIBehaviour
	{
		internal readonly List<Toggle> m_toggles = new List<Toggle>();
		public bool allowSwitchOff { get; set; }
		public bool AnyTogglesOn() { return m_toggles.Any(t => t.isOn); }
		public IEnumerable<Toggle> ActiveToggles() { return m_toggles.Where(t => t.isOn); }
		public void SetAllTogglesOff() { bool allow = allowSwitchOff; allowSwitchOff = true; foreach (Toggle t in m_toggles.ToArray()) t.isOn = false; allowSwitchOff = allow; }
		public void RegisterToggle(Toggle t) { if (!m_toggles.Contains(t)) m_toggles.Add(t); }
		public void UnregisterToggle(Toggle t) { m_toggles.Remove(t); }
	}

	public class Dropdown : Selectable
	{
		public class OptionData
		{
			public string text { get; set; }
			public Sprite image { get; set; }
			public OptionData() { }
			public OptionData(string text) { this.text = text; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		int m_value;
		public List<OptionData> options { get; set; } = new List<OptionData>();
		public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
		public Text captionText { get; set; }
		public int value
		{
			get { return m_value; }
			set
			{
				int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
				if (v == m_value) return;
				m_value = v;
				RefreshShownValue();
				onValueChanged.Invoke(v);
			}
		}
		public void AddOptions(List<string> names) { foreach (string n in names) options.Add(new OptionData(n)); RefreshShownValue(); }
		public void AddOptions(List<OptionData> data) { options.AddRange(data); RefreshShownValue(); }
		public void ClearOptions() { options.Clear(); m_value = 0; RefreshShownValue(); }
		public void RefreshShownValue() { if (captionText != null) captionText.text = m_value < options.Count ? options[m_value].text : ""; }
	}

	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }
		float m_value;
		public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();
		public float size { get; set; } = 0.2f;
		public int numberOfSteps { get; set; }
		/// <summary>
		/// numberOfSteps is not applied; Unity rounds the value to the nearest step when it is
		/// above one.
		/// </summary>
		public float value { get { return m_value; } set { float v = Mathf.Clamp01(value); if (v == m_value) return; m_value = v; onValueChanged.Invoke(v); } }
	}

	public class Slider : Selectable
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float m_value;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public float value { get { return m_value; } set { float v = Mathf.Clamp(value, minValue, maxValue); if (v == m_value) return; m_value = v; onValueChanged.Invoke(v); } }
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		string m_text = "";
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		public Text textComponent { get; set; }
		public int characterLimit { get; set; }
		public string text
		{
			get { return m_text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == m_text) return;
				m_text = v;
				if (textComponent != null) textComponent.text = v;
				onValueChanged.Invoke(v);
			}
		}
	}

}

namespace UnityEngine
{
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class Font : Object { }
	public class Canvas : Behaviour { public int sortingOrder { get; set; } }
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}
}
