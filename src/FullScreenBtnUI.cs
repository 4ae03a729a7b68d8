using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button sprites for full-screen and windowed modes.
/// </summary>
public class FullScreenBtnUI : MonoBehaviour {

    public Sprite Fullscreen;
    public Sprite Windowscreen;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        UpdateHover();
	}

    /// <summary>
    /// Only checks the highlighted sprite and never changes anything.
    /// </summary>
    void UpdateHover()
    {
        if(Screen.fullScreen)
        {
            if(GetComponent<Button>().spriteState.highlightedSprite == Fullscreen)
            {
                return;
            }
        }
    }
}
