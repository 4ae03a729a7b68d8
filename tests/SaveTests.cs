using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SaveTests : EngineTest
{
	[Fact]
	public void SaveWrittenBySaveLoadIsReadBackThroughTheBinder()
	{
		File.Delete("savedGames.gd");
		SaveLoad.savedGames = new List<GameSaved>();
		GameSaved game = new GameSaved("Cafe");
		myObj com = new myObj("Level1", "Storey1", "PoorCom", new Vector3(1, 0, 2), new Vector3(0, 90, 0));
		com.tbSaved.Add(new ToBeSaved { scriptName = "Computer", integer = { 3 } });
		game.allObjects.Add(com);
		SaveLoad.Save();

		SaveLoad.savedGames = new List<GameSaved>();
		Assert.True(SaveLoad.Load());
		myObj back = Assert.Single(Assert.Single(SaveLoad.savedGames).allObjects);
		Assert.Equal("PoorCom", back.prefabName);
		Assert.Equal(90, back.rotY);
		Assert.Equal(3, back.tbSaved[0].integer[0]);
	}
}
