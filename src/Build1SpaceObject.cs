using UnityEngine;
using UnityEngine.UI;
// Script is very similar to the 2 space objects script, but there are a few unique sections that differs. To avoid confusion, I will make comments 
// where necessary.
public class Build1SpaceObject : MonoBehaviour
{
    /// <summary>
    /// Build1SpaceObject drives placement of one-cell items: it keeps a preview object under the
    /// cursor, tests it each frame against objects, floor and money, and on left click spawns the
    /// real item and restarts placement.
    /// </summary>
    public LayerMask objMasks; // layermask for the game objects
    public LayerMask floorMasks; // layermask for the floor
    public Camera Build2DCam; //camera for the build mode
    public ToggleGroup toggleToReset; // toggle group for the build mode
    public GameObject showDeleteBar; // object that pops up when in build mode to delete

    public GameObject shopStats; // shop stats object
    public GameObject costBox; // cost box object
    public GameObject editing; // editing object

    private Details info; // details script
    private GameObject selectObj; // object of which the mouse is currently on
    private GameObject createObj; // used to instantiate an object once mouse is clicked
    private Vector3 currAngle = new Vector3(0f, 0f, 0f); // current angle of the object
    private bool hoveringOverDelete; // whether or not my mouse is on the delete button
    private bool unavailable; // if the space is occupied
    private bool notCollidedWithFloor; // if the space is not on the floor/wall
                                       /// <summary>
                                       /// This initializes build mode
                                       /// </summary>
                                       /// <param name="quality"></param>
                                       /// 
                                       //activated when clicking on an object/area on the button or the buttons itself
    public void BuildObject(GameObject quality)
    {
        // Any preview or selection left in EditMode is removed first, so only one build or edit
        // session holds the shared EditMode flags at a time.
        if (EditMode.inCreation || EditMode.hasObjectSelected || EditMode.hasAreaSelected) // delete previous object before creating another one
        {
            editing.GetComponent<EditMode>().DeleteExistingObject();
        }
        EditMode.building1Space = true; // sets the edit mode status to true
        EditMode.inCreation = true;
        EditMode.hovering = false;
        toggleToReset.SetAllTogglesOff();

        //gets position of the mouse and creates a "selectObj" object at that position
        Vector3 mousePosNew = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
        Vector3 mousePosition = new Vector3(mousePosNew.x, 0, mousePosNew.z);
        // The cast to int truncates toward zero, so the grid is 1.5 units wide and negative
        // coordinates round up; 3.2 gives 3.0, while -3.2 gives -1.5, not -3.0.
        mousePosition.x = (int)(mousePosNew.x / 1.5f) * 1.5f;
        mousePosition.z = (int)(mousePosNew.z / 1.5f) * 1.5f;
        // The height is 5 units per store level above the first; level 1 gives y 0 and level 3
        // gives y 10.
        selectObj = Instantiate(quality.GetComponent<Details>().selectPrefab, new Vector3(mousePosition.x, 5f * (StoreExpansion.CurrentLevel - 1), mousePosition.z), Quaternion.identity);
        selectObj.transform.localEulerAngles = currAngle;
        // info is set only after Instantiate, so a quality object without a Details component
        // throws before any flag other than the EditMode ones is set.
        info = quality.GetComponent<Details>();

        // displays the cost and activates the cost box
        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
        // Child 1 of the cost box holds the warning line; it is cleared and hidden so a message
        // from an earlier item does not carry over.
        costBox.transform.GetChild(1).gameObject.SetActive(false);
        costBox.GetComponentInChildren<Text>().color = Color.green;
        costBox.SetActive(true);
        costBox.GetComponentInChildren<Text>().text = "Cost: $" + info.costOfObj;
        hoveringOverDelete = false;
        showDeleteBar.SetActive(true); // activates the delete bar
    }

    /// <summary>
    /// methods for when mouse is hovering over delete button
    /// </summary>
    public void isHoveredOverDelete()
    {
        // EditMode.hovering blocks the placement click in Update, so clicking the delete button
        // does not also place an item under it.
        EditMode.hovering = true;
        hoveringOverDelete = true;
        if (selectObj)
        {
            selectObj.SetActive(false); // so build mouse object doesn't appear on top of the delete button
        }
    }
    public void exitedDelete()
    {
        if (selectObj)
        {
            selectObj.SetActive(true);
        }
        EditMode.hovering = false;
        hoveringOverDelete = false;
    }
    public void DeleteObject()
    {
        // The cursor is restored even when no preview exists, so a second delete call is harmless.
        Cursor.visible = true;
        if (selectObj) // used to reset build mode (activated when hitting the delete button)
        {
            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
            costBox.transform.GetChild(1).gameObject.SetActive(false);
            Destroy(selectObj);
            selectObj = null;
            // Clearing info stops Update from moving or testing the preview until BuildObject runs
            // again.
            info = null;
            costBox.GetComponentInChildren<Text>().color = Color.green;
            costBox.SetActive(false);
            showDeleteBar.SetActive(false);

            EditMode.building1Space = false;
            EditMode.hovering = false;
            EditMode.inCreation = false;
        }
    }

    private void Start()
    {
        notCollidedWithFloor = false;
        unavailable = false;
        hoveringOverDelete = false;
    }

    /// <summary>
    /// This switches the mouse build object from red (not available/unavailable) and green (available).
    /// Both red and green prefab objects each have scripts that prohibit affecting existing collision boxes
    /// - neither of those prefabs have colliders
    /// </summary>
    /// <param name="available"></param>
    private void ChangeSprite(bool available)
    {
        // The preview is destroyed and recreated every frame this is called, with the snapped
        // cursor position and the saved angle, so the swap between the two prefabs never shows a
        // jump.
        if (available)
        {
            costBox.GetComponentInChildren<Text>().color = Color.green;
            Destroy(selectObj);
            Vector3 mousePosNew = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 mousePosition = new Vector3(mousePosNew.x, 0, mousePosNew.z);
            mousePosition.x = (int)(mousePosNew.x / 1.5f) * 1.5f;
            mousePosition.z = (int)(mousePosNew.z / 1.5f) * 1.5f;
            selectObj = Instantiate(info.selectPrefab, new Vector3(mousePosition.x, 5f * (StoreExpansion.CurrentLevel - 1), mousePosition.z), Quaternion.identity);
            selectObj.transform.localEulerAngles = currAngle;
        }
        else
        {
            costBox.GetComponentInChildren<Text>().color = Color.red;
            Destroy(selectObj);
            Vector3 mousePosNew = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 mousePosition = new Vector3(mousePosNew.x, 0, mousePosNew.z);
            mousePosition.x = (int)(mousePosNew.x / 1.5f) * 1.5f;
            mousePosition.z = (int)(mousePosNew.z / 1.5f) * 1.5f;
            selectObj = Instantiate(info.notAvailablePrefab, new Vector3(mousePosition.x, 5f * (StoreExpansion.CurrentLevel - 1), mousePosition.z), Quaternion.identity);
            selectObj.transform.localEulerAngles = currAngle;
        }
    }


    private void Update()
    {
        // hides mouse when in build mode
        if (selectObj && selectObj.activeSelf)
        {
            Cursor.visible = false;
        }
        // deletes when pressing delete
        if ((info && Input.GetKeyDown(KeyCode.Delete)) || (info && Input.GetMouseButtonUp(1)))
        {
            DeleteObject();
        }

        // if an object is selected, make selectObj and that object move with the mouse (while avoiding existing objects)
        if (info && !hoveringOverDelete)
        {
            #region mouse movement
            Vector3 mousePosNew = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 mousePosition = new Vector3(mousePosNew.x, 0, mousePosNew.z);
            mousePosition.x = (int)(mousePosNew.x / 1.5f) * 1.5f;
            mousePosition.z = (int)(mousePosNew.z / 1.5f) * 1.5f;
            // This y is 0 on every level, but the height is restored in the same frame when
            // ChangeSprite recreates the preview at the level height.
            selectObj.transform.position = new Vector3(mousePosition.x, 0, mousePosition.z);
            // The cost box follows the cursor in screen pixels, 50 pixels above it.
            costBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50f);
            #endregion

            #region check for object detection
            // checks around for any objects
            Ray ray = new Ray(new Vector3(selectObj.transform.position.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12, 0));
            RaycastHit hit;
            // The object test and money test run before the floor test below, so
            // notCollidedWithFloor used here is the value from the previous frame.
            if (!Physics.Raycast(ray, out hit, Mathf.Infinity, objMasks))
            {
                // available cost until the cost is higher than current money
                if ((ShopStats.OverallInfo.Money - info.costOfObj) < 0 || notCollidedWithFloor)
                {
                    // The money message is shown only when money is short; a floor failure alone
                    // leaves whatever warning text was set earlier.
                    if ((ShopStats.OverallInfo.Money - info.costOfObj) < 0)
                    {
                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "You do not have enough money.";
                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                    }
                    unavailable = true;
                    ChangeSprite(false);
                }
                else
                {
                    //hides the cost box text so I can rewrite the text
                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                    costBox.transform.GetChild(1).gameObject.SetActive(false);
                    unavailable = false;
                    ChangeSprite(true);
                }
            }
            else // if an object was detected, the mouse build object shows the red version of itself
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                unavailable = true;
                ChangeSprite(false);
            }
            Ray floorRay = new Ray(new Vector3(selectObj.transform.position.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12, 0));
            RaycastHit floorHit;
            if (!Physics.Raycast(floorRay, out floorHit, Mathf.Infinity, floorMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is not in correct area";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                notCollidedWithFloor = true;
            }
            else
            {
                notCollidedWithFloor = false;
            }
            #endregion

            #region rotation
            // One scroll notch usually reads 0.1 on this axis, so 0.1 times 10 times 90 turns the
            // preview by 90 degrees per notch.
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10 * 90, 0);
            // The angle is read back after the change, so Unity's wrapping into 0 to 360 is what
            // gets saved and reused by ChangeSprite and the next BuildObject.
            currAngle = selectObj.transform.localEulerAngles; // allows the player to maintain the angle they scrolled to during selection
                                                              #endregion

            // clicking once creates an object at the mouse's current position (and is added to the store)
            if (Input.GetMouseButtonDown(0) && !EditMode.hovering && !unavailable && !notCollidedWithFloor)
            {
                // unavailable comes from this frame's object and money tests and the floor flag
                // from this frame's floor test, so a click is accepted only when the preview has
                // just been judged placeable.
                createObj = Instantiate(info.createPrefab, new Vector3(selectObj.transform.position.x, selectObj.transform.position.y, selectObj.transform.position.z), Quaternion.identity);
                createObj.transform.localEulerAngles = selectObj.transform.localEulerAngles;
                // The new item is parented under the Details object that was chosen, which groups
                // placed items under their build button.
                createObj.transform.parent = info.gameObject.transform;
                // The price is charged only here, after the item exists; the affordability check
                // uses money of zero or more after paying as allowed.
                shopStats.GetComponent<ShopStats>().Expenses(info.costOfObj, false);
                Cursor.visible = true;
                createObj = null;
                Destroy(selectObj);
                selectObj = null;
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                costBox.transform.GetChild(1).gameObject.SetActive(false);
                costBox.GetComponentInChildren<Text>().color = Color.green;
                costBox.SetActive(false);
                EditMode.building1Space = false;
                EditMode.inCreation = false;

                // BuildObject is called again with the same source so the next copy can be placed
                // at once; the flags were cleared just before so that call does not delete
                // anything.
                BuildObject(info.gameObject); // recreate the same object builder so the player can continually place objects after unity purchases
            }
        }
    }
}
