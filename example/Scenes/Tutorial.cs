using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The walk-through's TypeWriter panels in order: the story each types out, and whether it then
	/// waits for its StepByStep step (one Unlock per such panel, in StepByStep's order).
	/// </summary>
	static readonly (string Story, bool Quest)[] TutorialStories =
	{
		("Welcome to your cafe! Press SPACE or click SKIP to go on.", false),
		("Walk around with W, A, S and D.", true),
		("Hold the right mouse button and move the mouse to look around.", true),
		("The cafe is open: here comes your first customer!", true),
		("Customers look for a free computer to play at.", true),
		("Click on the customer to see their needs. Soon they get hungry.", true),
		("A hungry customer goes to a dining table.", true),
		("Click on the table to call a waiter.", true),
		("The waiter serves the food; wait until the customer has eaten.", true),
		("Fed, the customer goes back to the computer.", true),
		("Customers need the toilet too, and they drop litter.", true),
		("There is litter in your cafe!", true),
		("Click on the trash to call the janitor.", true),
		("The customer pays and leaves.", true),
		("A computer is smoking: click on it to call the technician.", true),
		("Worn-out computers burst and have to be replaced.", true),
		("At the end of the day, the day's statistics show.", true),
		("Now run your cafe and take on the tutorial quests!", false),
	};

	/// <summary>What "Tutorial" holds on top of Level1: the walk-through on the player and its panels, and the tutorial quests.</summary>
	static void TutorialParts()
	{
		GameObject canvas = B.Get("Canvas"), player = B.Get("Player");
		Host.RegisterAsset("s1", B.Art<Sprite>("s1"));
		Host.RegisterAsset("s2", B.Art<Sprite>("s2"));

		// The walk-through: StepByStep on the player, which walks it until the first step unlocks
		// walking, with the hint panels it shows.
		player.GetComponent<PlayerMovement>().enabled = false;
		StepByStep steps = player.AddComponent<StepByStep>();
		steps.Entrance = Host.Objects().First(g => g.CompareTag("Entry") && g.GetComponent<CustomerFactory>());
		GameObject hints = B.UI("TutorialHints", canvas);
		foreach (string name in new[] { "FirstQuest", "SecondQuest", "ThirdQuest", "eodStatus" }) B.Off(B.Img(name, hints).gameObject);
		foreach (string name in new[] { "wImg", "aImg", "sImg", "dImg" }) B.Txt(name, B.Get("FirstQuest"), name.Substring(0, 1).ToUpper());
		B.Txt("rightMouseImg", B.Get("SecondQuest"), "Right mouse: look around");
		B.Txt("SelectText", B.Get("ThirdQuest"), "Click on a customer");
		B.Txt("EodText", B.Get("eodStatus"), "End of the day");

		// The skip sign, its quit prompt and the end of the tutorial.
		Button skipBtn = B.Btn("skipTextBtn", canvas, label: "SKIP");
		SkipText skip = skipBtn.gameObject.AddComponent<SkipText>();
		skipBtn.onClick.AddListener(skip.onClick);
		skip.QuitPanel = B.Off(B.Img("TutorialQuitPanel", canvas).gameObject);
		B.Btn("QuitYes", skip.QuitPanel, skip.QuitYesClicked);
		B.Btn("QuitNo", skip.QuitPanel, skip.QuitNoClicked);
		B.Btn("EndTutorial", canvas, skip.EndTutorial, "End Tutorial");

		// The text panels, the first one shown, each handing over to the next.
		GameObject board = B.Img("TypeWriterPanel", canvas).gameObject;
		TypeWriter next = null;
		for (int i = TutorialStories.Length - 1; i >= 0; i--)
		{
			Text story = B.Txt("Story" + i, board, TutorialStories[i].Story);
			story.transform.SetAsFirstSibling();
			TypeWriter tw = story.gameObject.AddComponent<TypeWriter>();
			tw.hasQuest = TutorialStories[i].Quest;
			tw.playerObj = player;
			tw.nextTextToLoad = next ? next.gameObject : null;
			if (i > 0) B.Off(story.gameObject);
			next = tw;
		}

		// The tutorial quests: one entry per slot, with its text, accept and cancel buttons.
		GameObject manager = B.Obj("TutorialQuests", null, typeof(CafeTutorialQuest), typeof(TutorialQuests), typeof(GameTutorial));
		TutorialQuests quests = manager.GetComponent<TutorialQuests>();
		CafeTutorialQuest info = manager.GetComponent<CafeTutorialQuest>();
		GameObject list = B.UI("TutorialQuestList", canvas);
		info.ListOfTutorialQuests = new GameObject[5];
		info.ListofTutorialQuestText = new Text[5];
		quests.AcceptBtns = new GameObject[5];
		quests.CancelBtns = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject entry = info.ListOfTutorialQuests[i] = B.Off(B.Img("TutorialQuest" + i, list).gameObject);
			info.ListofTutorialQuestText[i] = B.Txt("TutorialQuestText" + i, entry);
			GameObject accept = null;
			accept = quests.AcceptBtns[i] = B.Btn("TutorialAccept" + i, entry, () => quests.AcceptQuest(accept), "ACCEPT").gameObject;
			quests.CancelBtns[i] = B.Btn("TutorialCancel" + i, entry, null, "CANCEL").gameObject;
			EventTrigger.Entry hover = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
			hover.callback.AddListener(_ => quests.UpdateInfo(accept));
			accept.AddComponent<EventTrigger>().triggers.Add(hover);
		}
	}
}
