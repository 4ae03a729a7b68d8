/*
 * Drives the game from typed commands. The constructor registers the scenes and loads "Intro";
 * then Do splits each line into a command word and the rest, and most commands change Input,
 * EventSystem or Host state and then advance one frame through Host.Frame, so scripts react. Main
 * feeds console lines to Do until quit, end of input or a quit request. An ArgumentException, such
 * as an unknown object name, is printed and the loop goes on.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The Unity player's part: loads the first scene, runs the frames and passes on the keys, the
/// mouse and the clicks given as typed commands, one a line.
/// </summary>
public class Player
{
	public const string FirstScene = "Intro";
	readonly TextWriter m_out;

	public Player(TextWriter output)
	{
		m_out = output;
		Scenes.Register();
		Host.LoadScene(FirstScene);
	}

	public const string Help =
		"click NAME        click a button, toggle or UI object, or the object's collider with the mouse\n" +
		"hover NAME        put the pointer over a UI object or an object's collider; unhover NAME leaves it\n" +
		"key KEY           press and release a key (Unity's KeyCode names: Escape, P, Alpha1, Mouse0...)\n" +
		"hold KEY          hold a key down; release KEY lets it go\n" +
		"mouse X Y         move the mouse to a screen point\n" +
		"mousedown B       hold mouse button B (0 left, 1 right); mouseup B releases it\n" +
		"scroll AMOUNT     turn the mouse wheel\n" +
		"axis NAME VALUE   set an input axis (\"Mouse X\", 360_HorizontalDPAD...)\n" +
		"joystick NAME     connect a controller of that name; joystick with no name disconnects\n" +
		"type NAME TEXT    type text into an input field, or pick the option of that text in a dropdown\n" +
		"focus off         the window loses the focus; focus on gives it back\n" +
		"close             the window's close button: asks the game to quit\n" +
		"wait SECONDS      run the frames for that many seconds\n" +
		"show              print the scene, the active panels and the texts on screen\n" +
		"quit              stop";

	/// <summary>Runs one command; false when it is quit.</summary>
	public bool Do(string line)
	{
		// At most two pieces, so the rest of the line keeps its spaces: "type Name hello world"
		// gives "type" and "Name hello world".
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped, and the loop goes on.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0].ToLowerInvariant())
		{
			case "help": m_out.WriteLine(Help); break;
			case "quit": return false;
			case "click": Click(Find(arg)); break;
			case "hover": Hover(Find(arg)); break;
			case "unhover": EventSystem.PointerExit(Find(arg)); Input.SetMousePosition(new Vector3(-1, -1, 0)); Frame(); break;
			// Down in one frame and up in the next, so scripts can see both the press and the
			// release.
			case "key": Input.SetKey(Key(arg), true); Frame(); Input.SetKey(Key(arg), false); Frame(); break;
			case "hold": Input.SetKey(Key(arg), true); Frame(); break;
			case "release": Input.SetKey(Key(arg), false); Frame(); break;
			case "mouse":
				float[] xy = arg.Split(' ').Select(Number).ToArray();
				// Any hovered object is left before the pointer jumps.
				EventSystem.PointerLeave();
				Input.SetMousePosition(new Vector3(xy[0], xy[1], 0));
				Frame();
				break;
			// Mouse buttons follow Mouse0 in KeyCode, so "mousedown 1" holds Mouse1.
			case "mousedown": Input.SetKey(KeyCode.Mouse0 + (int)Number(arg), true); Frame(); break;
			case "mouseup": Input.SetKey(KeyCode.Mouse0 + (int)Number(arg), false); Frame(); break;
			case "scroll": Input.Scroll(Number(arg)); Frame(); break;
			case "axis":
				// The axis name may hold spaces, so the value is whatever follows the last space:
				// "\"Mouse X\" 0.5" sets Mouse X to 0.5.
				int cut = arg.LastIndexOf(' ');
				Input.SetAxis(arg.Substring(0, cut).Trim('"'), Number(arg.Substring(cut + 1)));
				Frame();
				break;
			// With no name, the controller list is empty.
			case "joystick": Input.JoystickNames = arg.Length == 0 ? new string[0] : new[] { arg }; Frame(); break;
			case "type":
				string[] parts = arg.Split(new[] { ' ' }, 2);
				TypeIn(Find(parts[0]), parts.Length > 1 ? parts[1] : "");
				Frame();
				break;
			// Any argument but "off" sends true.
			case "focus": Host.Broadcast("OnApplicationFocus", arg != "off"); Frame(); break;
			case "close": Application.Quit(); break;
			// Unlike most commands, this runs many frames instead of one.
			case "wait": Host.Run(Number(arg)); break;
			case "show": Show(); break;
			default: m_out.WriteLine("unknown command: " + words[0] + " (help lists them)"); break;
		}
		return true;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same under every system locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	/// <summary>
	/// Case-insensitive, so "escape" also gives Escape.
	/// </summary>
	static KeyCode Key(string s) { return (KeyCode)Enum.Parse(typeof(KeyCode), s, true); }
	static void Frame() { Host.Frame(); }

	/// <summary>The active object of that name or path; the nearest to the screen's front when several share it.</summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		// ArgumentException is the type Main catches and prints.
		if (go == null) throw new ArgumentException("nothing active is called " + name);
		return go;
	}

	static void Click(GameObject go)
	{
		// UI objects and selectables get pointer events directly; other objects get a real left
		// click at their screen point.
		if (go.GetComponent<RectTransform>() != null || go.GetComponent<Selectable>() != null)
		{
			EventSystem.PointerEnter(go);
			EventSystem.PointerClick(go);
			Frame();
			return;
		}
		Hover(go);
		Input.SetKey(KeyCode.Mouse0, true);
		Frame();
		Input.SetKey(KeyCode.Mouse0, false);
		Frame();
	}

	static void TypeIn(GameObject go, string text)
	{
		Dropdown list = go.GetComponent<Dropdown>();
		// Without a Dropdown, the object needs an InputField, and its text is set directly.
		if (list == null) { go.GetComponent<InputField>().text = text; return; }
		// A click opens the list, a click on the option picks it.
		int option = list.options.FindIndex(o => o.text == text);
		if (option < 0) throw new ArgumentException(go.name + " has no option " + text);
		// The option is checked even when the list is not interactable, but then the value stays
		// as it is.
		if (list.interactable) list.value = option;
	}

	static void Hover(GameObject go)
	{
		if (go.GetComponent<RectTransform>() != null) EventSystem.PointerEnter(go);
		else
		{
			// The mouse goes to the object's point on the topmost camera that sees it.
			Vector3 at = go.GetComponent<Collider>() ? go.GetComponent<Collider>().bounds.center : go.transform.position;
			foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
			{
				Vector3 p = cam.WorldToScreenPoint(at);
				// The point must be in front of the camera and inside its viewport: on a 1920×1080
				// screen, p = (480, 270) is (0.25, 0.25), which lies inside a CCTV rect starting
				// at (0.05, 0.2).
				if (p.z <= 0 || !cam.rect.Contains(new Vector2(p.x / Screen.width, p.y / Screen.height))) continue;
				Input.SetMousePosition(new Vector3(p.x, p.y, 0));
				break;
			}
		}
		Frame();
	}

	void Show()
	{
		m_out.WriteLine("scene: " + Host.ActiveScene + "  time: " + Time.time.ToString("F1") + "s  timeScale: " + Time.timeScale);
		// A panel is an active, parented Image with children that is not a Selectable and whose
		// parent has no Image.
		foreach (GameObject go in Host.Objects().Where(g => g.activeInHierarchy && g.transform.parent != null && g.GetComponent<Image>() != null && g.GetComponent<Selectable>() == null
			&& g.transform.parent.GetComponent<Image>() == null && g.transform.childCount > 0))
			m_out.WriteLine("panel: " + go.name);
		// Empty texts are skipped, as are texts equal to their object's name and the "Text" and
		// "Label" children that button and toggle builders add.
		foreach (Text t in Host.Objects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Text>()))
			if (t.enabled && !string.IsNullOrEmpty(t.text) && t.text != t.name && t.name != "Text" && t.name != "Label")
				m_out.WriteLine("text: " + t.name + " = " + t.text.Replace("\n", " / "));
	}

	public static void Main(string[] args)
	{
		Player player = new Player(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!player.Do(line)) break;
			}
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
			// Checked after every command, so "close" ends the loop once the game asks to quit.
			if (Host.QuitRequested) { Console.WriteLine("the game quit"); break; }
		}
	}
}
