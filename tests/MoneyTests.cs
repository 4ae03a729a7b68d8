/*
 * Exercises money, finance pages, reputation, game speed, quests, achievements, the Famous event
 * and cheat keys against a freshly loaded "Level1" scene. Every test starts with Open, which
 * resets static game state, loads the scene, holds back ordinary customers and opens the cafe. The
 * test then drives the game through Shop calls, ReputationController updates and Player commands,
 * and steps frames with Host. Game state lives largely in static fields such as
 * ShopStats.OverallInfo and CafeQuests.QuestList, so the tests read and set them directly. Several
 * tests end by requiring Host.Exceptions to be empty, which Open clears after the load.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Money, finance pages, reputation, speed, quests, achievements, Famous and cheats (J9-J14, J16, J17).</summary>
[Collection("Engine")]
public class MoneyTests : EngineTest
{
	/// <summary>
	/// Static tutorial, auto-play and shop data are reset before the load so values left by an
	/// earlier test do not reach the new scene.
	/// </summary>
	internal static Player Open()
	{
		Player player = new Player(TextWriter.Null);
		ShopStats.tutorial = false;
		AutoPlayCheat.m_autoPlayOn = AutoPlayCheat.m_block = false;
		ShopStats.OverallInfo = default(ShopStats.ShopData);
		Host.LoadScene("Level1");
		// Cleared after the load, so later empty-exception assertions count only what the test
		// itself raised.
		Host.Exceptions.Clear();
		// No customers: the jobs here are fed directly, as the customers' own code does. The special point spawns none of its own.
		CustomerFactory.totalcustomers = 0;
		// Only factories marked as a special creation point stay enabled; every other factory is
		// switched off.
		foreach (CustomerFactory f in Object.FindObjectsOfType<CustomerFactory>()) f.enabled = f.SpecialCreationPoint;
		// A short run lets the loaded scene settle before OpenCafe is clicked, and another lets
		// the opening take effect.
		Host.Run(0.2f);
		player.Do("click OpenCafe");
		Host.Run(0.2f);
		return player;
	}
	/// <summary>
	/// Inactive objects, including those under an inactive parent, are not counted, so only effects
	/// still on screen are included.
	/// </summary>
	internal static int Count(string name) { return Host.Objects().Count(g => g.activeInHierarchy && g.name == name); }
	/// <summary>
	/// Looked up on each use, so it always refers to the ShopInfo component of the scene loaded
	/// last.
	/// </summary>
	static ShopStats Shop { get { return B.Get<ShopStats>("ShopInfo"); } }

	[Fact]
	public void ProfitAndExpensesShowInTheMoneyTextPopupsRegisterAndLedger()
	{
		Open();
		// A profit of 100 plus a tip of 5 at the register: the starting 5000 becomes 5105, and the
		// day's earnings include the tip.
		Shop.Profit(100, GameObject.FindGameObjectWithTag("Register"), 5);
		Host.Frame();
		Assert.Equal(5105d, ShopStats.OverallInfo.Money);
		// Currency text follows the current culture, so the expected strings are built with
		// ToString("C") instead of literals.
		Assert.Equal(5105d.ToString("C"), B.Get<Text>("Money").text);
		Text up = B.Get<Text>("MoneyTextEffect(Clone)");
		// The popup shows only the 100 profit, without the tip, in pure green.
		Assert.Equal("+" + 100d.ToString("C"), up.text);
		Assert.Equal((0f, 1f, 0f), (up.color.r, up.color.g, up.color.b));
		Assert.True(GameObject.FindGameObjectWithTag("Register").GetComponent<Register>().togglecol);
		Assert.Equal((105d, 5d), (ShopStats.OverallInfo.DailyStats.Earn, ShopStats.OverallInfo.DailyStats.TipsEarn));
		Host.Run(0.5f);
		Assert.True(Count("MoneyEffectUI(Clone)") > 1);
		// An expense of 50 raises a "-" popup and is recorded as the day's OtherCost.
		Shop.Expenses(50, true);
		Host.Frame();
		Assert.Contains(Host.Objects(), g => g.name == "MoneyTextEffect(Clone)" && g.GetComponent<Text>().text == "-" + 50d.ToString("C"));
		Assert.Equal(50d, ShopStats.OverallInfo.DailyStats.OtherCost);
		// Four seconds is long enough for every popup and coin effect to remove itself.
		Host.Run(4);
		Assert.Equal(0, Count("MoneyTextEffect(Clone)") + Count("MoneyEffectUI(Clone)"));
		// At 33 frames a second a coin's step of 3 passes its one-unit snap: the coins still land and go.
		Host.FrameStep = 0.03f;
		Shop.Profit(100, GameObject.FindGameObjectWithTag("Register"), 0);
		Host.Run(4);
		Assert.Equal(0, Count("MoneyEffectUI(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	// Issue 11 item 9: unscaled timers divided by a timeScale of 0 while paused.
	[Fact]
	public void APauseDoesNotStopPopupsFoodIconsQuestRefillsOrTheExpandPulse()
	{
		Player player = Open();
		CafeEvents.ExpansionAllowed = true;
		// Profit and a food-stock effect are queued, and quest 0 is rejected, so a refill timer is
		// running when the game pauses.
		Shop.Profit(100, null, 0);
		CafeEvents.FoodStockEffectToAdd = 5;
		player.Do("click MoreOptionsBtn");
		player.Do("click QuestBtn");
		player.Do("click Cancel0");
		// The first P pauses, so timeScale is 0 during the 0.3 second run; the second P resumes.
		player.Do("key P");
		Host.Run(0.3f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(CafeQuests.QuestList[0].Rejected);
		player.Do("key P");
		Host.Run(3);
		// The queued coin amount, food-stock amount and food icons must all reach zero after the
		// pause instead of stalling.
		Assert.Equal(0, MoneyController.MoneyEarn);
		Assert.Equal(0, CafeEvents.FoodStockEffectToAdd);
		Assert.Equal(0, Count("FoodStockUIEffect(Clone)"));
		// A NaN refill time would fail this range check, just as a NaN colour fails the check on
		// the expand button below.
		Assert.InRange(CafeQuests.QuestList[0].TimeChange, 50f, 59f);
		Assert.False(float.IsNaN(B.Get<Image>("ExpandFoodStockBtn").color.r));
	}

	[Fact]
	public void FinancePagesShowTheRecordedDay()
	{
		Player player = Open();
		// A profit of 300 with a tip of 20 gives the day an income of 320.
		Shop.Profit(300, null, 20);
		player.Do("click EndDayBtn");
		Host.Run(0.2f);
		Assert.True(B.Get("FinancialPages").activeSelf);
		Assert.StartsWith("Today(Day 1): Income = " + 320d.ToString("C"), B.Get<Text>("MainPageInfo").text);
		// With one day recorded, only the first day slot carries a label; the other two show "-".
		Assert.Equal(new[] { "1", "-", "-" }, new[] { "Day1", "Day2", "Day3" }.Select(d => B.Get(d).transform.Find("Text").GetComponent<Text>().text));
		Assert.True(B.Get("Day1").transform.Find("MoneyBar").localScale.y > 0);
		player.Do("hover Day1");
		Assert.StartsWith("Income: " + 320d.ToString("C"), B.Get<Text>("TipText").text);
		Assert.True(B.Get("TipInfo").activeSelf);
		player.Do("click p2");
		Assert.True(B.Get("MoreInfo").activeSelf && !B.Get("MainPage").activeSelf);
		Assert.Contains("Tips: " + 20d.ToString("C"), B.Get<Text>("DayInfo").text);
		player.Do("click p5");
		Assert.StartsWith("Today (Day 1)", B.Get<Text>("CustomerInfo").text);
		Assert.Equal("Day 1", B.Get("CustomerPage").transform.Find("Day1/DayTxt").GetComponent<Text>().text);
		player.Do("hover HappyImage");
		Assert.Equal("Happy Customers.", B.Get<Text>("TipText").text);

		// After a second day, the day list picks yesterday's figures.
		player.Do("click CloseFinance");
		// A second day with a profit of 100 and a tip of 5 makes DayInfo show day 2 by default.
		player.Do("click OpenCafe");
		player.Do("wait 0.2");
		Shop.Profit(100, null, 5);
		player.Do("click EndDayBtn");
		player.Do("wait 0.2");
		player.Do("click p2");
		Assert.StartsWith("Day 2", B.Get<Text>("DayInfo").text);
		Assert.Contains("Tips: " + 5d.ToString("C"), B.Get<Text>("DayInfo").text);
		// Choosing "Yesterday" in the day list switches DayInfo back to day 1's figures and its
		// tip of 20.
		player.Do("type DayList Yesterday");
		Assert.StartsWith("Day 1", B.Get<Text>("DayInfo").text);
		Assert.Contains("Tips: " + 20d.ToString("C"), B.Get<Text>("DayInfo").text);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void HappinessMovesReputationBarStarsAndLosesAtZero()
	{
		Open();
		ReputationController rep = Object.FindObjectOfType<ReputationController>();
		// Reputation 50 and a happiness of 20 give 47; the bar's x scale is reputation divided by
		// 100, which is 0.47.
		ShopStats.OverallInfo.Reputation = 50;
		rep.UpdateReputation(20);
		Host.Frame();
		Assert.Equal(47d, ShopStats.OverallInfo.Reputation, 3);
		Assert.Equal(0.47f, B.Get("Repbar").transform.localScale.x, 3);
		Assert.Equal(0.7f, B.Get<RawImage>("Repbar").color.g);
		// One top happiness adds one toward Famous and spawns stars, and they are gone within six
		// seconds.
		rep.UpdateReputation(100);
		Host.Run(0.5f);
		Assert.Equal(1, CafeEvents.FamousTotal);
		Assert.True(Count("Stars(Clone)") > 0);
		Host.Run(6);
		Assert.Equal(0, Count("Stars(Clone)"));
		// Reputation at zero ends the game within half a second and shows the losing text.
		ShopStats.OverallInfo.Reputation = 0;
		Host.Run(0.5f);
		Assert.True(GameController.end);
		Assert.StartsWith("Game Over! Reputation Is Gone!", B.Get<Text>("WinLoseTxt").text);
	}

	[Fact]
	public void SpeedButtonsSetTimeScaleAndLabel()
	{
		Player player = Open();
		// The speed button cycles: from x1 one click gives x2, and two more clicks bring it back
		// to x1.
		player.Do("click SpeedBtn");
		Assert.Equal((2f, "x2"), (Time.timeScale, B.Get("SpeedBtn").GetComponentInChildren<Text>().text));
		player.Do("click SpeedBtn");
		player.Do("click SpeedBtn");
		Assert.Equal((1f, "x1"), (Time.timeScale, B.Get("SpeedBtn").GetComponentInChildren<Text>().text));
		player.Do("click Speed5");
		Assert.Equal(5f, Time.timeScale);
		player.Do("click Speed1");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void AQuestIsAcceptedProgressesCompletesWithItsRewardAndIsReplaced()
	{
		Player player = Open();
		player.Do("click MoreOptionsBtn");
		player.Do("click QuestBtn");
		player.Do("click Accept0");
		// "PROGESS" is spelled exactly as the game shows it.
		Assert.Equal("IN\nPROGESS", B.Get("Accept0").GetComponentInChildren<Text>().text);
		// Quest 0 is rewritten into two happy customers for a money reward of 1000, so the test
		// controls its goal and reward.
		CafeQuests.QuestList[0].QuestType = CafeQuests.TypeOfQuest.HappyCustomers;
		CafeQuests.QuestList[0].ObjectiveComplete = 2;
		CafeQuests.QuestList[0].RewardType = CafeQuests.TypeOfReward.Money;
		CafeQuests.QuestList[0].RewardAmt = 1000;
		Object.FindObjectOfType<ReputationController>().UpdateReputation(100);
		Host.Frame();
		Assert.StartsWith("Happy Customers: 1/2(50%)", B.Get<Text>("QuestInfoText").text);
		Assert.Equal(0.5f, B.Get("QuestProgress0").transform.Find("QuestInnerBar").localScale.x);
		// The second happy customer completes the quest and pays 1000, taking money from 5000 to
		// 6000.
		Object.FindObjectOfType<ReputationController>().UpdateReputation(100);
		Host.Frame();
		Assert.Equal("Quest Complete!\nHappy Customers: 2/2 (Reward: " + 1000f.ToString("C") + ")", B.Get<Text>("QuestInfo").text);
		Assert.Equal(6000d, ShopStats.OverallInfo.Money);
		Assert.Equal("DONE", B.Get("Accept0").GetComponentInChildren<Text>().text);
		player.Do("click CloseQuestInfo");
		Assert.Equal(0f, B.Get("CompleteQuest").transform.localScale.x);
		// Clicking the finished quest's button turns it in, and the quest that takes its slot is
		// not yet accepted.
		player.Do("click Accept0");
		Assert.False(CafeQuests.QuestList[0].Accepted);
		CafeQuests.WaitForQuest = false;
		player.Do("click Cancel1");
		Host.Frame();
		Assert.False(CafeQuests.QuestList[1].Rejected);
	}

	[Fact]
	public void AnAchievementRanksUpPaysAndShowsItsBadge()
	{
		Open();
		// Earning exactly the goal reaches Bronze, multiplies the objective by 18 and pays half
		// the goal again; for a goal of 1000, money goes from 5000 to 7500.
		float goal = CafeAchievements.AchievementList[1].Objective;
		Shop.Profit(goal, null, 0);
		Host.Frame();
		Assert.Equal(CafeAchievements.Trophy.Bronze, CafeAchievements.AchievementList[1].Award);
		Assert.Equal(goal * 18, CafeAchievements.AchievementList[1].Objective);
		Assert.Equal(5000d + goal + goal * 1.5, ShopStats.OverallInfo.Money, 2);
		Assert.Equal("Bronze", B.Get("MoneyAccumulated").transform.Find("Trophy").GetComponent<Image>().sprite.name);
		Assert.True(CafeAchievements.AchievementBlink);
		Assert.Equal(1, Count("RankUpgradeUI(Clone)"));
		Host.Run(2);
		Assert.Equal(0, Count("RankUpgradeUI(Clone)"));
		Assert.Empty(Host.Exceptions);
	}

	// Issue 11 item 4 rides on this: the Famous icon is already set when Famous starts, so it shows.
	[Fact]
	public void TenHappyCustomersMakeTheCafeFamousFor30Seconds()
	{
		Player player = Open();
		// Quest 0 becomes an accepted special-event quest, so starting Famous counts as one toward
		// its objective.
		CafeQuests.QuestList[0].QuestType = CafeQuests.TypeOfQuest.SpecialEvent;
		CafeQuests.QuestList[0].Accepted = true;
		CafeQuests.QuestList[0].ObjectiveComplete = 5;
		// Ten top-happiness updates, one per frame, start Famous, which halves FamousScale to 0.5.
		for (int i = 0; i < 10; i++) { Object.FindObjectOfType<ReputationController>().UpdateReputation(100); Host.Frame(); }
		Assert.Equal(CafeEvents.Events.Famous, CafeEvents.specialeventnow);
		Assert.Equal(0.5f, CafeEvents.FamousScale);
		Assert.Equal(1f, CafeQuests.QuestList[0].Objective);
		Assert.Equal(1f, CafeAchievements.AchievementList[9].Current);
		Assert.Equal("FamousImg", B.Get<RawImage>("SpecialEventUI").texture.name);
		Assert.True(B.Get("SpecialEventUIEffect").activeSelf);
		// At timeScale 5, the 6.2 second run is 31 seconds of game time, just past Famous's 30.
		Time.timeScale = 5;
		Host.Run(6.2f);
		Assert.Equal((CafeEvents.Events.None, 1f), (CafeEvents.specialeventnow, CafeEvents.FamousScale));
		Assert.False(B.Get("SpecialEventUIEffect").activeSelf);
		// Closing the shop ends a running Famous: customers come at the normal pace again.
		for (int i = 0; i < 10; i++) { Object.FindObjectOfType<ReputationController>().UpdateReputation(100); Host.Frame(); }
		Assert.Equal(0.5f, CafeEvents.FamousScale);
		player.Do("click EndDayBtn");
		Assert.Equal((CafeEvents.Events.None, 1f), (CafeEvents.specialeventnow, CafeEvents.FamousScale));
	}

	[Fact]
	public void CheatKeysWorkOnlyWithCheatsOn()
	{
		Player player = Open();
		// With cheats on, M adds 1000 and N takes 1000 away again.
		player.Do("key M");
		Assert.Equal(6000d, ShopStats.OverallInfo.Money);
		player.Do("key N");
		Assert.Equal(5000d, ShopStats.OverallInfo.Money);
		// Shift held with 8 turns on the reputation cheat; keypad 9 and 8 turn auto-play on and
		// off.
		player.Do("hold LeftShift");
		player.Do("key Alpha8");
		player.Do("release LeftShift");
		Assert.True(ReputationController.cheat);
		player.Do("key Keypad9");
		Assert.True(AutoPlayCheat.m_autoPlayOn);
		player.Do("key Keypad8");
		Assert.False(AutoPlayCheat.m_autoPlayOn);
		Computer com = GameObject.FindGameObjectWithTag("PoorComSet").GetComponent<Computer>();
		// H, then F, brings the computer back to its maximum condition.
		player.Do("key H");
		player.Do("key F");
		Assert.Equal(com.GetMaxCondition(), com.GetCondition());
		GameObject litter = Object.Instantiate((GameObject)Resources.Load("Paper"), GameObject.FindGameObjectWithTag("TrashList").transform);
		player.Do("key U");
		Assert.True(litter.GetComponent<Trash>().IsCleaned());
		// T moves the finance records on by one day.
		int days = FinancialInformation.FinancialInfo.DayCount;
		player.Do("key T");
		Assert.Equal(days + 1, FinancialInformation.FinancialInfo.DayCount);
		// The next day, C sends one customer in from the special creation point, and the game runs on.
		player.Do("wait 1");
		player.Do("click OpenCafe");
		player.Do("key C");
		// Only the special creation point is still enabled, so C must produce exactly one
		// customer, placed at EntrySpecial and not passing by.
		CustomerInformation c = Assert.Single(Object.FindObjectsOfType<CustomerInformation>());
		Assert.True(Vector3.Distance(B.Get("EntrySpecial").transform.position, c.transform.position) < 1 && !c.Info.PassBy);
		Host.Run(2);
		// Two seconds later the customer must still exist and have moved more than two units from
		// the entry.
		Assert.True(c && Vector3.Distance(B.Get("EntrySpecial").transform.position, c.transform.position) > 2);
		Assert.Empty(Host.Exceptions);
		// With cheats off, M must leave the money unchanged.
		Cheats.CheatOn = false;
		double money = ShopStats.OverallInfo.Money;
		player.Do("key M");
		Assert.Equal(money, ShopStats.OverallInfo.Money);
	}
}
