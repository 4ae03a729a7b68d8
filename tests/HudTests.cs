/*
 * Plays "Level1" through the HUD as a player would, one scenario per test. Level1 deletes the save
 * file when asked, clears the tutorial, auto-play and customer-count statics, loads the scene and
 * waits 0.2 s. OpenCafe hides the entries, sets the length of an hour with Timer.SetRange and
 * clicks OpenCafe. Tests then advance time with "wait" or Host.Frame, write money and reputation
 * into ShopStats directly, and read back texts, active panels, time scale and audio sources.
 * Several tests end by asserting that Host.Exceptions stayed empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The HUD's jobs in "Level1": pause and menus, losing and reviving, sound, help, the day cycle, save and load.</summary>
[Collection("Engine")]
public class HudTests : EngineTest
{
	/// <summary>
	/// Objects on these layers are what Layout gathers. The save test expects a save to hold
	/// exactly as many objects as Layout found.
	/// </summary>
	static readonly int[] SavedLayers = { 11, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23 };

	/// <summary>"Level1" from the menu's New Game, with the statics a previous test may have left reset.</summary>
	static Player Level1(bool newSaveFile = true)
	{
		Debug.Quiet = true;
		// Deleting the file and clearing the in-memory list together keep a save made by an
		// earlier test from being offered or loaded.
		if (newSaveFile) { File.Delete("savedGames.gd"); SaveLoad.savedGames = new List<GameSaved>(); }
		ShopStats.tutorial = SelectGame.tutorial = false;
		AutoPlayCheat.m_autoPlayOn = false;
		CustomerFactory.totalcustomers = 0;
		Player player = new Player(TextWriter.Null);
		Host.LoadScene("Level1");
		// Exceptions raised while the scene loads are dropped, so tests assert only on those
		// thrown afterwards.
		Host.Exceptions.Clear();
		player.Do("wait 0.2");
		return player;
	}

	static GameObject Shop { get { return GameObject.Find("ShopInfo"); } }
	static string ShopTimeNow() { return Text("ShopTime"); }
	static string Text(string name) { return B.Get<Text>(name).text; }
	static GameObject[] Layout() { return Object.FindObjectsOfType<GameObject>().Where(g => SavedLayers.Contains(g.layer)).ToArray(); }

	/// <summary>Opens the cafe from the start UI with short hours, and keeps customers away so closing isn't held up.</summary>
	static void OpenCafe(Player player, float hour = 0.25f)
	{
		// Each Entry object is set inactive so no customer comes in. SetRange then sets how long a
		// game hour lasts, 0.25 s by default, and the 0.1 s wait lets the opening take effect.
		foreach (GameObject entry in GameObject.FindGameObjectsWithTag("Entry")) entry.SetActive(false);
		Shop.GetComponent<Timer>().SetRange(hour);
		player.Do("click OpenCafe");
		player.Do("wait 0.1");
	}

	[Fact]
	public void DayOpensRunsAndClosesWithItsLedger()
	{
		Player player = Level1();
		Assert.False(ShopStats.StatsofGame.IsOpen());
		OpenCafe(player);
		Assert.True(ShopStats.StatsofGame.IsOpen());
		// Opening shrinks the start UI to zero scale, and closing sets it back to one.
		Assert.Equal(Vector3.zero, B.Get("StartUI").transform.localScale);
		Assert.True(Shop.GetComponent<CloseAndOpenUI>().Opening);
		Assert.True(B.Get("EndDayBtn").activeSelf);
		Assert.StartsWith("10 : ", Text("ShopTime"));
		player.Do("wait 0.75");
		// At 0.25 s an hour, a shop that opened at 10 reads 13 after 0.75 s, shown as 01 on a
		// twelve-hour clock. sarrow's angle is brought into the range 0 to 360 by adding 360 and
		// taking the remainder.
		Assert.Equal(13, ShopStats.StatsofGame.GetCurrentHrs());
		Assert.Equal("01 : ", Text("ShopTime").Substring(0, 5));
		Assert.Equal(330f, (B.Get("sarrow").transform.localEulerAngles.z + 360f) % 360f, 1);
		Assert.True(B.Get<RawImage>("Spring").enabled);
		Assert.False(B.Get<RawImage>("Winter").enabled);
		Assert.Equal(ShopStats.StatsofGame.DayType == ShopStats.GameplayTime.TypeOfDays.Rainy || ShopStats.StatsofGame.DayType == ShopStats.GameplayTime.TypeOfDays.Snowing,
			B.Get<ParticleSystem>("WeatherEffect").isPlaying);

		double before = ShopStats.OverallInfo.Money;
		// The opening wait, 0.75 s and 1.5 s add up to 2.35 s. That is past the 2 s the hours from
		// 10 to 18 take at this rate, so the day has closed.
		player.Do("wait 1.5");
		Assert.False(ShopStats.StatsofGame.IsOpen());
		Assert.Equal(1, FinancialInformation.FinancialInfo.DayCount);
		Assert.Equal("Yr 0, Day 1", Text("Date"));
		Assert.True(B.Get("EODUI").activeSelf);
		Assert.Equal(Vector3.one, B.Get("StartUI").transform.localScale);
		double charged = ShopStats.OverallInfo.DailyExpenses;
		Assert.True(charged > 0, "upkeep and salaries charged");
		// The money lost over the day equals the day's expenses, to two decimals.
		Assert.Equal(before - charged, ShopStats.OverallInfo.Money, 2);
		Assert.False(B.Get("EndDayBtn").activeSelf);

		// The next day opens from the start UI again and closes the end-of-day panel.
		player.Do("click OpenCafe");
		player.Do("wait 0.1");
		Assert.False(B.Get("EODUI").activeSelf);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AtTopSpeedTheDayClosesAtSixOnceTheCustomersHaveLeft()
	{
		Player player = Level1();
		// Entries stay active here, unlike in OpenCafe, so customers can come in. The loop runs
		// until the shop reports closed, at most 2000 frames.
		Shop.GetComponent<Timer>().SetRange(3f);
		player.Do("click OpenCafe");
		player.Do("click Speed5");
		for (int i = 0; i < 2000 && ShopStats.StatsofGame.IsOpen(); i++) Host.Frame();
		Assert.True(CustomerFactory.totalcustomers > 0);
		// Closed, the shop stays closed at six until the last customer has left.
		for (int i = 0; i < 4000 && !B.Get("EODUI").activeSelf; i++)
		{
			// Every frame between closing and the end-of-day panel must read hour 18, with no
			// minute shown as 60.
			Host.Frame();
			Assert.Equal(18, ShopStats.StatsofGame.GetCurrentHrs());
			Assert.DoesNotContain(": 60", Text("ShopTime"));
		}
		Assert.True(B.Get("EODUI").activeSelf);
		Assert.True(ShopStats.OverallInfo.DailyExpenses > 0, "upkeep and salaries charged");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void EndDayButtonClosesAtOnceAndThreeBankruptDaysLose()
	{
		Player player = Level1();
		for (int day = 1; day <= 3; day++)
		{
			// At 30 s an hour the day never closes by itself within the test. With money at -100,
			// each close by EndDayBtn counts one more bankrupt day.
			OpenCafe(player, 30f);
			ShopStats.OverallInfo.Money = -100;
			player.Do("click EndDayBtn");
			player.Do("wait 0.1");
			Assert.Equal(day, FinancialInformation.FinancialInfo.DayCount);
			Assert.Equal(day, ShopStats.OverallInfo.BankuptDays);
			// The end-of-day panel shows after days 1 and 2. On day 3 the loss screen takes its
			// place and time stops.
			Assert.Equal(day < 3, B.Get("EODUI").activeSelf);
		}
		player.Do("wait 0.2");
		Assert.True(B.Get("WinLoseScreen").activeSelf);
		Assert.StartsWith("GAME OVER! RETRY?", Text("WinLoseTxt"));
		Assert.Equal(0f, Time.timeScale);

		// Retry after bankruptcy reloads the level with its starting money.
		player.Do("click Retry");
		player.Do("wait 0.5");
		Assert.Equal("Level1", Host.ActiveScene);
		// 5000 is the level's starting money, which the reputation revive test also expects.
		Assert.Equal(5000, ShopStats.OverallInfo.Money);
		Assert.False(B.Get("WinLoseScreen").activeSelf);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void SeasonsAndYearsFollowTheDays()
	{
		// Issue 11.3: the seventh day closed at its hour ends the season, the fourth season the year.
		Player player = Level1();
		void CloseDay(int dayCount)
		{
			// Setting DayCount directly jumps to the day just before a season or year boundary. At
			// 0.04 s an hour, the day then closes within the 40-frame loop.
			FinancialInformation.FinancialInfo.DayCount = dayCount;
			OpenCafe(player, 0.04f);
			for (int frame = 0; frame < 40 && FinancialInformation.FinancialInfo.DayCount == dayCount; frame++)
			{
				// The unlock pop-ups the jump in days brings hold the game (timeScale 0) until closed.
				Time.timeScale = 1;
				Host.Frame();
			}
			player.Do("wait 0.1");
			// The message carries the time scale and the clock, so a day that never closed can be
			// told apart from one that closed twice.
			Assert.True(dayCount + 1 == FinancialInformation.FinancialInfo.DayCount, "day " + dayCount + " closed, timeScale " + Time.timeScale + ", " + ShopTimeNow());
		}
		CloseDay(5);
		Assert.Equal(ShopStats.GameplayTime.Months.Spring, ShopStats.StatsofGame.MonthNow);
		CloseDay(6);
		Assert.Equal(ShopStats.GameplayTime.Months.Summer, ShopStats.StatsofGame.MonthNow);
		Assert.True(B.Get<RawImage>("Summer").enabled);
		Assert.False(B.Get<RawImage>("Spring").enabled);
		CloseDay(9);
		Assert.Equal(ShopStats.GameplayTime.Months.Summer, ShopStats.StatsofGame.MonthNow);
		CloseDay(13);
		CloseDay(20);
		Assert.Equal(ShopStats.GameplayTime.Months.Winter, ShopStats.StatsofGame.MonthNow);
		CloseDay(27);
		Assert.Equal(ShopStats.GameplayTime.Months.Spring, ShopStats.StatsofGame.MonthNow);
		// Closing day 27 makes it day 28: the year turns to 1 and the season returns to Spring.
		// Closing day 28 then shows the date as day 1.
		Assert.Equal(1, ShopStats.StatsofGame.Year);
		Assert.Equal("Yr 1, Day 28", Text("Date"));
		CloseDay(28);
		Assert.Equal("Yr 1, Day 1", Text("Date"));
	}

	[Fact]
	public void PauseMenuStopsTimeAndSoundAndLeadsBackToTheMenu()
	{
		Player player = Level1();
		AudioSource bgm = B.Get<AudioSource>("BGM");
		Assert.True(bgm.isPlaying);
		player.Do("key P");
		Assert.True(GameController.GamePause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(B.Get("PauseMenu").activeSelf);
		Assert.True(bgm.IsPaused);

		// Options: fullscreen shows its state; Escape closes the options, then the pause.
		player.Do("click Options");
		// Fullscreen is set on first, so each click's label can be checked against a known state.
		Screen.fullScreen = true;
		player.Do("click FullscreenBtn");
		Assert.Equal("Fullscreen : OFF", B.Get("FullscreenBtn").transform.Find("Text").GetComponent<Text>().text);
		player.Do("click FullscreenBtn");
		Assert.Equal("Fullscreen : ON", B.Get("FullscreenBtn").transform.Find("Text").GetComponent<Text>().text);
		player.Do("key P");
		Assert.True(GameController.GamePause);
		// The first Escape closes only the options menu. The second leaves the pause, which
		// restores time scale 1 and the music.
		player.Do("key Escape");
		Assert.False(B.Get("OptionsMenu").activeSelf);
		player.Do("key Escape");
		Assert.False(GameController.GamePause);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(bgm.IsPaused);

		// Quit: No goes back to the pause menu, Yes to the main menu.
		player.Do("click Pause");
		player.Do("click MainMenu");
		Assert.True(B.Get("QuitMenu").activeSelf);
		player.Do("click NoQuit");
		Assert.True(B.Get("PauseMenu").activeSelf);
		player.Do("click MainMenu");
		player.Do("click YesQuit");
		player.Do("wait 0.5");
		Assert.Equal("Level1Menu", Host.ActiveScene);
		Assert.False(GameController.GamePause);
	}

	[Fact]
	public void ReputationLossRevivesForFreeThenForARisingPrice()
	{
		Player player = Level1();
		ShopStats.OverallInfo.Reputation = 0;
		player.Do("wait 0.2");
		Assert.True(B.Get("WinLoseScreen").activeSelf);
		Assert.Equal("Game Over! Reputation Is Gone!\n\nRevive for free the first time?", Text("WinLoseTxt"));
		player.Do("click Retry");
		Assert.Equal(100, ShopStats.OverallInfo.Reputation);
		Assert.Equal(5000, ShopStats.OverallInfo.Money);
		Assert.False(B.Get("WinLoseScreen").activeSelf);
		Assert.Equal(1f, Time.timeScale);

		ShopStats.OverallInfo.Reputation = 0;
		player.Do("wait 0.2");
		// The second revive costs 1000, shown in the current culture's currency without decimals.
		// Paying it leaves 4000, and the next price doubles to 2000.
		Assert.EndsWith("Revive by paying " + 1000f.ToString("C0") + "?\n", Text("WinLoseTxt"));
		player.Do("click Retry");
		Assert.Equal(4000, ShopStats.OverallInfo.Money);
		Assert.Equal(2000f, GameController.cost);

		// Short of the price, only a retry of the level is left.
		ShopStats.OverallInfo.Money = 100;
		ShopStats.OverallInfo.Reputation = 0;
		player.Do("wait 0.2");
		Assert.Contains("OH NO! You do not have enough money", Text("WinLoseTxt"));
		player.Do("click Retry");
		player.Do("wait 0.5");
		// The level retry sets the revive price back to 0 and the reputation back to 100.
		Assert.Equal(0f, GameController.cost);
		Assert.Equal(100, ShopStats.OverallInfo.Reputation);
	}

	[Fact]
	public void LossSoundPlaysOnceFromItsStart()
	{
		// Issue 11.10: the loss sound is not restarted on the frames after the loss.
		Player player = Level1();
		ShopStats.OverallInfo.Reputation = 0;
		player.Do("wait 0.5");
		AudioSource sound = Shop.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip == Resources.Load<AudioClip>("Sound/ohnoooo"));
		// Half a second after the loss the clip stands one frame short of 0.5 s. That holds only
		// if it started once and was never restarted.
		Assert.Equal(0.5f - Host.FrameStep, sound.time, 2);
	}

	[Fact]
	public void WarningsFollowBankruptDaysAndReputation()
	{
		// Issue 11.5: "very low" below half the reputation, "low" below two thirds.
		Player player = Level1();
		// Warn sets both values and waits 0.1 s so the warning text is rebuilt before it is read.
		string Warn(int bankrupt, double reputation)
		{
			ShopStats.OverallInfo.BankuptDays = bankrupt;
			ShopStats.OverallInfo.Reputation = reputation;
			player.Do("wait 0.1");
			return Text("Warningtxt");
		}
		// One bankrupt day reads as 2 days left, and reputation 40 is very low, 60 low and 90
		// neither. A second bankrupt day switches the text to an hours countdown. With no warning
		// at all, the text fades to alpha 0.
		Assert.Equal("Warning! Reputation IS VERY LOW.\nDays to bankrupt: 2", Warn(1, 40));
		Assert.Equal("Warning! Reputation is Low.\nDays to bankrupt: 2", Warn(1, 60));
		Assert.Equal("Warning! Days to bankrupt: 2", Warn(1, 90));
		Assert.StartsWith("WARNING!\nHours TO BANKRUPT: ", Warn(2, 90));
		Assert.Equal("Warning! Reputation IS VERY LOW.", Warn(0, 30));
		Warn(0, 80);
		Assert.Equal(0f, B.Get<Text>("Warningtxt").color.a);
	}

	[Fact]
	public void VolumeButtonsSetSourcesAndMusicRotatesItsClips()
	{
		Player player = Level1();
		AudioSource bgm = B.Get<AudioSource>("BGM"), unlock = B.Get<AudioSource>("UnlockSound");
		player.Do("key P");
		player.Do("click Options");
		player.Do("click MusicDown");
		// Volumes move in steps of 0.2 from the 0.6 every source starts at: MusicDown gives 0.4
		// and SoundUp 0.8. The music mute toggles between 0 and the last volume.
		Assert.Equal(0.4f, bgm.volume, 3);
		player.Do("click SoundUp");
		Assert.Equal(0.8f, unlock.volume, 3);
		Assert.Equal(0.4f, bgm.volume, 3);
		player.Do("click MusicMute");
		Assert.Equal(0f, bgm.volume);
		Assert.True(B.Get("MusicMuted").activeSelf);
		player.Do("click MusicMute");
		Assert.Equal(0.4f, bgm.volume, 3);
		Assert.False(B.Get("MusicMuted").activeSelf);
		// Six SoundDown steps from 0.8 would pass zero, yet the volume stops at exactly 0 and the
		// sound-muted mark shows.
		for (int i = 0; i < 6; i++) player.Do("click SoundDown");
		Assert.Equal(0f, unlock.volume);
		Assert.True(B.Get("SoundMuted").activeSelf);

		player.Do("key Escape");
		player.Do("key Escape");
		AudioClip first = bgm.clip;
		float length = first.length;
		// After the first clip's length plus 0.5 s the music has moved on, and the source is
		// playing a clip from m_audio less than 1 s in.
		player.Do("wait " + (length + 0.5f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.True(bgm.isPlaying);
		Assert.True(bgm.time < 1f, "the next clip started");
		Assert.Contains(bgm.clip, B.Get<PlayBGM>("BGM").m_audio);

		// Restarted, the level's sounds keep the volume last chosen (they were all put back to 0.6).
		player.Do("key P");
		player.Do("click Options");
		player.Do("click SoundUp");
		player.Do("key Escape");
		player.Do("click Restart");
		player.Do("click YesRestart");
		player.Do("wait 0.5");
		// Sound was muted at 0, so one SoundUp gives 0.2, and the restarted level keeps that
		// volume.
		Assert.Equal(0.2f, B.Get<AudioSource>("UnlockSound").volume, 3);
	}

	[Fact]
	public void HoverHelpShowsTipsAndHelpPagesFlip()
	{
		Player player = Level1();
		GameObject tip = Shop.GetComponent<FinancialInfoPerDay>().TextInfo;
		player.Do("hover ShopTime");
		Assert.True(tip.activeSelf);
		Assert.Equal("Cafe Closes At 6pm.", Shop.GetComponent<FinancialInfoPerDay>().Information.text);
		player.Do("hover Save");
		Assert.Equal("Save Game.", Shop.GetComponent<FinancialInfoPerDay>().Information.text);
		player.Do("unhover Save");
		Assert.False(tip.activeSelf);
		// The money, reputation, speed, options menu and services, food stock, trophy and customer counts: each shows its own tip and hides it on leaving.
		OpenCafe(player, 10);
		// The day runs at 10 s an hour so it stays open while the panels opened by these clicks
		// are hovered.
		player.Do("click MoreOptionsBtn");
		player.Do("click CallBtn");
		player.Do("click Infobtn");
		string last = "Save Game.";
		foreach (string h in new[] { "Money", "Reputation", "SpeedBtn", "MoreOptionsBtn", "Speed1", "CallBtn", "QuestBtn", "AchievementBtn", "Trophy", "CallPoliceBtn", "CallPlumberBtn", "OrderFoodStockBtn",
			"CallPestControlBtn", "ExpandFoodStockBtn", "CallITBtn", "FoodStockBar", "SpecialEventUI", "WaitingForFoodTxt", "CompSpoilttxt", "CompSpoilingtxt", "ShowStats", "CustomerCount", "Infobtn" })
		{
			player.Do("hover " + h);
			string now = Shop.GetComponent<FinancialInfoPerDay>().Information.text;
			// Each tip must differ from the one before it, so two neighbours that show the same
			// text fail here.
			Assert.True(tip.activeSelf && now != last, h + ": " + now);
			player.Do("unhover " + h);
			Assert.False(tip.activeSelf, h);
			last = now;
		}

		player.Do("click HelpBtn");
		Assert.True(B.Get("HelpPage").activeSelf);
		// The help opens on its first page with no left button. One click and one RightArrow reach
		// Page3, and LeftArrow goes back to Page2. Seven more right clicks reach the last page,
		// where the right button hides.
		Assert.False(B.Get("LBtn").activeSelf);
		player.Do("click RBtn");
		player.Do("key RightArrow");
		Assert.True(B.Get("Page3").activeSelf);
		Assert.True(B.Get("LBtn").activeSelf);
		player.Do("key LeftArrow");
		Assert.False(B.Get("Page3").activeSelf);
		Assert.True(B.Get("Page2").activeSelf);
		for (int i = 0; i < 7; i++) player.Do("click RBtn");
		Assert.False(B.Get("RBtn").activeSelf);
		// While help is open, P does not pause. Escape closes the help, and reopening it starts
		// again from the first page.
		player.Do("key P");
		Assert.False(GameController.GamePause);
		player.Do("key Escape");
		Assert.False(B.Get("HelpPage").activeSelf);
		player.Do("click HelpBtn");
		Assert.False(B.Get("Page2").activeSelf);
	}

	[Fact]
	public void SavedLayoutComesBackAfterOtherObjectsWerePlaced()
	{
		Player player = Level1();
		GameObject[] layout = Layout();
		Assert.NotEmpty(layout);
		player.Do("click Save");
		Assert.True(Serialization.saving);
		// The saving flag stays up while the confirm prompt shows. Confirming writes the file,
		// lowers the flag and stores one game holding as many objects as Layout found.
		player.Do("click YesSave");
		Assert.True(File.Exists("savedGames.gd"));
		Assert.False(Serialization.saving);
		Assert.Equal(layout.Length, Assert.Single(SaveLoad.savedGames).allObjects.Count);

		Transform parent = layout[0].transform.parent;
		// An extra floor is added beside the saved objects and one saved object is destroyed. The
		// 0.1 s wait lets the destroy take effect before loading.
		GameObject extra = (GameObject)Object.Instantiate(Resources.Load("GamingFloor"), new Vector3(3, 0, 3), Quaternion.identity);
		extra.transform.parent = parent;
		Object.Destroy(layout[0]);
		player.Do("wait 0.1");
		player.Do("click Load");
		player.Do("click YesLoad");
		Assert.False(Serialization.saving);
		// Loading removes the extra floor, which then compares false as a destroyed Unity object.
		// It also brings back the same positions and layers, compared as sorted strings.
		Assert.False(extra);
		GameObject[] back = Layout();
		Assert.Equal(layout.Length, back.Length);
		Assert.Equal(layout.Select(g => g.transform.position.ToString() + g.layer).OrderBy(s => s), back.Select(g => g.transform.position.ToString() + g.layer).OrderBy(s => s));
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void LoadWithNoSavedGameKeepsTheLayout()
	{
		// Issue 11.2: no saved game, nothing cleared, nothing thrown, editing not left blocked.
		Player player = Level1();
		int count = Layout().Length;
		player.Do("click Load");
		player.Do("click YesLoad");
		player.Do("wait 0.1");
		Assert.Equal(count, Layout().Length);
		Assert.False(Serialization.saving);
		Assert.Empty(Host.Exceptions);
	}
}
