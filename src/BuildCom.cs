/*
 * Places copies of comObj from a grid-snapped preview that follows the mouse on the build camera.
 * The button listener added in Start runs onClickBuildCom, which starts a preview or, when
 * Arrangement has an object picked, sells that object instead. Update moves and rotates the
 * preview. A left click on a free cell buys a copy for costOfCom, places it and starts a new
 * preview, so several can be placed in a row. resetBuilding cancels the preview and clears
 * Arrangement.isBuilding.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class BuildCom : MonoBehaviour {
    public LayerMask comMask;
    public Toggle comToggleBtn;
    public Button comBtn;
    public float costOfCom;
    public Camera BuildCam;
    public GameObject shopStats;
    public GameObject showPosObj;
    public Button addComBtn;
    public GameObject comObjParent;
    public GameObject comObj;

    /// <summary>
    /// The rotation carried from one preview to the next, so a chain of placements keeps the last
    /// chosen facing.
    /// </summary>
    Vector3 currAngle = new Vector3(0,0,0);
    GameObject showNewObj;
    GameObject newObj;

    // Use this for initialization
    void Start () {
        Button btn = comBtn.GetComponent<Button>();
        btn.onClick.AddListener(onClickBuildCom);
    }

    public void onClickBuildCom()
    {
        // Any earlier preview is removed first, so at most one exists at a time.
        resetBuilding();
        if (!Arrangement.selectedObject)
        {
            comToggleBtn.GetComponent<Toggle>().isOn = false;
            // Uses the same 1.5-unit grid as Update; the depth passed to ScreenToWorldPoint is the
            // camera's height, which reaches the ground plane when the camera looks straight down.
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
            // Uses the same refund table as Arrangement: 500, 700 or 1000 for layers 13, 14 and
            // 15.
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
        comToggleBtn.GetComponent<Toggle>().isOn = false;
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
        // Nothing moves or is placed while Arrangement reports the pointer over a UI element.
        if (!Arrangement.isHovering)
        {
            if (showNewObj)
            {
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
                // A right-click turns the preview a quarter.
                if (Input.GetMouseButtonUp(1))
                {
                    showNewObj.transform.localEulerAngles += new Vector3(0, 90f, 0);
                    currAngle = showNewObj.transform.localEulerAngles;
                }
                if (Input.GetMouseButtonDown(0))
                {
                    Ray ray = new Ray(new Vector3(showNewObj.transform.position.x, 10, showNewObj.transform.position.z), new Vector3(0, -12, 0));
                    RaycastHit hit;
                    // A ray cast straight down from height 10 decides the cell: it is free when
                    // the ray meets nothing on comMask; an occupied cell ignores the click and the
                    // preview stays.
                    if (!Physics.Raycast(ray, out hit, Mathf.Infinity, comMask))
                    {
                        // Money may drop to exactly zero: with Money 300 and costOfCom 300 the
                        // purchase goes through.
                        if (ShopStats.OverallInfo.Money - costOfCom>=0)
                        {                            
                            newObj = Instantiate(comObj, new Vector3(showNewObj.transform.position.x, 0, showNewObj.transform.position.z), Quaternion.identity);
                            newObj.transform.localEulerAngles = showNewObj.transform.localEulerAngles;
                            newObj.transform.parent = comObjParent.transform;
                            shopStats.GetComponent<ShopStats>().Expenses(costOfCom, false);
                            newObj = null;
                            Destroy(showNewObj);
                            showNewObj = null;
                            Cursor.visible = true;
                            Arrangement.isBuilding = false;
                            // Starts the next preview at the mouse, using currAngle for its
                            // rotation.
                            onClickBuildCom();
                        }
                        else
                        {
                            // Without enough money the preview is dropped and building ends;
                            // nothing is charged.
                            newObj = null;
                            Destroy(showNewObj);
                            showNewObj = null;
                            Cursor.visible = true;
                            Arrangement.isBuilding = false;
                        }
                    }
                }
            }
        } 
	}
} 
