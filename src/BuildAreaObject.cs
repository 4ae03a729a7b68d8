/*
 * Lets the player drag out a rectangle of floor tiles on a 1.5-unit grid, previewing it, checking
 * each cell with downward raycasts, and paying for it when the mouse is released. BuildFloor
 * starts a session by spawning one preview tile and raising the shared EditMode flags. Update then
 * runs two phases keyed on startPointFixed: first the single tile follows the mouse until a left
 * press on a valid cell fixes the start corner, then the rectangle from that corner to the mouse
 * cell is rebuilt whenever the cell changes. allFloors owns every preview tile, and ResetAllPrefab
 * swaps them all to currentPrefabSelect whenever validity flips. Releasing the left button on a
 * valid, affordable rectangle replaces each preview with the placed prefab and charges the cost;
 * releasing on an invalid one, a right-button release or the Delete key cancels through
 * DeleteObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildAreaObject : MonoBehaviour
{
    #region variables
    /// <summary>
    /// Layers whose hit under a cell means the cell is already occupied.
    /// </summary>
    public LayerMask objMasks;
    /// <summary>
    /// Layers that must be hit under a cell for it to count as inside the buildable boundary; a
    /// miss reports "Object is outside boundary."
    /// </summary>
    public LayerMask floorMask;

    public Camera Build2DCam;
    public ToggleGroup toggleToReset;

    public GameObject showDeleteBar;
    public GameObject shopStats;
    public GameObject costBox;

    public GameObject editing;

    /// <summary>
    /// selectObj is the most recently spawned preview tile; its being non-null is what keeps Update
    /// in a building phase. createObj briefly holds each placed instance.
    /// </summary>
    private GameObject selectObj, createObj;
    /// <summary>
    /// unavailable is true while the current preview cannot be placed (outside the boundary,
    /// occupied or unaffordable), and it drives the red cost text and the choice of prefab.
    /// </summary>
    private bool hoveringOverDelete, unavailable;

    /// <summary>
    /// Details of the area passed to BuildFloor, which supplies the three prefabs and the per-tile
    /// cost; it is null outside a session.
    /// </summary>
    private Details info;
    /// <summary>
    /// Preview tiles owned by this component; in the first phase it holds exactly one tile, the
    /// same object as selectObj.
    /// </summary>
    private List<GameObject> allFloors = new List<GameObject>();
    /// <summary>
    /// Prefab used for every new or refreshed preview tile, either info.selectPrefab or
    /// info.notAvailablePrefab.
    /// </summary>
    private GameObject currentPrefabSelect;
    /// <summary>
    /// False while a single tile follows the mouse, true from the left press that fixes the start
    /// corner until placement or cancel.
    /// </summary>
    private bool startPointFixed;
    /// <summary>
    /// floorStartPos is the corner cell of the drag, floorEndPos the cell the rectangle was last
    /// built to, and currentFloorPos this frame's mouse cell.
    /// </summary>
    private Vector3 floorStartPos, currentFloorPos, floorEndPos;

    #endregion


    #region Building
    /// <summary>
    /// Instantiates selected area and follows the mouse to chosen position
    /// - if object is placed on occupied position, it will turn red and disable mouse click
    /// </summary>
    /// <param name="area"></param>
    public void BuildFloor(GameObject area)
    {
        // Any other edit already in progress is handed to EditMode.DeleteExistingObject before
        // this session takes over.
        if (EditMode.inCreation || EditMode.hasObjectSelected || EditMode.hasAreaSelected)
        {
            editing.GetComponent<EditMode>().DeleteExistingObject();
        }

        EditMode.buildingFloor = true;
        EditMode.inCreation = true;
        EditMode.hovering = false;

        toggleToReset.SetAllTogglesOff();

        // The depth passed is the camera's height, so the point lands on the ground plane when the
        // camera looks straight down.
        Vector3 mPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
        Vector3 gridPosition = new Vector3(mPosition.x, 0, mPosition.z);

        // The cast truncates toward zero: x = 4.2 gives 2.8, then 2, then 3.0; x = -2.0 gives
        // -1.33, then -1, then -1.5. Any x between -1.5 and 1.5 maps to 0.
        gridPosition.x = (int)(mPosition.x / 1.5f) * 1.5f;
        gridPosition.z = (int)(mPosition.z / 1.5f) * 1.5f;


        // Each store level is 5 units above the one below it: level 1 is at y = 0 and level 3 at y
        // = 10.
        selectObj = Instantiate(area.GetComponent<Details>().selectPrefab, new Vector3(gridPosition.x, 5 * (StoreExpansion.CurrentLevel - 1), gridPosition.z), Quaternion.identity);
        // The first tile goes into allFloors so that ResetAllPrefab and DeleteObject treat it like
        // any other preview.
        allFloors.Add(selectObj);

        info = area.GetComponent<Details>();
        currentPrefabSelect = info.selectPrefab;

        hoveringOverDelete = false;

        showDeleteBar.SetActive(true);
    }

    /// <summary>
    /// When mouse is hovering over delete button, object will not be placed
    /// </summary>
    public void isHoveredOverDelete()
    {
        // EditMode.hovering is shared with other edit code, while hoveringOverDelete is checked
        // only by this component's placement release.
        EditMode.hovering = true;
        hoveringOverDelete = true;
    }
    /// <summary>
    /// When mouseis not hovering over delete button, you can place objects
    /// </summary>
    public void exitedDelete()
    {
        EditMode.hovering = false;
        hoveringOverDelete = false;
    }

    /// <summary>
    /// Deletes object
    /// </summary>
    public void DeleteObject()
    {
        // The cursor is restored even when there is no session, because Update hides it only while
        // a preview exists.
        Cursor.visible = true;

        if (selectObj != null)
        {
            // Child 1 of costBox holds the error message, and the first Text found under costBox
            // is used as the cost line.
            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
            costBox.transform.GetChild(1).gameObject.SetActive(false);
            costBox.GetComponentInChildren<Text>().color = Color.green;
            costBox.SetActive(false);

            showDeleteBar.SetActive(false);

            info = null;

            // Every preview tile is destroyed, and the list is cleared so that no stale references
            // remain.
            allFloors.ForEach(Destroy);
            allFloors.Clear();

            // Resetting startPointFixed and selectObj together returns Update to idle; if only
            // selectObj were kept, the next session would start straight in the drag phase.
            startPointFixed = false;
            selectObj = null;
            EditMode.buildingFloor = false;
            EditMode.hovering = false;
            EditMode.inCreation = false;
        }
    }
    #endregion

    /// <summary>
    /// Marks the placement as available
    /// </summary>
    private void Start()
    {
        unavailable = false;
    }

    /// <summary>
    /// Resets all prefabs to default
    /// </summary>
    void ResetAllPrefab()
    {
        // Each tile is replaced in place, so the count and cell positions stay the same and only
        // the prefab changes; selectObj ends as the last tile. An empty list leaves selectObj
        // untouched.
        for (int i = 0; i < allFloors.Count; i++)
        {
            // The height is recomputed from the current level instead of copied from the old tile.
            selectObj = Instantiate(currentPrefabSelect, new Vector3(allFloors[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), allFloors[i].transform.position.z), Quaternion.identity);
            Destroy(allFloors[i]);
            allFloors[i] = selectObj;
        }
    }

    /// <summary>
    /// Mouse follow behaviour, checking for allowance and building floor
    /// </summary>
    private void Update()
    {
        // The cursor stays hidden while a preview tile is visible, because the tile stands in for
        // it.
        if (selectObj != null && selectObj.activeSelf)
        {
            Cursor.visible = false;
        }

        // A right-button release or the Delete key cancels the session at any time; with no
        // session it only shows the cursor.
        if (Input.GetMouseButtonUp(1) || Input.GetKeyDown(KeyCode.Delete))
        {
            DeleteObject();
        }

        // First phase: the single preview tile tracks the mouse cell, and the cost box is reset
        // every frame and shows $0 until a start corner is chosen.
        if (selectObj != null && !startPointFixed)
        {
            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
            costBox.transform.GetChild(1).gameObject.SetActive(false);
            costBox.GetComponentInChildren<Text>().color = Color.green;
            costBox.SetActive(true);
            costBox.GetComponentInChildren<Text>().text = "Cost: $0";

            Vector3 mPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 gridPosition = new Vector3(mPosition.x, 0, mPosition.z);

            gridPosition.x = (int)(mPosition.x / 1.5f) * 1.5f;
            gridPosition.z = (int)(mPosition.z / 1.5f) * 1.5f;


            // The cost box is placed in screen pixels, 50 above the cursor, and this is done again
            // in the drag phase.
            costBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50);
            // The ray is built at the cell under the mouse, where the tile moves next, so this
            // frame's check applies to this frame's cell. It starts 1 unit above the current
            // level and points down.
            Ray ray = new Ray(new Vector3(gridPosition.x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), gridPosition.z), new Vector3(0, -2, 0));
            // The tile is moved before any ResetAllPrefab call, because the replacement tile is
            // spawned at allFloors[0]'s position, which is this tile's new cell.
            selectObj.transform.position = new Vector3(gridPosition.x, 5 * (StoreExpansion.CurrentLevel - 1), gridPosition.z);

            RaycastHit rayHit;

            // In this phase the boundary is checked before occupancy. While the cell stays
            // invalid, ResetAllPrefab runs again every frame.
            if (!Physics.Raycast(ray, out rayHit, Mathf.Infinity, floorMask))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                costBox.GetComponentInChildren<Text>().color = Color.red;
                currentPrefabSelect = info.notAvailablePrefab;
                unavailable = true;
                ResetAllPrefab();
            }
            else if (Physics.Raycast(ray, out rayHit, Mathf.Infinity, objMasks))
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                costBox.transform.GetChild(1).gameObject.SetActive(true);
                costBox.GetComponentInChildren<Text>().color = Color.red;
                currentPrefabSelect = info.notAvailablePrefab;
                unavailable = true;
                ResetAllPrefab();
            }
            else
            {
                // The preview is swapped back to the normal prefab only on the frame it becomes
                // valid again, not on every valid frame.
                if (unavailable)
                {
                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                    costBox.transform.GetChild(1).gameObject.SetActive(false);
                    costBox.GetComponentInChildren<Text>().color = Color.green;
                    currentPrefabSelect = info.selectPrefab;
                    unavailable = false;
                    ResetAllPrefab();
                }

                // A left press on a valid cell sets both corners to this tile. A click without
                // moving then places just this tile when the button is released in the drag phase.
                if (Input.GetMouseButtonDown(0) && !EditMode.hovering)
                {
                    floorStartPos = selectObj.transform.position;
                    floorEndPos = selectObj.transform.position;
                    startPointFixed = true;
                }
            }
        }
        else if (selectObj != null)
        {
            // Second phase: the rectangle from floorStartPos to the mouse cell is previewed,
            // checked and priced.
            Vector3 mPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 gridPosition = new Vector3(mPosition.x, 0, mPosition.z);

            gridPosition.x = (int)(mPosition.x / 1.5f) * 1.5f;
            gridPosition.z = (int)(mPosition.z / 1.5f) * 1.5f;
            // y is 0 here, while floorEndPos first takes the tile's height, so on levels above the
            // first the rectangle is rebuilt once even if the mouse has not moved.
            currentFloorPos = new Vector3(gridPosition.x, 0, gridPosition.z);

            costBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50);

            // Tiles and raycasts are rebuilt only when the mouse enters a new cell; otherwise the
            // last result, including unavailable, carries over.
            if (currentFloorPos != floorEndPos)
            {
                allFloors.ForEach(Destroy);
                allFloors.Clear();
                floorEndPos = currentFloorPos;

                
                // Validity is reset before the rescan, so shrinking the rectangle away from a
                // blocked cell makes it placeable again.
                currentPrefabSelect = info.selectPrefab;
                unavailable = false;

                // Each loop runs from the smaller coordinate to the larger one, and equal
                // coordinates fall to the else branch. Example: start x 3.0 and end x 0.0 give x =
                // 0, 1.5, 3.0; with z from 0 to 4.5 that is 3 × 4 = 12 tiles.
                if (floorStartPos.x < floorEndPos.x)
                {
                    // 1.5 is exact in binary floating point and grid values are whole multiples of
                    // it, so x reaches floorEndPos.x exactly and <= includes the last column.
                    for (float x = floorStartPos.x; x <= floorEndPos.x; x += 1.5f)
                    {
                        if (floorStartPos.z < floorEndPos.z)
                        {
                            for (float z = floorStartPos.z; z <= floorEndPos.z; z += 1.5f)
                            {
                                // After the first failing cell, the rest of the rectangle skips
                                // raycasts and is filled with the not-available prefab.
                                if (unavailable == false)
                                {
                                    Ray ray = new Ray(new Vector3(x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), z), new Vector3(0, -2, 0));
                                    RaycastHit rayHit;
                                    // Here occupancy is tested before the boundary, and the red
                                    // text colour for this case is applied later from unavailable.
                                    if (Physics.Raycast(ray, out rayHit, Mathf.Infinity, objMasks))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        // Tiles already laid in this rebuild are re-spawned in
                                        // red; the current cell gets the new prefab when it is
                                        // instantiated just below.
                                        ResetAllPrefab();
                                    }
                                    else if (!Physics.Raycast(ray, out rayHit, Mathf.Infinity, floorMask))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        costBox.GetComponentInChildren<Text>().color = Color.red;
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                                // selectObj follows the latest tile, which keeps it non-null so
                                // Update stays in this phase.
                                selectObj = Instantiate(currentPrefabSelect, new Vector3(x, 5 * (StoreExpansion.CurrentLevel - 1), z), Quaternion.identity);
                                allFloors.Add(selectObj);
                            }
                        }
                        else
                        {
                            // Same cell check as above, walking z downward from the start corner.
                            for (float z = floorEndPos.z; z <= floorStartPos.z; z += 1.5f)
                            {
                                if (unavailable == false)
                                {
                                    Ray ray = new Ray(new Vector3(x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), z), new Vector3(0, -2, 0));
                                    RaycastHit rayHit;
                                    if (Physics.Raycast(ray, out rayHit, Mathf.Infinity, objMasks))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                    else if (!Physics.Raycast(ray, out rayHit, Mathf.Infinity, floorMask))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        costBox.GetComponentInChildren<Text>().color = Color.red;
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                                selectObj = Instantiate(currentPrefabSelect, new Vector3(x, 5 * (StoreExpansion.CurrentLevel - 1), z), Quaternion.identity);
                                allFloors.Add(selectObj);
                            }
                        }
                    }
                }
                else
                {
                    // Mirror of the x loop for an end corner at or left of the start.
                    for (float x = floorEndPos.x; x <= floorStartPos.x; x += 1.5f)
                    {
                        if (floorStartPos.z < floorEndPos.z)
                        {
                            for (float z = floorStartPos.z; z <= floorEndPos.z; z += 1.5f)
                            {
                                if (unavailable == false)
                                {
                                    Ray ray = new Ray(new Vector3(x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), z), new Vector3(0, -2, 0));
                                    RaycastHit rayHit;
                                    if (Physics.Raycast(ray, out rayHit, Mathf.Infinity, objMasks))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                    else if (!Physics.Raycast(ray, out rayHit, Mathf.Infinity, floorMask))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        costBox.GetComponentInChildren<Text>().color = Color.red;
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                                selectObj = Instantiate(currentPrefabSelect, new Vector3(x, 5 * (StoreExpansion.CurrentLevel - 1), z), Quaternion.identity);
                                allFloors.Add(selectObj);
                            }
                        }
                        else
                        {
                            // Both coordinates are at or below the start corner.
                            for (float z = floorEndPos.z; z <= floorStartPos.z; z += 1.5f)
                            {
                                if (unavailable == false)
                                {
                                    Ray ray = new Ray(new Vector3(x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), z), new Vector3(0, -2, 0));
                                    RaycastHit rayHit;
                                    if (Physics.Raycast(ray, out rayHit, Mathf.Infinity, objMasks))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                    else if (!Physics.Raycast(ray, out rayHit, Mathf.Infinity, floorMask))
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);
                                        costBox.GetComponentInChildren<Text>().color = Color.red;
                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                                selectObj = Instantiate(currentPrefabSelect, new Vector3(x, 5 * (StoreExpansion.CurrentLevel - 1), z), Quaternion.identity);
                                allFloors.Add(selectObj);
                            }
                        }
                    }
                }

                // The price is tiles × unit cost: 12 tiles at 20 each show "Cost: $240". It
                // changes only when the rectangle is rebuilt.
                costBox.GetComponentInChildren<Text>().text = "Cost: $" + (info.costOfObj * allFloors.Count);
            }

            // Funds are checked every frame, not just on rebuild: money 200 against a cost of 240
            // gives -40, so the rectangle is marked unavailable.
            if ((ShopStats.OverallInfo.Money - (info.costOfObj * allFloors.Count)) < 0)
            {
                // An error message that is already showing, such as an occupied cell, is kept
                // instead of the funds message.
                if (!costBox.transform.GetChild(1).gameObject.activeSelf)
                {
                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "You do not have enough money.";
                    costBox.transform.GetChild(1).gameObject.SetActive(true);
                }
                currentPrefabSelect = info.notAvailablePrefab;
                unavailable = true;
                ResetAllPrefab();
            }

            // This decides the cost text colour from the combined result of the cell checks and
            // the funds check.
            if (unavailable)
            {
                costBox.GetComponentInChildren<Text>().color = Color.red;
            }
            else
            {
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                costBox.transform.GetChild(1).gameObject.SetActive(false);
                costBox.GetComponentInChildren<Text>().color = Color.green;
            }


            // The button release commits the drag, unless the pointer is over the delete bar or
            // another hover target.
            if (Input.GetMouseButtonUp(0) && !hoveringOverDelete && !EditMode.hovering)
            {
                if (!unavailable)
                {
                    foreach (GameObject floor in allFloors)
                    {
                        // Each placed object takes a preview's x and z at the current level height
                        // and is parented under the object whose Details supplied the prefabs.
                        createObj = Instantiate(info.createPrefab, new Vector3(floor.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), floor.transform.position.z), Quaternion.identity);
                        createObj.transform.SetParent(info.gameObject.transform);
                        Destroy(floor);
                    }

                    EditMode.buildingFloor = false;
                    EditMode.inCreation = false;

                    // The charge uses allFloors.Count, so it must run before the list is cleared
                    // below, and before info is set to null.
                    shopStats.GetComponent<ShopStats>().Expenses(info.costOfObj * allFloors.Count, false);
                    showDeleteBar.SetActive(false);
                    info = null;

                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                    costBox.transform.GetChild(1).gameObject.SetActive(false);
                    costBox.GetComponentInChildren<Text>().color = Color.green;
                    costBox.SetActive(false);

                    // The previews have been destroyed above, so clearing drops the dead
                    // references before the next session.
                    allFloors.Clear();

                    Cursor.visible = true;
                    startPointFixed = false;
                    selectObj = null;
                    createObj = null;
                }
                else
                {
                    // Releasing on an invalid rectangle cancels the whole build instead of keeping
                    // the drag open.
                    DeleteObject();
                }
            }
        }
    }
}
