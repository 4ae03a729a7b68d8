/*
 * Builds the shop's money, finance, reputation, speed, services, quest, achievement and incident
 * UI, plus the pest and service-NPC prefabs, and wires each button to a handler on a component
 * held by ShopInfo. Components are added to ShopInfo first, only where missing, and every later
 * step reads them back with GetComponent. Fields and methods that the code names only as strings
 * are set or called by reflection through MoneySet and MoneyCall. Hover tips come from the class's
 * Hover helper, which reuses an existing EventTrigger. MoneyHover instead adds a new one.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Money and its pop-ups, the finance pages, reputation, game speed, quests, achievements, cheats,
	/// the incidents with their services menu, food stock and notification bar, and the service NPCs.
	/// </summary>
	static void Level1Money()
	{
		GameObject shop = B.Get("ShopInfo"), canvas = B.Get("Canvas");
		// Each type is added only when ShopInfo has none yet, so a component another builder
		// already attached is kept and not doubled.
		foreach (Type t in new[] { typeof(FinancialInformation), typeof(FinancialInfoPerDay), typeof(CustomerPage), typeof(CafeQuests), typeof(CafeAchievements),
			typeof(Cheats), typeof(CafeEvents), typeof(AutoPlayCheat), typeof(CleanAllTrashCheat), typeof(FixComCheat), typeof(MouseController) })
			if (!shop.GetComponent(t)) shop.AddComponent(t);
		// The litter customers drop goes under TrashList, which CafeEvents hides in build mode.
		if (!B.Get("TrashList")) B.Tag(B.Obj("TrashList"), "TrashList");

		// Money: the balance, the +$/-$ text ShopStats clones into TextSpawnArea, and the coins flying to it.
		GameObject money = B.UI("MoneyUI", canvas);
		MoneyController mc = money.AddComponent<MoneyController>();
		// Reuses a Text already named Money when one exists; otherwise it makes one under MoneyUI.
		mc.MoneyText = B.Get("Money") ? B.Get<Text>("Money") : B.Txt("Money", money);
		mc.Coin = B.Raw("Coin", money);
		mc.MoneyEffectUI = B.Off(B.Raw("MoneyEffectUI", money).gameObject);
		mc.MoneyEffectUI.transform.localPosition = new Vector3(-200, -150, 0);
		// The coin effect is given the Coin image as its target, so the two share MoneyUI as
		// parent.
		mc.MoneyEffectUI.AddComponent<CoinUIEffect>().target = mc.Coin.gameObject;
		B.Off(B.Txt("MoneyTextEffect", B.UI("TextSpawnArea", money)).gameObject).AddComponent<MoneyUIEffect>();

		// Finance pages: p1-p5 switch the five pages; the main page charts the last three days.
		FinancialInformation fi = shop.GetComponent<FinancialInformation>();
		FinancialInfoPerDay tip = shop.GetComponent<FinancialInfoPerDay>();
		CustomerPage cp = shop.GetComponent<CustomerPage>();
		GameObject fp = fi.FinancialPages = B.Img("FinancialPages", canvas).gameObject;
		// The array order fixes the indexes used below: 0 is the main page with the day charts, 1
		// gets FinancialPage, and 4 shows the customer stats.
		GameObject[] pages = new[] { "MainPage", "MoreInfo", "ObjectPage", "EmployeePage", "CustomerPage" }.Select(n => B.Img(n, fp).gameObject).ToArray();
		FinancialPage day = pages[1].AddComponent<FinancialPage>();
		// Each open[i] goes to button p(i+1). For example, p2 runs Page2 and then day.StartPage,
		// and p5 runs Page5 and then refreshes the customer stats.
		UnityAction[] open = { fi.Page1, () => { fi.Page2(); day.StartPage(); }, fi.Page3, fi.Page4, () => { fi.Page5(); cp.ShowCustomerStats(); } };
		for (int i = 0; i < 5; i++) B.Btn("p" + (i + 1), fp, open[i]);
		B.Btn("CloseFinance", fp, fi.HideAllStats);
		fi.MainPageInfo = B.Txt("MainPageInfo", pages[0]);
		fi.MainMaxTxt = B.Txt("MainMaxTxt", pages[0]);
		UnityAction[] days = { tip.First, tip.Second, tip.Third };
		for (int i = 0; i < 3; i++)
		{
			GameObject d = B.UI("Day" + (i + 1), pages[0]);
			foreach (string bar in new[] { "IncomeBar", "ExpensesBar", "MoneyBar" }) B.Img(bar, d);
			B.Txt("Text", d, "-");
			// Stores the row in the FinancialInformation field named Day1, Day2 or Day3. Hover
			// returns the same row, so it also shows that day's tip. The field must be public, or
			// GetField yields null and SetValue throws.
			MoneySet(fi, d.name, Hover(d, days[i]));
		}
		Hover(B.Img("MoneyColor", pages[0]), tip.InfoOnMoneyColorCode);
		Hover(B.Img("IncomeColor", pages[0]), tip.InfoOnIncomeColorCode);
		Hover(B.Img("ExpensesColor", pages[0]), tip.InfoOnExpensesColorCode);
		day.list = B.UI("DayList", pages[1]).AddComponent<Dropdown>();
		day.list.AddOptions(new[] { "Today", "Yesterday", "Two days ago" }.ToList());
		// Any change of selection calls GetInfo. The new index v is not passed on.
		day.list.onValueChanged.AddListener(v => day.GetInfo());
		day.bar = B.UI("DayScroll", pages[1]).AddComponent<Scrollbar>();
		day.info = B.Txt("DayInfo", pages[1]);
		cp.Info = B.Txt("CustomerInfo", pages[4]);
		for (int i = 0; i < 3; i++)
		{
			GameObject row = B.UI("Day" + (i + 1), pages[4]);
			foreach (string c in new[] { "DayTxt", "HappyTxt", "ContentTxt", "UnhappyTxt", "TotalTxt", "HungryTxt", "UrgentTxt", "NoSeatTxt" }) B.Txt(c, row, "-");
			// Fills the CustomerPage fields Day1 to Day3 by name, in the same way as the finance
			// rows.
			MoneySet(cp, row.name, row);
		}
		foreach (string h in new[] { "HappyImage", "ContentImage", "UnhappyImage", "TotalVisit", "HungryImage", "UrgentImage", "NoSeatImage" })
			Hover(B.Img(h, pages[4]), MoneyCall(cp, h));
		tip.TextInfo = B.UI("TipInfo", canvas);
		B.Raw("RawImage", tip.TextInfo);
		tip.area = B.Raw("InfoArea", tip.TextInfo);
		tip.Information = B.Txt("TipText", tip.TextInfo);

		// Reputation: the bar, its star, and the stars that fly to it from happy customers.
		GameObject rep = B.UI("Reputation", canvas);
		ReputationController rc = rep.AddComponent<ReputationController>();
		rc.Repbar = B.Raw("Repbar", rep);
		rc.RepStar = B.Raw("RepStar", rep);
		rc.Star = B.Raw("Star", B.Tag(B.UI("ReputationStarUI", rep), "ReputationStarUI"));
		// Stars start at (100, -100) and step 70 a second on each axis: whole steps to the star at 20 to 100 fps.
		B.Tag(rc.Star.gameObject, "StarUI").transform.localPosition = new Vector3(-110, 5, 0);
		rc.Stars = B.Prefab("Stars", go => { go.AddComponent<RectTransform>(); go.AddComponent<RawImage>(); go.AddComponent<StarsEffect>(); }).GetComponent<RawImage>();

		// Game speed: the cheat's x1-x3 button and the FastForward buttons.
		Cheats cheats = shop.GetComponent<Cheats>();
		cheats.CheatsOn = true;
		Button speed = B.Btn("SpeedBtn", canvas, cheats.IncreaseTime, "x1");
		cheats.SpeedBtnImage = speed.GetComponent<Image>();
		cheats.FastForwardBtnTxt = speed.GetComponentInChildren<Text>();
		// Highlights the button on enter and unhighlights it on exit. This uses a fresh
		// EventTrigger rather than Hover's shared one.
		MoneyHover(speed.gameObject, cheats.HighlightSpeedBtn, cheats.UnhighlightSpeedBtn);
		FastForward ff = B.UI("FastForward", canvas).AddComponent<FastForward>();
		UnityAction[] speeds = { ff.SetDefaultSpeed, ff.SetFastSpeed2x, ff.SetFastSpeed3x, ff.SetFastSpeed4x, ff.SetFastSpeed5x };
		// Buttons Speed1 to Speed5 map in order to default, 2x, 3x, 4x and 5x.
		for (int i = 0; i < 5; i++) B.Btn("Speed" + (i + 1), ff.gameObject, speeds[i]);
		AutoPlayCheat auto = shop.GetComponent<AutoPlayCheat>();
		auto.m_cafe = shop.GetComponent<CloseAndOpenUI>();

		// The services menu: the list button opens OptionsList, whose buttons unfold one panel each.
		GameObject menuBtn = B.Btn("MoreOptionsBtn", canvas).gameObject;
		MoreOptionsController more = menuBtn.AddComponent<MoreOptionsController>();
		menuBtn.GetComponent<Button>().onClick.AddListener(more.ToggleOptions);
		more.OptionsList = B.UI("OptionsList", canvas);
		more.Options = new[] { "ServicesPanel", "ExpandPanel", "QuestsPanel", "AchievementsPanel" }.Select(n => B.Img(n, more.OptionsList).gameObject).ToArray();
		// Opening the services panel also resets the call button's effect.
		B.Btn("CallBtn", more.OptionsList, () => { more.RefreshShowOptions(more.Options[0]); more.ResetCallBtnEffect(); });
		B.Btn("QuestBtn", more.OptionsList, () => more.RefreshShowOptions(more.Options[2]));
		B.Btn("AchievementBtn", more.OptionsList, () => more.RefreshShowOptions(more.Options[3]));

		CafeEvents ev = shop.GetComponent<CafeEvents>();
		GameObject services = more.Options[0];
		ev.CallPoliceBtn = B.Btn("CallPoliceBtn", services, ev.CallPolice).gameObject;
		ev.CallPlumberBtn = B.Btn("CallPlumberBtn", services, ev.CallPlumber).gameObject;
		ev.CallPestControlBtn = B.Btn("CallPestControlBtn", services, ev.CallPestControl).gameObject;
		ev.CallITBtn = B.Btn("CallITBtn", services, ev.CallIT).gameObject;
		ev.OrderFoodStockBtn = B.Btn("OrderFoodStockBtn", services, ev.CallDeliveryMan).gameObject;
		ev.ExpandFoodStockBtn = B.Btn("ExpandFoodStockBtn", services, () => more.RefreshShowOptions(more.Options[1])).gameObject;
		// This order puts DeliveryCalled at index 3 and ITCalled at index 4, the reverse of the
		// buttons above. Any index into CalledFeedbackUI follows this list.
		more.CalledFeedbackUI = new[] { "PoliceCalled", "PlumberCalled", "PestControlCalled", "DeliveryCalled", "ITCalled" }.Select(n => B.Off(B.Img(n, services).gameObject)).ToArray();
		// Four slots are created, all left null here.
		ev.CallImgs = new Sprite[4];
		GameObject expand = more.Options[1];
		more.Price = B.Txt("Price", expand);
		more.CurrSize = B.Txt("CurrSize", expand);
		more.IncSize = B.Txt("IncSize", expand);
		more.ExpandBtn = B.Btn("ExpandBtn", expand, () => more.ExpandFoodStockSize(expand));
		B.Btn("CancelExpandBtn", expand, () => more.CancelFoodStockSize(expand));

		// Quests: five slots, each with its text, accept and close buttons and its progress panel.
		CafeQuests quests = shop.GetComponent<CafeQuests>();
		quests.QuestsTxt = new Text[5]; quests.QuestsAcceptBtns = new GameObject[5]; quests.QuestsCancelBtns = new GameObject[5]; quests.QuestsProgressionInfo = new GameObject[5];
		// The txt local is declared inside the loop, so each Accept and Cancel closure keeps its
		// own slot's text. None of them captures i.
		for (int i = 0; i < 5; i++)
		{
			GameObject slot = B.UI("Quest" + i, more.Options[2]);
			Text txt = quests.QuestsTxt[i] = B.Txt("QuestTxt" + i, slot);
			quests.QuestsAcceptBtns[i] = B.Btn("Accept" + i, slot, () => quests.AcceptQuest(txt.gameObject), "ACCEPT").gameObject;
			quests.QuestsCancelBtns[i] = B.Btn("Cancel" + i, slot, () => quests.CancelQuest(txt.gameObject), "X").gameObject;
			GameObject progress = quests.QuestsProgressionInfo[i] = B.Off(B.UI("QuestProgress" + i, slot));
			foreach (string c in new[] { "QuestInfoText", "QuestRewardInfoText" }) B.Txt(c, progress);
			foreach (string c in new[] { "LoadingBar", "QuestInnerBar" }) B.Img(c, progress);
		}
		quests.ProgressingObj = B.Off(B.Img("ProgressingObj", canvas).gameObject);
		quests.DoneObj = B.Off(B.Img("DoneObj", canvas).gameObject);
		quests.CompleteQuest = B.Img("CompleteQuest", canvas).gameObject;
		quests.QuestInfo = B.Txt("QuestInfo", quests.CompleteQuest);
		B.Btn("CloseQuestInfo", quests.CompleteQuest, quests.CloseNotification);

		// Achievements: a row per type, in the enum's order, and the rank-up badge.
		CafeAchievements ach = shop.GetComponent<CafeAchievements>();
		GameObject list = B.UI("AchievementList", more.Options[3]);
		// One row for each enum value below END, named after that value. HelpHovers later finds
		// each row's Trophy child by name.
		ach.AchievementListUI = Enumerable.Range(0, (int)CafeAchievements.TypeOfAchievement.END).Select(i =>
		{
			GameObject row = B.UI(((CafeAchievements.TypeOfAchievement)i).ToString(), list);
			foreach (string c in new[] { "BarInfoText", "InfoText" }) B.Txt(c, row);
			foreach (string c in new[] { "QuestInnerBar", "Trophy" }) B.Img(c, row);
			return row;
		}).ToArray();
		ach.RankUpgradeUI = B.Off(B.Img("RankUpgradeUI", canvas).gameObject);
		ach.RankUpgradeUI.AddComponent<CafeAchievementEffect>();

		// Incidents: the event icons, the Famous effect, the notification bar and the food stock.
		ev.EventUI = B.Raw("EventUI", canvas).gameObject;
		ev.SpecialEventUI = B.Raw("SpecialEventUI", canvas).gameObject;
		ev.SpecialEventUIEffect = B.Off(B.Img("SpecialEventUIEffect", canvas).gameObject);
		ev.SpecialEventSystem = B.Obj("SpecialEventSystem", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ev.SpecialEventSystem1 = B.Obj("SpecialEventSystem1", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		ev.NPCNotification = B.Img("NPCBG", canvas).gameObject;
		NPCNotificationController note = ev.NPCNotification.AddComponent<NPCNotificationController>();
		note.EventText = B.Txt("EventText", ev.NPCNotification);
		note.NPCText = B.Txt("NPCText", ev.NPCNotification);
		GameObject food = B.Img("FoodStockInfoUI", canvas).gameObject;
		B.Img("FoodStockBar", food).gameObject.AddComponent<FoodStockUpdate>();
		ev.FoodStockUIEffect = B.Off(B.Img("FoodStockUIEffect", food).gameObject);
		ev.FoodStockUIEffect.transform.localPosition = new Vector3(0, -120, 0);
		ev.FoodStockUIEffect.AddComponent<FoodStockEffectUI>().target = B.Img("FoodStockIcon", food).gameObject;

		// The service NPCs NPCFactory sends in, named as its fields, each with its agent, and the pests with their list.
		B.Obj("MyPests");
		// Every object tagged Entry at this moment gets an NPCFactory. This includes the special
		// creation point when the cafe scene was built first.
		foreach (GameObject entry in Host.Objects().Where(g => g.CompareTag("Entry"))) entry.AddComponent<NPCFactory>();
		ev.Pests = B.Prefab("Pests", go => { B.Tag(go, "Pest"); B.Obj("Rodent", go, typeof(PestAI)); });
		// Item1 is the Resources path under NPC/, Item2 is the tag and Item3 is the AI script. For
		// example, PoliceMan is tagged Police and gets PoliceAI.
		foreach (var npc in new[] { ("Thief", "Thief", typeof(ThiefAI)), ("PoliceMan", "Police", typeof(PoliceAI)), ("Plumber", "Plumber", typeof(PlumberAI)),
			("PestControl", "PestControl", typeof(PestControlAI)), ("IT", "IT", typeof(ITAI)), ("DeliveryMan", "DeliveryMan", typeof(DeliveryManAI)) })
			B.Prefab("NPC/" + npc.Item1, go => { B.Tag(go, npc.Item2).AddComponent(npc.Item3); go.AddComponent<NavMeshAgent>(); });
	}

	/// <summary>
	/// Sets a public instance field by name on the object's runtime type. If the name is wrong,
	/// GetField returns null and the call throws.
	/// </summary>
	static void MoneySet(object o, string field, object value) { o.GetType().GetField(field).SetValue(o, value); }
	/// <summary>
	/// Resolves the method only when the action runs. Invoke with null arguments means the method
	/// must take no parameters.
	/// </summary>
	static UnityAction MoneyCall(object o, string method) { return () => o.GetType().GetMethod(method).Invoke(o, null); }
	static void MoneyHover(GameObject go, UnityAction enter, UnityAction exit)
	{
		// Always adds a new EventTrigger, so calling this twice on one object leaves two triggers.
		UnityEngine.EventSystems.EventTrigger trigger = go.AddComponent<UnityEngine.EventSystems.EventTrigger>();
		foreach (var e in new[] { (UnityEngine.EventSystems.EventTriggerType.PointerEnter, enter), (UnityEngine.EventSystems.EventTriggerType.PointerExit, exit) })
		{
			UnityEngine.EventSystems.EventTrigger.Entry entry = new UnityEngine.EventSystems.EventTrigger.Entry { eventID = e.Item1 };
			// The loop tuple e is scoped to each iteration, so the enter and exit entries each
			// call their own handler. The event data d is ignored.
			entry.callback.AddListener(d => e.Item2());
			trigger.triggers.Add(entry);
		}
	}
}
