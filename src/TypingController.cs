using UnityEngine;

/// <summary>
/// Speeds up the typing clip on the assigned Animation.
/// </summary>
public class TypingController : MonoBehaviour {

	// Animation instance to control the typing animation
	public Animation anim;

	// Use this for initialization
	void Start () 
	{
		// set the animation speed to 2.5
		anim["Take 001"].speed = 2.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
