using UnityEngine;
using UnityEngine.EventSystems;

public static partial class Scenes
{
	/// <summary>"Level1", and "Tutorial" on top of it: the cafe with its shared roots, then each part.</summary>
	static void Level1(bool tutorial)
	{
		B.Obj("ShopInfo");
		B.UI("Canvas", null, typeof(Canvas));
		B.Obj("EventSystem", null, typeof(EventSystem));
		Level1Hud();
		Level1Cafe();
		// After the cafe: its entries get their NPCFactory here.
		Level1Money();
		Level1Staff();
		Level1Building();
		if (tutorial) TutorialParts();
		HelpHovers();
		// References from one part to another.
		B.Get<ShopStats>("ShopInfo").UIBar = B.Get("SideBar");
		B.Get<MaintanceController>("ShopInfo").BuildMode = B.Get<UnityEngine.UI.Button>("EnterBuild");
	}
}
