/*
 * Holds fixed lists of customer thought lines for each need and hands one out by category, either
 * at a given index or at random. Start fills the static arrays, so calls made before any instance
 * has started see null lists. Because the arrays are static, every instance shares them and each
 * Start rebuilds them.
 */
using UnityEngine;

public class AllThoughts : MonoBehaviour {

    public enum ThoughtType
    {
        Game,
        Toilet,
        Hunger,
        Bladder
    }


    private static string[] News;
    private static string[] Gaming;
    private static string[] Toilet;
    private static string[] Hunger;
    private static string[] Bladder;
    
	// Use this for initialization
	void Start () {
        GamingThoughtList();
        ToiletThoughtList();
        HungerThoughtList();
        BladderThoughtList();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Routes the category to its array and returns null only for a value outside the four listed
    /// cases. The index, random, start and end arguments pass through unchanged.
    /// </summary>
    public static string GetAThought(ThoughtType type, int index = 0, bool random = false, int start = 0, int end = 0)
    {
        switch (type)
        {
            case ThoughtType.Game:
                return GetThought(Gaming, index, random, start, end);
            case ThoughtType.Toilet:
                return GetThought(Toilet, index, random, start, end);
            case ThoughtType.Bladder:
                return GetThought(Bladder, index, random, start, end);
            case ThoughtType.Hunger:
                return GetThought(Hunger, index, random, start, end);
        }

        return null;
    }
    /// <summary>
    /// With random false, index must lie inside the list or the lookup throws. With random true,
    /// index is ignored and the int overload of Random.Range picks from start up to end minus one.
    /// For example, Gaming with start 6 and end 9 yields one of its last three lines.
    /// </summary>
    public static string GetThought(string[] list, int index, bool random, int start, int end)
    {
        if (!random)
        {
            return list[index];
        }
        else
        {
            return list[UnityEngine.Random.Range(start,end)];
        }
    }

    private void GamingThoughtList()
    {
        Gaming = new string[9] 
        {
            "Awesome Graphics!!!",
            "I guess the computer is alright...",
            "The computer speed is so slow.",
            "The computer just broke O.O.",
            "Don't you maintain your computer at all?",
            "Such a disappointment, the computer just broke...",
            "I come to play some games!",
            "Time to use the computer.",
            "Time to put my gaming skills to the test."
        };
    }
    private void ToiletThoughtList()
    {
        // Holds a single line, so only index 0, or a random range of 0 to 1, is valid here.
        Toilet = new string[1]
        {
            "It's ok I guess"
        };
    }
    private void HungerThoughtList()
    {
        Hunger = new string[11]
        {
            "I'm hungry.",
            "I am very hungry now.",
            "I need to eat.",
            "Do you have any food? I am hungry right now.",
            "The seat is uncomfortable.",
            "The quality is alright.",
            "Good quality and awesome food!",
            "Fooooooood Please... ...",
            "May I have the best Dessert?",
            "I want something nice please.",
            "Blow my mind with the best dessert."
        };
    }
    private void BladderThoughtList()
    {
        Bladder = new string[8]
        {
            "I need to go to the washroom.",
            "Time to washup.",
            "Got to use the washroom",
            "I can't hold it in much longer.",
            "Where is the washroom?",
            "I need to go. Like Right Now!",
            "Much better.",
            "Finally..."
        };
    }

}
