using UnityEngine;

/// <summary>
/// The scenes the scripts load by name, built as the editor would have saved them: the objects
/// the scripts look up, their components and inspector fields, and the prefabs they instantiate.
/// The tests build them through here too.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		Host.RegisterScene(Player.FirstScene, () => { Intro(); B.Wire(); });
		Host.RegisterScene("Level1Menu", () => { Level1Menu(); B.Wire(); });
		Host.RegisterScene("Level1", () => { Level1(false); B.Wire(); });
		Host.RegisterScene("Tutorial", () => { Level1(true); B.Wire(); });
	}
}
