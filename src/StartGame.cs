using System.Collections.Generic;

/// <summary>
/// The games the cafe has finished making (ShopStats.UpdateGameCreationTime adds one when its last
/// day is reached), each with its fun, graphics and sound scores (GameProperties.CreateType).
/// </summary>
public static class StartGame
{
    [System.Serializable]
    public class GameInfo
    {
        public string GameName;
        public int Fun, Graphics, Sound;

        public GameInfo(string name, int fun, int graphics, int sound)
        {
            GameName = name;
            Fun = fun;
            Graphics = graphics;
            Sound = sound;
        }
    }

    public static List<GameInfo> gameList = new List<GameInfo>();
}
