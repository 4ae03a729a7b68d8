using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>The first scene: the camera "Fade" with its black screen over the logos, then the loading bar towards "Level1Menu".</summary>
	static void Intro()
	{
		B.Obj("Screen", B.Obj("Fade", null, typeof(Camera), typeof(FadeGameObjects)), typeof(MeshRenderer));
		GameObject canvas = B.UI("Canvas", null, typeof(Canvas), typeof(FadeLogo), typeof(Loading));
		B.Img("DigiLogo", canvas);
		B.Img("GameLogo", canvas).enabled = false;
		LoadingBar(canvas);
	}

	/// <summary>The loading screen Loading finds by name: all there, its graphics off until a load starts.</summary>
	static void LoadingBar(GameObject canvas)
	{
		Image screen = B.Img("LoadingScreen", canvas);
		foreach (Graphic g in new Graphic[] { screen, B.Img("Bar", screen.gameObject), B.Img("BarFull", screen.gameObject), B.Txt("Progress", screen.gameObject) }) g.enabled = false;
	}
}
