using System.Collections.Generic;

/// <summary>
/// Extra state of one script on a saved object, named by scriptName (e.g. a Computer's condition
/// in integer[0]).
/// </summary>
[System.Serializable]
public class ToBeSaved
{
    public string scriptName;
    public List<int> integer = new List<int>();
}
