/*
 * Lets the player pick up, move, rotate, drop and sell already placed objects while the build
 * camera is on. Each frame, Update either marks the object under the mouse or, once one is picked,
 * snaps it to a 1.5-unit grid under the mouse until a click drops it on a free cell or Delete
 * sells it. The static flags isBuilding, isHovering and selectedObject are shared with the build
 * scripts. Those scripts set isBuilding while a preview exists, which keeps picking off, and they
 * sell selectedObject when a build button is pressed. UI elements call HoverOver and HoverAway,
 * which pause all of Update while the pointer is over them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Arrangement : MonoBehaviour {

    public LayerMask objMask;
    public Camera BuildCam;
    public GameObject PopupText;
    public GameObject shopStats;
    /// <summary>
    /// Set by the build scripts while their preview exists; while it is true, Update does not pick
    /// new objects.
    /// </summary>
    public static bool isBuilding = false;
    /// <summary>
    /// True from HoverOver until HoverAway; while it is set, Update skips picking, moving and the
    /// popup timer, so a click on a UI element does not also act on the scene.
    /// </summary>
    public static bool isHovering = false;
    /// <summary>
    /// The picked object, or null; the Delete key in Update or a build button press in the build
    /// scripts sells and destroys it.
    /// </summary>
    public static GameObject selectedObject = null;
    public GameObject showObject;
    GameObject objHovered;
    List<Color> prevRenderer;
    /// <summary>
    /// The marker from showObject, placed at the hovered object's x and z at ground height; the
    /// previous one is destroyed before a new one is made.
    /// </summary>
    GameObject tempShow;
    float startTime = 0;
    float endTime = 3;


    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (BuildCam.enabled)
        {
            if (!isHovering)
            {
                if (!isBuilding && !selectedObject)
                {
                    Ray ray = BuildCam.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    // Only colliders on objMask layers can be hovered; a miss removes the marker.
                    if (Physics.Raycast(ray, out hit, Mathf.Infinity, objMask))
                    {
                        if (!isHovering)
                        {
                            if (objHovered)
                            {
                                if (tempShow)
                                {
                                    Destroy(tempShow);
                                }
                                tempShow = null;
                            }
                            objHovered = hit.transform.gameObject;
                            // The marker is rebuilt on every frame the ray hits, so it follows the
                            // mouse from object to object.
                            tempShow = Instantiate(showObject, new Vector3(objHovered.transform.position.x, 0, objHovered.transform.position.z), Quaternion.identity);
                            // A left press picks the object; the marker is removed and the cursor
                            // hidden because the object itself now tracks the mouse.
                            if (Input.GetMouseButtonDown(0))
                            {
                                if (tempShow)
                                {
                                    Destroy(tempShow);
                                }
                                tempShow = null;
                                selectedObject = hit.transform.gameObject;
                                Cursor.visible = false;
                            }
                        }
                    }
                    else
                    {
                        if (tempShow)
                        {
                            Destroy(tempShow);
                        }
                        tempShow = null;
                    }
                }
                else if (selectedObject)
                {
                    if (Input.GetKeyDown(KeyCode.Delete))
                    {
                        // Selling refunds by layer: 500 for layer 13, 700 for 14, 1000 for 15; an
                        // object on any other layer is destroyed with no payment.
                        if (selectedObject.layer == 13)
                        {
                            shopStats.GetComponent<ShopStats>().Profit(500, null, 0);
                        }
                        if (selectedObject.layer == 14)
                        {
                            shopStats.GetComponent<ShopStats>().Profit(700, null, 0);
                        }
                        if (selectedObject.layer == 15)
                        {
                            shopStats.GetComponent<ShopStats>().Profit(1000, null, 0);
                        }
                        Destroy(selectedObject);
                        selectedObject = null;
                        Cursor.visible = true;
                    }
                    else
                    {
                        Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
                        Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
                        // The snap truncates toward zero rather than flooring: x = 4.0 gives 2.67,
                        // cast to 2, so 3.0; x = -4.0 gives -2.67, cast to -2, so -3.0.
                        convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
                        convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;
                        selectedObject.transform.position = new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z);
                        if (Input.GetMouseButtonUp(1))
                        {
                            selectedObject.transform.localEulerAngles += new Vector3(0, 90f, 0);
                        }
                        if (Input.GetMouseButtonDown(0))
                        {
                            int prevLayer = selectedObject.layer;
                            // Moving the object to layer 0 means the downward ray sees only other
                            // objects on the cell unless objMask includes layer 0; the old layer
                            // is restored on both paths.
                            selectedObject.layer = 0;
                            Ray ray = new Ray(new Vector3(selectedObject.transform.position.x, 10, selectedObject.transform.position.z), new Vector3(0, -12, 0));
                            RaycastHit hit;
                            // If nothing on objMask lies below, the cell is free and the object is
                            // dropped and deselected; otherwise it stays picked and keeps
                            // following the mouse.
                            if (!Physics.Raycast(ray, out hit, Mathf.Infinity, objMask))
                            {
                                selectedObject.layer = prevLayer;
                                selectedObject = null;
                                Cursor.visible = true;
                            }
                            else
                            {
                                selectedObject.layer = prevLayer;
                            }
                        }
                    }
                }
                // Counts Update frames, not seconds: after HoverOver zeroes it, the popup hides on
                // the fourth non-hovering frame (0 to 1, 2, 3, then the else branch).
                if (startTime < endTime)
                {
                    startTime++;
                }
                else
                {
                    PopupText.SetActive(false);
                }
            }
        }
	}

    /// <summary>
    /// Shows the price popup 20 pixels above the pointer, so a cost of 500 reads "$500 per Unit",
    /// and restarts the frame count that later hides it.
    /// </summary>
    public void HoverOver(int cost)
    {
        Cursor.visible = true;
        isHovering = true;
        PopupText.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 20);
        PopupText.SetActive(true);
        PopupText.GetComponentInChildren<Text>().text = "$" + cost + " per Unit";
        startTime = 0;
    }


    public void HoverOver()
    {
        Cursor.visible = true;
        isHovering = true;
    }

    /// <summary>
    /// Leaving UI hides the cursor only while a build preview is active, because the preview marks
    /// the mouse position then.
    /// </summary>
    public void HoverAway()
    {
        if (isBuilding)
        {
            Cursor.visible = false;
        }
        isHovering = false;
    }

}
