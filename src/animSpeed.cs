using UnityEngine;

public class animSpeed : MonoBehaviour {
    
	// Use this for initialization
    public Animation anim;
	void Start () {
        // Plays the clip named Take 001 at 4.5 times speed; the clip must exist on the assigned
        // Animation.
        anim["Take 001"].speed = 4.5f;        
	
	}
	
}
