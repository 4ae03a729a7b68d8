/*
 * Holds one named saved game and its objects; creating one also makes it the current game.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameSaved
{
    public static GameSaved current;
    public string gameName;
    public List<myObj> allObjects = new List<myObj>();

    public GameSaved(string gN)
    {
        current = this;
        gameName = gN;
    }
}
