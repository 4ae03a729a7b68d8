using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The HUD of "Level1": clock, date and season, the start and end-of-day panels, pause and option
	/// menus, sound, help pages and hover help, save and load, and the Resources floors and wallpaper
	/// the saved layouts name.
	/// </summary>
	static void Level1Hud()
	{
		GameObject shop = B.Get("ShopInfo"), canvas = B.Get("Canvas");
		foreach (string tag in new[] { "Entry", "Trash", "Register", "AvgComSet", "PoorComSet", "BestComSet", "Worker", "Technician", "Cleaner", "Waiter" }) Host.Tags.Add(tag);
		// Timer before ShopStats: ShopStats.Awake sets the timer's range after Timer.Awake has.
		shop.AddComponent<Timer>();
		ShopStats stats = shop.AddComponent<ShopStats>();
		GameController game = shop.AddComponent<GameController>();
		OptionMenuController menu = shop.AddComponent<OptionMenuController>();
		HelpPageController help = shop.AddComponent<HelpPageController>();
		shop.AddComponent<HelpController>();
		UIHelp ui = shop.AddComponent<UIHelp>();
		CloseAndOpenUI banner = shop.AddComponent<CloseAndOpenUI>();
		Serialization save = shop.AddComponent<Serialization>();

		GameObject hud = B.UI("HUD", canvas);
		stats.ShopTime = Hover(B.Txt("ShopTime", hud), ui.TimeInfo);
		foreach (string t in new[] { "Weather", "Unserved", "TempText", "Warningtxt" }) B.Txt(t, hud);
		Hover(B.Txt("TrashTxt", hud), ui.TrashInfo);
		Hover(B.Txt("Date", hud), ui.DateInfo).gameObject.AddComponent<TimelineController>();
		Clock clock = Hover(B.Raw("Clock", hud), ui.TimeInfo).gameObject.AddComponent<Clock>();
		clock.larrow = B.Raw("larrow", clock.gameObject);
		clock.sarrow = B.Raw("sarrow", clock.gameObject);
		GameObject seasons = Hover(B.UI("Season", hud), ui.SeasonInfo);
		seasons.AddComponent<SeasonController>();
		foreach (string s in new[] { "Spring", "Summer", "Autumn", "Winter" }) B.Raw(s, seasons);
		B.Img("TimeToCloseUI", hud);
		Hover(B.Btn("Pause", hud, game.TogglePauseMenu), ui.PauseGameInfo);
		Hover(B.Btn("Save", hud, save.ClickedSaved), ui.SaveOption);
		Hover(B.Btn("Load", hud, save.ClickedLoad), ui.LoadOption);
		B.Btn("HelpBtn", hud, help.OpenHelpPage, "Help");
		banner.EndDayBtn = Hover(B.Btn("EndDayBtn", hud, () => shop.GetComponent<Cheats>().EndCurrentDay(), "End Day"), ui.SkipDay).gameObject;
		banner.Panel = B.Raw("Banner", canvas);
		banner.ClosingPanel = B.Off(Panel("ClosingPanel", canvas));
		B.Txt("ClosingText", banner.ClosingPanel, "Closing soon");

		stats.StartUI = Panel("StartUI", canvas, ("OpenCafe", stats.OpenCafe));
		stats.StartUI.AddComponent<SelectGame>();
		B.Txt("DayOver", B.Off(stats.EODUI = Panel("EODUI", canvas)), "End Of The Day");

		// The pause menu and the panels it opens.
		Panel("PauseMenu", canvas, ("Resume", menu.ResumeGame), ("Options", menu.ToggleOptionsMenu), ("HelpPages", help.OpenHelpPage), ("Credits", menu.ToggleCreditsMenu), ("Restart", menu.ToggleRestartMenu), ("MainMenu", menu.QuitGame));
		Panel("QuitMenu", canvas, ("YesQuit", menu.YQuit), ("NoQuit", menu.NQuit));
		Panel("RestartMenu", canvas, ("YesRestart", menu.RestartGame), ("NoRestart", menu.ToggleRestartMenu));
		Panel("CreditsMenu", canvas, ("CloseCredits", menu.ToggleCreditsMenu));
		GameObject options = Panel("OptionsMenu", canvas, ("FullscreenBtn", menu.ToggleFullScreen), ("CloseOptions", menu.ToggleOptionsMenu));
		foreach (MusicandSoundUI.Control c in new[] { MusicandSoundUI.Control.Music, MusicandSoundUI.Control.Sound })
		{
			GameObject row = B.UI(c.ToString(), options);
			MusicandSoundUI vol = row.AddComponent<MusicandSoundUI>();
			vol.type = c;
			GameObject mute = B.Off(B.Img(c + "Muted", row).gameObject);
			B.Btn(c + "Up", row, () => vol.IncVolume(mute));
			B.Btn(c + "Down", row, () => vol.DecVolume(mute));
			B.Btn(c + "Mute", row, () => vol.SetToggle(mute));
		}
		GameObject end = Panel("WinLoseScreen", canvas);
		game.WinLoseTxt = B.Txt("WinLoseTxt", end);
		Panel("WinLoseCommand", end, ("Retry", menu.RestartGame), ("BackToMenu", menu.ReturnToMainMenu));
		foreach (string p in new[] { "PauseMenu", "QuitMenu", "RestartMenu", "CreditsMenu", "OptionsMenu", "WinLoseCommand" }) B.Off(B.Get(p));

		// Help pages: the first is the base page, the rest are flipped over it.
		GameObject pages = B.Off(Panel("HelpPage", canvas, ("LBtn", help.FlipPageLeft), ("RBtn", help.FlipPageRight), ("CloseHelp", help.CloseHelpPage)));
		for (int i = 1; i <= 9; i++) B.Txt("Help" + i, i == 1 ? Panel("Page1", pages) : B.Off(Panel("Page" + i, pages)), "Help page " + i);

		B.Off(Panel("SavePanel", canvas, ("YesSave", save.YesSave), ("NoSave", save.NoSave)));
		B.Off(Panel("LoadPanel", canvas, ("YesLoad", save.YesLoad), ("NoLoad", save.NoLoad)));

		// The loading screen Loading drives when a menu button loads a scene.
		Image screen = B.Img("LoadingScreen", canvas);
		foreach (Graphic g in new Graphic[] { screen, B.Img("Bar", screen.gameObject), B.Img("BarFull", screen.gameObject), B.Txt("Progress", screen.gameObject) }) g.enabled = false;

		// Sound: the music rotates its clips, PauseAllSound holds every source while paused.
		GameObject bgm = B.Tag(B.Obj("BGM", null, typeof(AudioSource)), "BGM");
		bgm.AddComponent<PlayBGM>().m_audio = new List<AudioClip>(B.Arts<AudioClip>("bgm", 3));
		foreach (AudioClip c in bgm.GetComponent<PlayBGM>().m_audio) c.length = 30f;
		bgm.GetComponent<AudioSource>().clip = bgm.GetComponent<PlayBGM>().m_audio[0];
		B.Obj("SoundManager", null, typeof(PauseAllSound));
		foreach (string clip in new[] { "Sound/ohnoooo", "Sound/MONEY" }) Host.RegisterAsset(clip, B.Art<AudioClip>(clip));
		B.Obj("UnlockSound", null, typeof(PlaySound));
		B.Obj("WeatherEffect", null, typeof(ParticleSystem), typeof(ParticleSystemRenderer), typeof(WeatherEffect));

		// The prefabs Serialization.Deserialize loads by name, on the layers SavingObjects saves them by.
		foreach (KeyValuePair<string, int> f in new Dictionary<string, int> { { "Wallpaper", 11 }, { "WorkersFloor", 20 }, { "GamingFloor", 21 }, { "DiningFloor", 22 }, { "RestroomFloor", 23 } })
			B.Prefab(f.Key, go =>
			{
				B.Layer(go, f.Value, f.Key == "Wallpaper" ? "Wall" : f.Key);
				// A wall piece's body stands on the cell's edge, half a cell behind its pivot, where BuildWallObject looks for it.
				go.AddComponent<BoxCollider>().center = f.Key == "Wallpaper" ? new Vector3(0, 0, -0.75f) : Vector3.zero;
				go.AddComponent<MeshRenderer>();
				go.AddComponent<SavingObjects>();
			});
	}

	/// <summary>UIHelp's other hover help, once every part is built: each tip on what it tells of (the quit tip on the pause menu's button, where the game hides tips while paused); a trophy's by its sprite, shared with CafeAchievements.</summary>
	static void HelpHovers()
	{
		UIHelp ui = B.Get<UIHelp>("ShopInfo");
		foreach (var (name, tip) in new (string, UnityAction)[] { ("MoneyUI", ui.MoneyInfo), ("Reputation", ui.ReputationInformation), ("SpeedBtn", ui.FastForwardInformation), ("FastForward", ui.FastForwardInformation),
			("MoreOptionsBtn", ui.MoreOptionsBtnInfo), ("CallBtn", ui.CallOptionBtnInfo), ("QuestBtn", ui.QuestBtnInfo), ("AchievementBtn", ui.AchievementInfo), ("CallPoliceBtn", ui.CallPoliceManBtnInfo),
			("CallPlumberBtn", ui.CallPlumberBtnInfo), ("CallPestControlBtn", ui.CallPestControlBtnInfo), ("CallITBtn", ui.CallITBtnInfo), ("OrderFoodStockBtn", ui.OrderFoodBtnInfo), ("ExpandFoodStockBtn", ui.UpgradeFoodStorage),
			("FoodStockInfoUI", ui.FoodStockUIInfo), ("EventUI", ui.CurrentEventState), ("SpecialEventUI", ui.CurrentSpecialEventState), ("WaitingForFoodTxt", ui.TotalWaitingCustomer), ("CompSpoilttxt", ui.TotalSpoiltComps),
			("CompSpoilingtxt", ui.TotalSpoilingComps), ("ShowStats", ui.ManagementOption), ("MainMenu", ui.QuitOption), ("YesSave", ui.SaveGameInfo),
			("CustomerCount", ui.CustomerInfo), ("Infobtn", ui.MoreInfo) })
			Hover(B.Get(name), tip);
		CafeAchievements ach = B.Get<CafeAchievements>("ShopInfo");
		foreach (string rank in new[] { "Unranked", "Bronze", "Sliver", "Gold", "Platinum", "Diamond" }) { Sprite art = B.Art<Sprite>(rank); MoneySet(ach, rank, art); MoneySet(ui, rank, art); }
		foreach (GameObject row in ach.AchievementListUI) { GameObject trophy = row.transform.Find("Trophy").gameObject; Hover(trophy, () => ui.AwardInfo(trophy)); }
	}

	/// <summary>A panel with its buttons, each calling its handler.</summary>
	static GameObject Panel(string name, GameObject parent, params (string name, UnityAction click)[] buttons)
	{
		GameObject panel = B.Img(name, parent).gameObject;
		foreach (var b in buttons) B.Btn(b.name, panel, b.click);
		return panel;
	}

	/// <summary>Hover help as the inspector's EventTrigger gives it: the tip on enter, hidden on exit.</summary>
	static T Hover<T>(T ui, UnityAction tip) where T : Component { Hover(ui.gameObject, tip); return ui; }
	static GameObject Hover(GameObject go, UnityAction tip)
	{
		EventTrigger trigger = go.GetComponent<EventTrigger>() ?? go.AddComponent<EventTrigger>();
		foreach (EventTriggerType id in new[] { EventTriggerType.PointerEnter, EventTriggerType.PointerExit })
		{
			EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
			e.callback.AddListener(id == EventTriggerType.PointerEnter ? (UnityAction<BaseEventData>)(d => tip()) : d => B.Get<HelpController>("ShopInfo").HideInfo());
			trigger.triggers.Add(e);
		}
		return go;
	}
}
