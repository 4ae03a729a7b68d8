using UnityEngine;
using UnityEngine.UI;

public class Building : MonoBehaviour {

    public Text PopupText;

    /// <summary>
    /// Shows the per-unit price at this object's position; HoverAway leaves the text visible.
    /// </summary>
    public void HoverOver(int cost)
    {
        PopupText.transform.position = this.gameObject.transform.position;
        PopupText.enabled = true;
        PopupText.GetComponent<Text>().text = "$" + cost + " per Unit";
    }

    public void HoverAway()
    {
    }

    // Use this for initialization
    void Start () {
	
	}


    // Update is called once per frame
    void Update () {
	    
	}
}
