using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Quest = TutorialQuests.TypeOfQuest;

[Collection("Engine")]
public class TutorialTests : EngineTest
{
	static Player Load()
	{
		Player p = new Player(TextWriter.Null);
		ShopStats.tutorial = SelectGame.tutorial = false;
		Time.timeScale = 1;
		Host.Exceptions.Clear();
		Host.LoadScene("Tutorial");
		return p;
	}

	// The walk-through put away as at its end (the end-of-day step reached, its last text read):
	// its steps are played in the walk-through test.
	static Player QuestsOpen()
	{
		Player p = Load();
		B.Get("TypeWriterPanel").SetActive(false);
		CafeTutorialQuest.currtutorial = (int)CafeTutorialQuest.TutorialOrder.TutorialSetTime;
		TypeWriter.storyCompleted = TypeWriter.questCompleted = true;
		p.Do("click OpenCafe");
		return p;
	}

	static string Label(int slot) { return B.Get("TutorialAccept" + slot).transform.Find("Text").GetComponent<Text>().text; }
	static bool Usable(int slot) { return B.Get<Button>("TutorialAccept" + slot).interactable; }

	// Runs frames until the walk-through reaches the step, for at most the seconds given.
	static void Until(int step, float seconds)
	{
		for (float t = 0; t < seconds && CafeTutorialQuest.currtutorial < step; t += Time.deltaTime) Host.Frame();
		Assert.Equal(step, CafeTutorialQuest.currtutorial);
	}

	// Moves the mouse onto the top of an object's collider, as seen from the player's eyes.
	static void Aim(Player p, GameObject go)
	{
		Bounds b = go.GetComponentInChildren<Collider>().bounds;
		Vector3 s = GameObject.FindGameObjectWithTag("PlayerCam").GetComponent<Camera>().WorldToScreenPoint(b.center + Vector3.up * b.extents.y * 0.9f);
		p.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "mouse {0} {1}", s.x, s.y));
	}

	static CustomerInformation Customer() { return GameObject.FindGameObjectWithTag("Customer").GetComponent<CustomerInformation>(); }

	/// <summary>
	/// The walk-through from its first text to the tutorial quests, all sixteen steps: walking,
	/// looking, the customer at a computer, selecting them, the table, calling the waiter, eating,
	/// back to the computer, the toilet, the litter cleaned on a click, the customer leaving, the
	/// smoking computer clicked, its burst and the end of the day.
	/// </summary>
	[Fact]
	public void WalkThroughRunsFromItsFirstTextToTheTutorialQuests()
	{
		Player p = Load();
		p.Do("key Space");
		Assert.True(ShopStats.tutorial && SelectGame.tutorial);
		p.Do("key Space");
		Until(1, 5);
		Assert.True(B.Get("FirstQuest").activeSelf);
		Assert.Equal(500, ShopStats.OverallInfo.Money);
		// Into the cafe (walking ignores timeScale), then the other keys.
		p.Do("hold W");
		Host.Run(4.7f);
		p.Do("release W");
		foreach (string k in new[] { "A", "S", "D" }) p.Do("key " + k);
		Until(2, 6);
		Assert.True(B.Get("SecondQuest").activeSelf);
		p.Do("mousedown 1");
		// Looking up stops straight up, and looking down again comes back level (the view flipped over).
		Transform eyes = B.Get("PlayerCam").transform;
		p.Do("axis \"Mouse Y\" 18");
		p.Do("axis \"Mouse Y\" 18");
		Assert.Equal(1f, eyes.forward.y, 2);
		p.Do("axis \"Mouse Y\" -18");
		p.Do("axis \"Mouse Y\" 0");
		Assert.Equal(0f, eyes.forward.y, 2);
		p.Do("mouseup 1");
		// Paused, W and the right button leave the player and the view as they were (both became NaN).
		Vector3 at = B.Get("Player").transform.position;
		p.Do("key P");
		p.Do("mousedown 1");
		p.Do("hold W");
		p.Do("release W");
		p.Do("mouseup 1");
		p.Do("key P");
		Assert.True(B.Get("Player").transform.position == at && eyes.forward.y == 0f);
		// The customer step opens the cafe and sends one customer in; the player points at them on
		// their way to a computer.
		Until(3, 10);
		Assert.True(ShopStats.StatsofGame.IsOpen());
		for (int i = 0; i < 10 / Host.FrameStep && !NeedsStatusBar.isSelected; i++) Aim(p, Customer().gameObject);
		Assert.True(NeedsStatusBar.isSelected);
		Until(5, 20);
		Assert.True(B.Get("ThirdQuest").activeSelf);
		// Hungry, the customer leaves the computer for a table; seated, they wait for the waiter.
		Until(7, 20);
		StepByStep steps = B.Get<StepByStep>("Player");
		Assert.Equal(CustomerFactory.StatesOfAction.Eating, Customer().Info.Action);
		Aim(p, steps.myDiningTable.transform.Find("Table").gameObject);
		p.Do("mousedown 0");
		p.Do("mouseup 0");
		Until(8, 10);
		// Served and fed, the customer goes back to the computer.
		Until(10, 60);
		Assert.Equal(steps.myComTable, Customer().Info.Destination);
		// Back at the computer the bladder falls; the customer goes to the toilet and comes back.
		for (float t = 0; t < 120 && Customer().Info.Action != CustomerFactory.StatesOfAction.Toilet; t += Time.deltaTime) Host.Frame();
		for (float t = 0; t < 120 && Customer().Info.Action == CustomerFactory.StatesOfAction.Toilet; t += Time.deltaTime) Host.Frame();
		// Out of the toilet, the customer drops litter; the player steps up to it, turns to it and
		// clicks it: the janitor goes to clean it.
		Until(12, 60);
		GameObject litter = GameObject.FindGameObjectWithTag("Trash");
		Assert.NotNull(litter);
		WalkTo(p, Mathf.Min(litter.transform.position.x + 5, 13));
		Turn(p, litter.transform.position);
		Aim(p, litter);
		p.Do("mousedown 0");
		p.Do("mouseup 0");
		Assert.True(litter.GetComponent<Trash>().IsCleaning());
		Until(13, 60);
		// Cleaned, the customer leaves; a computer starts smoking and the player clicks it.
		Until(14, 60);
		Assert.Null(GameObject.FindGameObjectWithTag("Customer"));
		GameObject monitor = steps.myComTable.GetComponentInChildren<MouseHoverOnCom>().gameObject;
		Turn(p, monitor.transform.position);
		Aim(p, monitor);
		p.Do("mousedown 0");
		p.Do("mouseup 0");
		Assert.True(MouseHoverOnCom.tutorialClicked);
		// The computer bursts, then the day ends; Space on the last text ends the walk-through.
		Until(16, 60);
		Assert.True(steps.eodStatus.activeSelf);
		Assert.Equal(0, steps.myComTable.GetComponent<Computer>().GetCondition());
		// The last text: Space shows it whole, Space again reads it, and the quests open.
		Assert.True(B.Get("Story17").activeSelf);
		p.Do("key Space");
		Assert.False(CafeTutorialQuest.NormalTutorialDone);
		p.Do("key Space");
		Assert.True(CafeTutorialQuest.NormalTutorialDone && CafeTutorialQuest.TutorialQuestsOpen);
		Assert.True(B.Get("TutorialQuest0").activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions));
		Time.timeScale = 1;
	}

	[Fact]
	public void QuestsAreAcceptedProgressPayOutAndAreTurnedIn()
	{
		Player p = QuestsOpen();
		Assert.True(CafeTutorialQuest.NormalTutorialDone && CafeTutorialQuest.TutorialQuestsOpen);
		Assert.True(B.Get("TutorialQuest3").activeSelf);
		Assert.Equal("ACCEPT", Label(3));
		double money = ShopStats.OverallInfo.Money;

		p.Do("click TutorialAccept3");
		Assert.True(CafeTutorialQuest.ListofQuests[3].Accepted);
		Assert.Equal("IN\nPROGESS", Label(3));
		Assert.False(Usable(3));
		p.Do("click MoreOptionsBtn");
		p.Do("click CallBtn");
		foreach (string service in new[] { "CallPoliceBtn", "CallPlumberBtn", "CallPestControlBtn", "CallITBtn" }) p.Do("click " + service);
		p.Do("wait 0.1");
		Assert.Contains("4/4 Events", B.Get<Text>("TutorialQuestText3").text);
		Assert.Equal(money + 1000, ShopStats.OverallInfo.Money);
		Assert.Contains("Unlocked and Complete all Events", B.Get<Text>("QuestInfo").text);
		Assert.Equal("DONE", Label(3));
		Assert.True(Usable(3));

		p.Do("click TutorialAccept3");
		Assert.Equal(Quest.NONE, CafeTutorialQuest.ListofQuests[3].Quest);
		Assert.Equal(1, TutorialQuests.QuestCompleted);
		p.Do("wait 0.1");
		Assert.Equal("Quest Complete!", B.Get<Text>("TutorialQuestText3").text);
		Assert.False(Usable(3));
		p.Do("click TutorialAccept3");
		Assert.Equal(1, TutorialQuests.QuestCompleted);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AFollowUpQuestPaysItsOwnReward()
	{
		Player p = QuestsOpen();
		p.Do("click TutorialAccept0");
		DiningTableFood table = Object.FindObjectOfType<DiningTableFood>();
		double money = ShopStats.OverallInfo.Money;
		for (int i = 0; i < 5; i++) table.ShowFood();
		p.Do("wait 0.1");
		Assert.Equal(money + 200, ShopStats.OverallInfo.Money);
		p.Do("click TutorialAccept0");
		Assert.Equal(Quest.ReplenishFood, CafeTutorialQuest.ListofQuests[0].Quest);
		// With the food stock full, the replenish quest is met as soon as it is taken.
		CafeEvents.FoodStock = CafeEvents.MaxFoodStock;
		p.Do("click TutorialAccept0");
		p.Do("wait 0.1");
		Assert.True(CafeTutorialQuest.ListofQuests[0].ObjectiveReached);
		Assert.Equal(money + 200 + 1000, ShopStats.OverallInfo.Money);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void CleanedTrashCountsTowardTheDirtySurroundingsQuest()
	{
		Player p = QuestsOpen();
		GameObject paper = (GameObject)Resources.Load("Paper");
		Trash[] litter = new Trash[10];
		for (int i = 0; i < litter.Length; i++) litter[i] = Object.Instantiate(paper).GetComponent<Trash>();
		p.Do("wait 0.1");
		p.Do("click TutorialAccept2");
		double money = ShopStats.OverallInfo.Money;
		foreach (Trash t in litter) t.SetCleaned(true);
		for (int i = 0; i < 200 && !CafeTutorialQuest.ListofQuests[2].ObjectiveReached; i++) Host.Frame();
		Assert.True(CafeTutorialQuest.ListofQuests[2].ObjectiveReached);
		Assert.Equal(money + 500, ShopStats.OverallInfo.Money);
		p.Do("wait 0.1");
		p.Do("click TutorialAccept2");
		Assert.Equal(Quest.FixComputers, CafeTutorialQuest.ListofQuests[2].Quest);
		Assert.Equal(1000, CafeTutorialQuest.ListofQuests[2].RewardAmt);
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions));
	}

	[Fact]
	public void EndTutorialLoadsLevel1WithTheTutorialOff()
	{
		// From the menu, on a first run: the tutorial builds no achievements, Level1's Start will.
		Player p = new Player(TextWriter.Null);
		CafeAchievements.AchievementList = null;
		Host.LoadScene("Level1Menu");
		p.Do("click StartTutorial");
		p.Do("wait 1");
		Assert.Equal("Tutorial", Host.ActiveScene);
		Host.Exceptions.Clear();
		p.Do("click EndTutorial");
		p.Do("wait 1");
		Assert.True(Host.Exceptions.Count == 0, string.Join("\n", Host.Exceptions));
		Assert.Equal("Level1", Host.ActiveScene);
		Assert.False(ShopStats.tutorial || SelectGame.tutorial || CafeTutorialQuest.Tutorial);
		Assert.Null(B.Get("TypeWriterPanel"));
		Assert.Empty(Host.Exceptions);
	}
}
