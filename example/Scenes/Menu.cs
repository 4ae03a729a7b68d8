using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>"Level1Menu": the main menu's panels, the quit prompt and credits, the loading bar and the menu music.</summary>
	static void Level1Menu()
	{
		GameObject canvas = B.UI("Canvas", null, typeof(Canvas), typeof(MainMenu), typeof(Loading), typeof(MainMenuController), typeof(CancelQuit), typeof(AutoPlayCheat));
		B.Obj("EventSystem", null, typeof(EventSystem));
		MainMenu menu = canvas.GetComponent<MainMenu>();
		MainMenuController control = canvas.GetComponent<MainMenuController>();
		// Auto play only waits here to be switched off when a game starts.
		(menu.m_obj = canvas.GetComponent<AutoPlayCheat>()).m_disable = true;

		GameObject start = B.Off(Panel("startPanel", canvas, ("CreateNewSaveFile", menu.CreateNewSaveFile)));
		GameObject name = B.UI("GameName", start, typeof(Image), typeof(InputField));
		name.GetComponent<InputField>().textComponent = B.Txt("myGameName", name);
		Panel("menuPanel", canvas, ("NewGame", () => start.SetActive(true)), ("StartTutorial", menu.StartTutorial), ("loadButton", menu.LoadGame),
			("CreditsToggle", control.CreditsToggle), ("QuitScreen", control.QuitScreen));
		B.Off(Panel("selfBuildPanel", canvas, ("StartNewGame", menu.StartNewGame), ("LoadEmptyScene", menu.LoadEmptyScene)));
		GameObject load = B.Off(Panel("loadPanel", canvas, ("YesLoad", menu.YesLoad), ("NoLoad", menu.NoLoad)));
		B.Off(B.Btn("gameListObject", B.UI("GameList", load), null, "Saved game").gameObject);
		canvas.GetComponent<CancelQuit>().m_quitPanel = menu.quitPanel = B.Off(Panel("QuitMenu", canvas, ("QuitGame", control.QuitGame), ("DonQuitGame", control.DonQuitGame)));
		B.Txt("Credits", B.Off(Panel("CreditsMenu", canvas, ("CloseCredits", control.CreditsToggle))), "Credits");
		LoadingBar(canvas);

		// The menu music: PlayBGM holds off while "mainmenubgm" is loaded, then rotates its list.
		AudioSource bgm = B.Tag(B.Obj("BGM", null, typeof(AudioSource)), "BGM").GetComponent<AudioSource>();
		bgm.clip = B.Art<AudioClip>("mainmenubgm");
		bgm.clip.length = 30f;
		bgm.gameObject.AddComponent<PlayBGM>().m_audio = new List<AudioClip> { bgm.clip };
		// The typist in the menu's background.
		B.Obj("Typist", null, typeof(Animation)).AddComponent<TypingController>().anim = B.Get<Animation>("Typist");
	}
}
