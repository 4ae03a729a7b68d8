using UnityEngine;

public class CustomerAnimationList : MonoBehaviour {

    /// <summary>
    /// Filled in Awake so it is ready before other scripts run their Start.
    /// </summary>
    public static string[] listofnames;

    void Awake()
    {
        listofnames = new string[]{"WalkingState", "TypingState", "SittingState", "WaitingState", "EatingState"};
    }

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
}
