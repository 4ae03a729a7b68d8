using UnityEngine;
using UnityEngine.UI;

// Script is very similar to the 1 space objects script.
public class Build2SpacesObject : MonoBehaviour
{
    /// <summary>
    /// Build2SpacesObject places two-cell items: besides the one-cell checks, each test is repeated
    /// on the second cell chosen from the rotation, walls are tested, and both floor cells must
    /// belong to this item's area.
    /// </summary>
    public LayerMask objMasks; // layermask for the game objects
    public LayerMask floorMasks; // layermask for the floor
    /// <summary>
    /// Only this script tests walls; wallMask selects the colliders counted as walls.
    /// </summary>
    public LayerMask wallMask;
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
    private bool unavailable; // if the mouse is unavailable
    private bool isCollidedWithWall; //whether or not the player is clipped with a wall
    private bool notCollidedWithFloor;

    #region continue unity button
    /// <summary>
    /// These flags are static, so once any instance marks a button as used, every instance hides
    /// that button in Update and it stays hidden for the rest of the run.
    /// </summary>
    private static bool isClickedAvgCom = false;
    private static bool isClickedBestCom = false;
    private static bool isClickedAvgDining = false;
    private static bool isClickedBestDining = false;
    public GameObject buildAvgCom; //avg com button object
    public GameObject buildAvgDining; // avg dining button object
    public GameObject buildBestCom; // best computer button object
    public GameObject buildBestDining; // best dining button object
    #endregion

    /// <summary>
    /// This initializes build mode (and continues build mode when clicking a new one without exiting)
    /// </summary>
    /// <param name="quality"></param>
    /// 
    //activated when clicking once on the 2 space object area or buttons
    public void BuildObject(GameObject quality)
    {
        if (EditMode.inCreation || EditMode.hasObjectSelected || EditMode.hasAreaSelected) // if some area and or object is selected, that gets deleted so no conflict happens
        {
            editing.GetComponent<EditMode>().DeleteExistingObject();
        }
        EditMode.building2Space = true;
        // inCreation is shared with the one-cell builder, so clearing it from either script ends
        // both modes for other scripts.
        EditMode.inCreation = true; // if any build mode is on (regardless of 1 or 2 space object)
        EditMode.hovering = false; // hovering on the delete button is false (so I don't click outside of the delete button)
        toggleToReset.SetAllTogglesOff();

        //gets position of the mouse and creates a "selectObj" object at that position
        Vector3 mousePosNew = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
        Vector3 mousePosition = new Vector3(mousePosNew.x, 0, mousePosNew.z);
        mousePosition.x = (int)(mousePosNew.x / 1.5f) * 1.5f;
        mousePosition.z = (int)(mousePosNew.z / 1.5f) * 1.5f;
        selectObj = Instantiate(quality.GetComponent<Details>().selectPrefab, new Vector3(mousePosition.x, 5f * (StoreExpansion.CurrentLevel - 1), mousePosition.z), Quaternion.identity);
        selectObj.transform.localEulerAngles = currAngle;
        info = quality.GetComponent<Details>(); // initialize our object's details

        // displays the cost and activates the cost box
        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
        costBox.transform.GetChild(1).gameObject.SetActive(false);
        costBox.GetComponentInChildren<Text>().color = Color.green;
        costBox.SetActive(true);
        costBox.GetComponentInChildren<Text>().text = "Cost: $" + info.costOfObj;
        hoveringOverDelete = false;
        showDeleteBar.SetActive(true); // activates the delete bar

        // specific to this script only. Marks the "continue unity" button of this object so it gets hidden
        if (quality.GetComponent<Details>().createPrefab.layer == 14)
        {
            isClickedAvgCom = true;
        }
        if (quality.GetComponent<Details>().createPrefab.layer == 15)
        {
            isClickedBestCom = true;
        }
        if (quality.GetComponent<Details>().createPrefab.layer == 17)
        {
            isClickedAvgDining = true;
        }
        if (quality.GetComponent<Details>().createPrefab.layer == 18)
        {
            isClickedBestDining = true;
        }
    }

    /// <summary>
    /// methods for when mouse is hovering over delete button
    /// </summary>
    public void isHoveredOverDelete()
    {
        EditMode.hovering = true;
        hoveringOverDelete = true;

        if (selectObj)
        {
            selectObj.SetActive(false); // so build mouse object doesn't appear on top of the delete button
        }
    }
    public void exitedDelete()
    {
        EditMode.hovering = false;
        if (selectObj)
        {
            selectObj.SetActive(true);
        }
        hoveringOverDelete = false;
    }
    public void DeleteObject()
    {
        Cursor.visible = true;
        if (selectObj) // used to reset build mode (activated when hitting the delete button)
        {
            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
            costBox.transform.GetChild(1).gameObject.SetActive(false);
            Destroy(selectObj);
            selectObj = null;
            info = null;
            costBox.GetComponentInChildren<Text>().color = Color.green;
            costBox.SetActive(false);
            showDeleteBar.SetActive(false);

            EditMode.building2Space = false;
            EditMode.hovering = false;
            EditMode.inCreation = false;
        }
    }

    private void Start()
    {
        isCollidedWithWall = false;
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
        #region when clicking extra unity, deactivate the button
        // The hiding is repeated every frame, so a button turned back on elsewhere is hidden again
        // at once.
        if (isClickedAvgCom)
        {
            buildAvgCom.SetActive(false);
        }
        if (isClickedBestCom)
        {
            buildBestCom.SetActive(false);
        }
        if (isClickedAvgDining)
        {
            buildAvgDining.SetActive(false);
        }
        if (isClickedBestDining)
        {
            buildBestDining.SetActive(false);
        }
        #endregion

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
            // Unlike the one-cell script, the preview is moved at the level height here, so the
            // rays below start from the right floor.
            selectObj.transform.position = new Vector3(mousePosition.x, 5f * (StoreExpansion.CurrentLevel - 1), mousePosition.z);
            costBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50f);
            #endregion

            #region check for object detection
            // checks around for any objects
            Ray ray_middle = new Ray(new Vector3(selectObj.transform.position.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12, 0));
            RaycastHit hit_middle;

            Vector3 cellOffset = new Vector3(0, 0, 0);
            // for when the selectObj gets rotated, there a group of conditions that determines what direction the second raycast is shooting
            if ((currAngle.y > -45f && currAngle.y < 45f) || currAngle.y > 315f)
            {
                // A 1.5 offset is one grid cell, so this ray tests the centre of the second cell.
                cellOffset = new Vector3(1.5f, 0);
            }
            else if (currAngle.y > 45f && currAngle.y < 135f)
            {
                cellOffset = new Vector3(0, 0, -1.5f);
            }
            else if (currAngle.y > 135f && currAngle.y < 225f)
            {
                cellOffset = new Vector3(-1.5f, 0);
            }
            else
            {
                cellOffset = new Vector3(0, 0, 1.5f);
            }
            Ray ray_rotated = new Ray(new Vector3(selectObj.transform.position.x + cellOffset.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + cellOffset.z), new Vector3(0, -12, 0));

            // The first branch runs only when neither cell is over an object; the three later
            // branches all mark the spot as blocked, whichever cell is hit.
            if (!Physics.Raycast(ray_middle, out hit_middle, Mathf.Infinity, objMasks) && !Physics.Raycast(ray_rotated, out hit_middle, Mathf.Infinity, objMasks))
            {
                // available cost until the cost is higher than current money
                if (isCollidedWithWall || (ShopStats.OverallInfo.Money - info.costOfObj) < 0 || notCollidedWithFloor)
                {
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
            else if (!Physics.Raycast(ray_middle, out hit_middle, Mathf.Infinity, objMasks) && Physics.Raycast(ray_rotated, out hit_middle, Mathf.Infinity, objMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                unavailable = true;
                ChangeSprite(false);
            }
            else if (Physics.Raycast(ray_middle, out hit_middle, Mathf.Infinity, objMasks) && !Physics.Raycast(ray_rotated, out hit_middle, Mathf.Infinity, objMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                unavailable = true;
                ChangeSprite(false);
            }
            else if (Physics.Raycast(ray_middle, out hit_middle, Mathf.Infinity, objMasks) && Physics.Raycast(ray_rotated, out hit_middle, Mathf.Infinity, objMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                unavailable = true;
                ChangeSprite(false);
            }

            // The wall rays have direction length 5, but the distance is infinite, so the
            // direction length does not limit how far they reach.
            Ray wall_middle_ray = new Ray(new Vector3(selectObj.transform.position.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -5f, 0));
            RaycastHit wallHit;
            Vector3 wallOffset = new Vector3(0, 0, 0);
            // for when the selectObj gets rotated, there a group of conditions that determines what direction the second raycast is shooting
            if ((currAngle.y > -45f && currAngle.y < 45f) || currAngle.y > 315f)
            {
                // The wall test uses half a cell, 0.75, so it checks the seam between the two
                // cells, not the far cell.
                wallOffset = new Vector3(0.75f, 0);
            }
            else if (currAngle.y > 45f && currAngle.y < 135f)
            {
                wallOffset = new Vector3(0, 0, -0.75f);
            }
            else if (currAngle.y > 135f && currAngle.y < 225f)
            {
                wallOffset = new Vector3(-0.75f, 0);
            }
            else
            {
                wallOffset = new Vector3(0, 0, 0.75f);
            }
            Ray ray_wall_rotated = new Ray(new Vector3(selectObj.transform.position.x + wallOffset.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + wallOffset.z), new Vector3(0, -5f, 0));
            // A wall under either point blocks the spot; only the first branch clears
            // isCollidedWithWall.
            if (!Physics.Raycast(wall_middle_ray, out wallHit, Mathf.Infinity, wallMask) && !Physics.Raycast(ray_wall_rotated, out wallHit, Mathf.Infinity, wallMask))
            {
                isCollidedWithWall = false;
            }
            else if (!Physics.Raycast(wall_middle_ray, out wallHit, Mathf.Infinity, wallMask) && Physics.Raycast(ray_wall_rotated, out wallHit, Mathf.Infinity, wallMask))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is collided with wall";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                isCollidedWithWall = true;
            }
            else if (Physics.Raycast(wall_middle_ray, out wallHit, Mathf.Infinity, wallMask) && !Physics.Raycast(ray_wall_rotated, out wallHit, Mathf.Infinity, wallMask))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is collided with wall";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                isCollidedWithWall = true;
            }
            else if (Physics.Raycast(wall_middle_ray, out wallHit, Mathf.Infinity, wallMask) && Physics.Raycast(ray_wall_rotated, out wallHit, Mathf.Infinity, wallMask))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is collided with wall";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                isCollidedWithWall = true;
            }

            Ray ray = new Ray(new Vector3(selectObj.transform.position.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -5, 0)); //middle
            RaycastHit hit, hit2;
            Vector3 floorOffset = new Vector3(0, 0, 0);
            // for when the selectObj gets rotated, there a group of conditions that determines what direction the second raycast is shooting
            if ((currAngle.y > -45f && currAngle.y < 45f) || currAngle.y > 315f)
            {
                floorOffset = new Vector3(1.5f, 0);
            }
            else if (currAngle.y > 45f && currAngle.y < 135f)
            {
                floorOffset = new Vector3(0, 0, -1.5f);
            }
            else if (currAngle.y > 135f && currAngle.y < 225f)
            {
                floorOffset = new Vector3(-1.5f, 0);
            }
            else
            {
                floorOffset = new Vector3(0, 0, 1.5f);
            }
            Ray ray2 = new Ray(new Vector3(selectObj.transform.position.x + floorOffset.x, 10f + 5f * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + floorOffset.z), new Vector3(0, -5, 0));
            // hit and hit2 are read only in the third branch, which is reached only after both
            // rays hit, so both are set there.
            if (!Physics.Raycast(ray, out hit, Mathf.Infinity, floorMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is not in correct area";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                notCollidedWithFloor = true;
            }
            else if (!Physics.Raycast(ray2, out hit2, Mathf.Infinity, floorMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is not in correct area";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                notCollidedWithFloor = true;
            }
            else if (hit.transform.gameObject.GetComponentInParent<Details>().area != info.area || hit2.transform.gameObject.GetComponentInParent<Details>().area != info.area)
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
            float scroll = Input.GetAxis("Mouse ScrollWheel");
            selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10 * 90, 0);
            currAngle = selectObj.transform.localEulerAngles; // allows the player to maintain the angle they scrolled to during selection

            // The flags are set again every frame while placing, since the one-cell builder or
            // DeleteObject may have cleared the shared inCreation.
            EditMode.building2Space = true; // for scripts that need to know which build mode is on
            EditMode.inCreation = true;
            #endregion

            // clicking once creates an object at the mouse's current position (and is added to the store)
            // unavailable was judged on the previous frame's wall and floor flags, so this frame's are tested too
            if (Input.GetMouseButtonDown(0) && !EditMode.hovering && !unavailable && !isCollidedWithWall && !notCollidedWithFloor)
            {
                createObj = Instantiate(info.createPrefab, new Vector3(selectObj.transform.position.x, selectObj.transform.position.y, selectObj.transform.position.z), Quaternion.identity);
                createObj.transform.localEulerAngles = selectObj.transform.localEulerAngles;
                createObj.transform.parent = info.gameObject.transform;
                shopStats.GetComponent<ShopStats>().Expenses(info.costOfObj, false);
                Cursor.visible = true;
                createObj = null;
                Destroy(selectObj);
                selectObj = null;
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                costBox.transform.GetChild(1).gameObject.SetActive(false);
                costBox.GetComponentInChildren<Text>().color = Color.green;
                costBox.SetActive(false);
                EditMode.building2Space = false;
                EditMode.inCreation = false;

                // Because isClicked flags were set by the first BuildObject call, this repeat call
                // keeps the button hidden while the player keeps placing.
                BuildObject(info.gameObject); // recreate the same object builder so the player can continually place objects
            }
        }
    }
}
