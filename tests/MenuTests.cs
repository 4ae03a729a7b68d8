/*
 * Drives the intro scene and the "Level1Menu" menu through player input. Menu clears recorded
 * exceptions and the quit flag, loads the menu and runs one frame. RunUntil advances up to 200
 * frames until a given scene is active, then asserts that it is. Tests cover the intro's fades,
 * fills and skip, the menu's routes into the tutorial and Level1, the load offer, and the quit and
 * credits panels, including how window focus decides a quit.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Engine")]
public class MenuTests : EngineTest
{
	static Player Menu()
	{
		Host.Exceptions.Clear();
		Host.QuitRequested = false;
		Player player = new Player(TextWriter.Null);
		Host.LoadScene("Level1Menu");
		Host.Frame();
		return player;
	}

	static void RunUntil(string scene)
	{
		for (int i = 0; i < 200 && Host.ActiveScene != scene; i++) Host.Frame();
		Assert.Equal(scene, Host.ActiveScene);
	}

	static Transform PoorComs() { return GameObject.Find("AllObjectImages&Costs1/PoorComs").transform; }

	/// <summary>
	/// activeInHierarchy also takes the parents into account, so a panel under a hidden parent
	/// reads as inactive.
	/// </summary>
	static bool Active(string name) { return B.Get(name).activeInHierarchy; }

	[Fact]
	public void IntroFadesOutAndInThenFillsTheGameLogoAndLoadsTheMenu()
	{
		Host.Exceptions.Clear();
		new Player(TextWriter.Null);
		// Constructing a Player is enough to load Player.FirstScene, where the intro runs.
		Assert.Equal(Player.FirstScene, Host.ActiveScene);
		Material screen = GameObject.Find("Fade/Screen").GetComponent<Renderer>().material;
		Image digi = B.Get<Image>("DigiLogo"), game = B.Get<Image>("GameLogo");
		// The screen's material blends, so its fades show (only its mode was set: it drew opaque).
		Assert.True(screen.renderQueue == 3000 && screen.IsKeywordEnabled("_ALPHABLEND_ON") && screen.GetFloat("_ZWrite") == 0 && screen.GetFloat("_DstBlend") == (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
		// Frame by frame: the black screen fades out over the first logo and back in, 1 s each (and a
		// frame, as the sixtieths summed in floats stop just short).
		Host.Run(1.03f);
		Assert.True(screen.color.a <= 0f);
		Assert.True(digi.enabled);
		Host.Run(1.01f);
		Assert.True(screen.color.a >= 1f);
		Assert.False(digi.enabled);
		Assert.True(game.enabled);
		// Half a second into the game logo it is half filled, and it is full 0.51 s later.
		Assert.Equal(0.5f, game.fillAmount, 3);
		Host.Run(0.51f);
		Assert.Equal(1f, game.fillAmount);
		// The black screen fades out over the game logo and back in while the logo drains, then the menu loads.
		Host.Run(1.43f);
		// By here the logo has drained to 0.05, and the loading bar shows 0.1 s later.
		Assert.Equal(0.05f, game.fillAmount, 3);
		Assert.False(B.Get<Image>("BarFull").enabled);
		Host.Run(0.1f);
		Assert.True(B.Get<Image>("BarFull").enabled);
		RunUntil("Level1Menu");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void AKeyOrClickSkipsTheIntroOnlyAfterTwoSecondsAndTheBarFills()
	{
		Host.Exceptions.Clear();
		Player player = new Player(TextWriter.Null);
		Host.Run(1f);
		player.Do("key Space");
		player.Do("mousedown 0");
		player.Do("mouseup 0");
		// Space and a left click at 1 s do nothing, so the loading bar stays hidden.
		Assert.False(B.Get<Image>("BarFull").enabled);
		Host.Run(1f);
		// At 2 s a right click skips the intro and shows the loading screen, bar and progress.
		// Progress reads 30% at once, and two frames later it reads 90% with the bar at 0.9.
		player.Do("mousedown 1");
		Image bar = B.Get<Image>("BarFull");
		Text progress = B.Get<Text>("Progress");
		Assert.True(bar.enabled && B.Get<Image>("Bar").enabled && B.Get<Image>("LoadingScreen").enabled && progress.enabled);
		player.Do("mouseup 1");
		Assert.Equal("30%", progress.text);
		Host.Frame();
		Host.Frame();
		Assert.Equal(0.9f, bar.fillAmount, 3);
		Assert.Equal("90%", progress.text);
		RunUntil("Level1Menu");
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void MenuStartsTheTutorialANamedNewGameOrTheDefaultCafe()
	{
		Player player = Menu();
		player.Do("click StartTutorial");
		RunUntil("Tutorial");
		Assert.True(ShopStats.tutorial && SelectGame.tutorial);

		player = Menu();
		player.Do("click NewGame");
		// CreateNewSaveFile with no name typed keeps the start panel open. With a name, it becomes
		// the current game's name and the panel closes.
		player.Do("click CreateNewSaveFile");
		Assert.True(Active("startPanel"));
		Assert.False(Active("selfBuildPanel"));
		player.Do("type GameName Cafe");
		player.Do("click CreateNewSaveFile");
		Assert.Equal("Cafe", GameSaved.current.gameName);
		Assert.False(Active("startPanel"));
		// An empty cafe after the tutorial is no tutorial.
		player.Do("click LoadEmptyScene");
		Assert.True(B.Get<Image>("LoadingScreen").enabled);
		Assert.Empty(Host.Exceptions);
		RunUntil("Level1");
		Assert.False(ShopStats.tutorial || SelectGame.tutorial);

		player = Menu();
		// All three flags are set first so StartNewGame can be seen to clear them.
		ShopStats.tutorial = SelectGame.tutorial = AutoPlayCheat.m_autoPlayOn = true;
		B.Get("selfBuildPanel").SetActive(true);
		player.Do("click StartNewGame");
		RunUntil("Level1");
		Assert.False(ShopStats.tutorial || SelectGame.tutorial || AutoPlayCheat.m_autoPlayOn);
	}

	[Fact]
	public void LoadIsOfferedOnlyForSavedGamesAndHandsTheChosenOneToLevel1()
	{
		SaveLoad.savedGames = new List<GameSaved>();
		File.Delete("savedGames.gd");
		Menu();
		// With no save file, the load button is disabled.
		Assert.False(B.Get<Button>("loadButton").interactable);
		// A save file that holds no games offers no load either.
		using (FileStream f = File.Create("savedGames.gd")) new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, SaveLoad.savedGames);
		// The file holds an empty list, and the button still stays disabled.
		Menu();
		Assert.False(B.Get<Button>("loadButton").interactable);

		// Two games are saved, the second with one PoorCom at (1, 0, 2). The game list then holds
		// three children.
		new GameSaved("First");
		SaveLoad.Save();
		new GameSaved("Second").allObjects.Add(new myObj("AllObjectImages&Costs1", "PoorComs", "PoorCom", new Vector3(1, 0, 2), Vector3.zero));
		SaveLoad.Save();
		Player player = Menu();
		Assert.True(B.Get<Button>("loadButton").interactable);
		player.Do("click loadButton");
		Assert.True(Active("loadPanel"));
		Assert.Equal(3, B.Get("GameList").transform.childCount);
		// Declined, a new game starts with the default layout.
		player.Do("click NoLoad");
		Assert.False(Active("loadPanel"));
		B.Get("selfBuildPanel").SetActive(true);
		player.Do("click StartNewGame");
		RunUntil("Level1");
		Host.Frame();
		// A new game started after declining gets the default name MySavedGame and its four
		// PoorComs.
		Assert.Equal("MySavedGame", GameSaved.current.gameName);
		Assert.Equal(4, PoorComs().childCount);

		player = Menu();
		player.Do("click loadButton");
		player.Do("click YesLoad");
		Assert.Empty(Host.Exceptions);
		RunUntil("Level1");
		Host.Frame();
		// YesLoad with no game picked from the list loads "Second", the last one saved, and its
		// single PoorCom sits where it was saved.
		Assert.Equal("Second", GameSaved.current.gameName);
		Assert.Equal(1, PoorComs().childCount);
		Assert.Equal(new Vector3(1, 0, 2), PoorComs().GetChild(0).position);
		// Deleting the file keeps these saves from reaching later tests.
		File.Delete("savedGames.gd");
	}

	[Fact]
	public void EscapeAndTheMenuButtonsToggleQuitAndCreditsAndAConfirmedQuitQuits()
	{
		Player player = Menu();
		player.Do("key Escape");
		Assert.True(Active("QuitMenu"));
		player.Do("key Escape");
		Assert.False(Active("QuitMenu"));
		player.Do("click CreditsToggle");
		Assert.True(Active("CreditsMenu"));
		player.Do("key Escape");
		Assert.False(Active("CreditsMenu"));
		player.Do("click CreditsToggle");
		player.Do("click CloseCredits");
		Assert.False(Active("CreditsMenu"));
		player.Do("click QuitScreen");
		// QuitScreen opens the quit menu and raises m_confirmation. DonQuitGame closes the menu
		// and clears the flag.
		Assert.True(Active("QuitMenu") && MainMenuController.m_confirmation);
		player.Do("click DonQuitGame");
		Assert.False(Active("QuitMenu") || MainMenuController.m_confirmation);
		// Unconfirmed, the quit still goes through while the window has focus.
		player.Do("key Escape");
		// With the focus on, QuitGame requests a quit whether or not QuitScreen was clicked first.
		player.Do("focus on");
		player.Do("click QuitGame");
		Assert.True(Host.QuitRequested);
		Host.QuitRequested = false;
		player.Do("click QuitScreen");
		player.Do("click QuitGame");
		Assert.True(Host.QuitRequested);
		Assert.Empty(Host.Exceptions);
		Host.QuitRequested = false;
	}

	[Fact]
	public void AnUnconfirmedQuitWhileUnfocusedIsCancelledAndAsks()
	{
		Player player = Menu();
		// An unfocused close without confirmation requests no quit and opens the quit menu
		// instead.
		player.Do("focus off");
		player.Do("close");
		Assert.False(Host.QuitRequested);
		Assert.True(Active("QuitMenu"));
		// A click on the window gives it the focus, and QuitGame on the prompt quits.
		player.Do("focus on");
		player.Do("click QuitGame");
		Assert.True(Host.QuitRequested);
		Host.QuitRequested = false;
		// Once confirmed on the prompt, closing quits even unfocused.
		player.Do("click QuitScreen");
		player.Do("focus off");
		player.Do("close");
		Assert.True(Host.QuitRequested);
		Host.QuitRequested = false;
	}
}
