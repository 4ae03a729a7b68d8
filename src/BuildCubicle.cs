/*
 * Places copies of cubicleObj from a grid-snapped preview that follows the mouse, the same way
 * BuildCom places its objects. onClickBuildCubicle starts a preview, or sells Arrangement's picked
 * object if there is one. Update drags and rotates the preview and places a copy on each left
 * click over a free cell, then starts a new preview at once. currAngle keeps the preview's
 * rotation across placements. Arrangement.isBuilding is set while a preview exists and cleared by
 * resetBuilding.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class BuildCubicle : MonoBehaviour {

    public LayerMask cubicleMask;
    public Toggle comToggleBtn;
    public float costOfCubicle;
    public Camera BuildCam;
    public GameObject shopStats;
    public GameObject showPosObj;
    public Button addCubicleBtn;
    public GameObject cubicleObjParent;
    public GameObject cubicleObj;

    Vector3 currAngle = new Vector3(0, 0, 0);
    GameObject showNewObj;
    GameObject newObj;

    // Use this for initialization
    void Start () {

    }

    public void onClickBuildCubicle()
    {
        resetBuilding();
        // The toggle is cleared here rather than in resetBuilding, so the Delete-key cancel in
        // Update leaves the toggle unchanged.
        comToggleBtn.GetComponent<Toggle>().isOn = false;
        if (!Arrangement.selectedObject)
        {
            // Snaps toward zero on a 1.5-unit grid: x = 2.9 gives 1.93, cast to 1, so 1.5.
            Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
            Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
            convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
            convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;
            showNewObj = Instantiate(showPosObj, new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z), Quaternion.identity);
            showNewObj.transform.localEulerAngles = currAngle;
            Cursor.visible = false;
            Arrangement.isBuilding = true;
        }
        else
        {
            // Selling refunds 500, 700 or 1000 for layers 13, 14 and 15; objects on any other
            // layer are removed for nothing.
            if (Arrangement.selectedObject.layer == 13)
            {
                shopStats.GetComponent<ShopStats>().Profit(500, null, 0);
            }
            if (Arrangement.selectedObject.layer == 14)
            {
                shopStats.GetComponent<ShopStats>().Profit(700, null, 0);

            }
            if (Arrangement.selectedObject.layer == 15)
            {
                shopStats.GetComponent<ShopStats>().Profit(1000, null, 0);
            }
            Destroy(Arrangement.selectedObject);
            Arrangement.selectedObject = null;
            Cursor.visible = true;
        }
    }

    public void resetBuilding()
    {
        if (showNewObj)
        {
            Destroy(showNewObj);
        }
        showNewObj = null;
        Cursor.visible = true;
        Arrangement.isBuilding = false;
    }

    // Update is called once per frame
    void Update () {
        if (!Arrangement.isHovering)
        {
            if (showNewObj)
            {
                // Delete cancels the preview and returns, so no placement happens in that frame.
                if (Input.GetKeyDown(KeyCode.Delete))
                {
                    resetBuilding();
                    return;
                }
                Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
                Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
                convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
                convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;
                showNewObj.transform.position = new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z);
                if (Input.GetMouseButtonUp(1))
                {
                    // Rotations add up: four right-clicks bring the preview back to its first
                    // facing.
                    showNewObj.transform.localEulerAngles += new Vector3(0, 90f, 0);
                    currAngle = showNewObj.transform.localEulerAngles;
                }
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = new Ray(new Vector3(showNewObj.transform.position.x, 10, showNewObj.transform.position.z), new Vector3(0, -12, 0));
                    RaycastHit hit;
                    // A cell with anything on cubicleMask below it ignores the click, and the
                    // preview stays.
                    if (!Physics.Raycast(ray, out hit, Mathf.Infinity, cubicleMask))
                    {
                        newObj = Instantiate(cubicleObj, new Vector3(showNewObj.transform.position.x, 0, showNewObj.transform.position.z), Quaternion.identity);
                        newObj.transform.localEulerAngles = showNewObj.transform.localEulerAngles;
                        newObj.transform.parent = cubicleObjParent.transform;
                        newObj = null;
                        Destroy(showNewObj);
                        showNewObj = null;
                        // costOfCubicle is charged without first checking
                        // ShopStats.OverallInfo.Money.
                        shopStats.GetComponent<ShopStats>().Expenses(costOfCubicle, false);
                        Cursor.visible = true;
                        Arrangement.isBuilding = false;
                        // Opens the next preview with the same rotation, so placements can go on
                        // one click after another.
                        onClickBuildCubicle();
                    }
                }
            }                      
        }        
	}
}
