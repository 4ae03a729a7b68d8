/*
 * Tints the Image on this button gray or white, and can switch the Button off for good.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void HighlightColor()
    {
        // Buttons that are already disabled keep their tint, so only live buttons react.
        if(GetComponent<Button>().interactable)
            GetComponent<Image>().color = Color.gray;
    }

    public void SetBackColor()
    {
        GetComponent<Image>().color = Color.white;
    }

    public void ButtonDisable()
    {
        GetComponent<Button>().interactable = false;
        GetComponent<Image>().color = Color.gray;
    }

}
