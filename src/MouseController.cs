/*
 * Swaps the cursor texture: the pressed image while the left button is down, the normal image on
 * release, and Highlight and Normal for hover. The zero hotspot puts the click point at the
 * texture's top-left corner.
 */
using UnityEngine;


public class MouseController : MonoBehaviour {

    public Texture2D MouseImg;
    public Texture2D MouseOverImg;
    public Texture2D MousePressedImg;

    // Use this for initialization
    void Start ()
    {
        Cursor.SetCursor(MouseImg, Vector2.zero, CursorMode.Auto);
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            Cursor.SetCursor(MousePressedImg, Vector2.zero, CursorMode.Auto);

        }
        else if (Input.GetMouseButtonUp(0))
        {
            Cursor.SetCursor(MouseImg, Vector2.zero, CursorMode.Auto);
        }

    }

    public void Highlight()
    {
        Cursor.SetCursor(MouseOverImg, Vector2.zero, CursorMode.Auto);
    }

    public void Normal()
    {
        Cursor.SetCursor(MouseImg, Vector2.zero, CursorMode.Auto);
    }
}
