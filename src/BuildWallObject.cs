/*
 * Lets the player lay a straight wall in two steps. BuildWall spawns a start marker that Update
 * keeps snapping to a 1.5-unit grid under the cursor. A left click fixes the start point. After
 * that, each cell change rebuilds a row of preview segments from the start toward the cursor,
 * ray-tests each cell and updates the cost box. Releasing the left button then swaps the previews
 * for real walls and charges the cost, while a right-click, the Delete key or DeleteObject
 * cancels. The EditMode static flags are shared with other editing code and are set on entry and
 * cleared on both exits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildWallObject : MonoBehaviour
{

    /// <summary>
    /// Layers whose hits under a cell mark it as blocked by another object; tested before wallMask.
    /// </summary>
    public LayerMask objMasks;
    /// <summary>
    /// Layers holding existing walls; a hit is only blocked when that wall's rotation matches the
    /// new segment's.
    /// </summary>
    public LayerMask wallMask;
    /// <summary>
    /// Mouse positions go through this camera, with the camera's own y as the screen-to-world
    /// depth.
    /// </summary>
    public Camera Build2DCam;
    public ToggleGroup toggleToReset;
    public GameObject showDeleteBar;
    public GameObject shopStats;
    public GameObject wallStarter;
    /// <summary>
    /// The first Text found under costBox shows the cost and takes the red or green color, while
    /// child 1 holds the warning message.
    /// </summary>
    public GameObject costBox;
    /// <summary>
    /// Object carrying the EditMode component, used to drop any other pending edit before a wall
    /// build starts.
    /// </summary>
    public GameObject editing;

    /// <summary>
    /// Details of the wall being built, supplying its preview prefabs, final prefab, per-segment
    /// cost and parent; null outside a build.
    /// </summary>
    private Details info;
    /// <summary>
    /// Marker at the wall's start cell; a non-null value means a build is in progress.
    /// </summary>
    private GameObject startObj;
    /// <summary>
    /// Last preview segment instantiated, by the rebuild loop or by ResetAllPrefab.
    /// </summary>
    private GameObject selectObj;
    private GameObject createObj;
    private bool hoveringOverDelete;
    /// <summary>
    /// Set by the first failed check or by lack of money, and blocks the commit click.
    /// </summary>
    private bool unavailable;
    /// <summary>
    /// Build bounds, with x limits in .x and z limits in .y, set in Start.
    /// </summary>
    private Vector2 smallest;
    private Vector2 largest;
    /// <summary>
    /// Prefab used for newly placed previews; it switches to notAvailablePrefab once any check
    /// fails.
    /// </summary>
    private GameObject currentPrefabSelect;
    /// <summary>
    /// False while the marker follows the cursor, true once the start is clicked and previews are
    /// being dragged.
    /// </summary>
    private bool startPointFixed;
    /// <summary>
    /// Preview segments currently shown, one per 1.5-unit cell; count times costOfObj is the price.
    /// </summary>
    private List<GameObject> allWalls = new List<GameObject>();
    /// <summary>
    /// Grid position fixed by the first click.
    /// </summary>
    private Vector3 wallStartPos;
    private Vector3 currentWallPos;
    /// <summary>
    /// Grid cell the previews were last built for; it starts equal to wallStartPos, so nothing is
    /// built until the cursor leaves the start cell.
    /// </summary>
    private Vector3 wallEndPos;
    /// <summary>
    /// Tolerance around the 90 and 180 degree limits in the existing-wall rotation test.
    /// </summary>
    public static float EPSILON = 0.000002f;

    /// <summary>
    /// Entry point that starts a wall build for the given area, whose Details component must be
    /// present.
    /// </summary>
    public void BuildWall(GameObject area)
    {
        // Only one pending creation or selection may exist, so any current one is discarded before
        // the wall build takes over.
        if (EditMode.inCreation || EditMode.hasObjectSelected || EditMode.hasAreaSelected)
            editing.GetComponent<EditMode>().DeleteExistingObject();

        EditMode.inCreation = true;
        EditMode.hovering = false;
        EditMode.buildingWall = true;
        toggleToReset.SetAllTogglesOff();

        Vector3 pos = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
        Vector3 posGrid = new Vector3(pos.x, 0, pos.z);
        // The int cast truncates toward zero, so 4.2 gives 2.8, then 2, then 3.0, while -2.0 gives
        // -1.33, then -1, then -1.5.
        posGrid.x = (int) (pos.x / 1.5f) * 1.5f;
        posGrid.z = (int) (pos.z / 1.5f) * 1.5f;

        // Floor height per store level is 5, so level 1 places at y 0 and level 3 at y 10.
        startObj = Instantiate(wallStarter, new Vector3(posGrid.x, 5 * (StoreExpansion.CurrentLevel - 1), posGrid.z), Quaternion.identity);

        info = area.GetComponent<Details>();
        currentPrefabSelect = info.selectPrefab;
        hoveringOverDelete = false;

        showDeleteBar.SetActive(true);
    }

    /// <summary>
    /// Called when the pointer enters the delete bar, so a click there cancels instead of placing a
    /// wall.
    /// </summary>
    public void isHoveredOverDelete()
    {
        EditMode.hovering = true;
        hoveringOverDelete = true;
    }

    public void exitedDelete()
    {
        EditMode.hovering = false;
        hoveringOverDelete = false;
    }

    /// <summary>
    /// Cancels the build by clearing the cost box, destroying the previews and marker and clearing
    /// the EditMode flags; it does nothing but show the cursor when no build is active.
    /// </summary>
    public void DeleteObject()
    {
        Cursor.visible = true;
        if (startObj)
        {
            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
            costBox.transform.GetChild(1).gameObject.SetActive(false);
            costBox.GetComponentInChildren<Text>().color = Color.green;
            costBox.SetActive(false);
            showDeleteBar.SetActive(false);

            info = null;
            // Destroys the preview objects before Clear empties the list, so no orphaned previews
            // remain in the scene.
            allWalls.ForEach(Destroy);
            allWalls.Clear();
            startPointFixed = false;

            if (selectObj)
            {
                Destroy(selectObj);
            }

            selectObj = null;

            EditMode.buildingWall = false;
            EditMode.hovering = false;
            EditMode.inCreation = false;
            
            Destroy(startObj);
            startObj = null;
        }
    }

    void Start()
    {
        unavailable = false;
        // With these values a start marker is accepted for x from -9 to 28.5 and z from -1.5 to
        // 43.5; segments use the tighter -7.5..28.5 and -1.5..42.
        smallest = new Vector2(-7.5f, -1.5f);
        largest = new Vector2(28.5f, 42);
    }

    /// <summary>
    /// Replaces every preview with currentPrefabSelect at the same x/z, floor height and rotation,
    /// so segments placed before a failure switch to the unavailable look; the list keeps its order
    /// and count.
    /// </summary>
    private void ResetAllPrefab()
    {
        for (int i = 0; i < allWalls.Count; i++)
        {
            selectObj = Instantiate(currentPrefabSelect, new Vector3(allWalls[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), allWalls[i].transform.position.z), Quaternion.identity);
            selectObj.transform.localEulerAngles = allWalls[i].transform.localEulerAngles;
            Destroy(allWalls[i]);
            allWalls[i] = selectObj;
        }
    }

    /// <summary>
    /// Runs the whole build each frame. Cancel input is checked first, then either start placement
    /// (startPointFixed false) or dragging and committing (startPointFixed true).
    /// </summary>
    void Update()
    {
        if (startObj && startObj.activeSelf)
        {
            Cursor.visible = false;
        }
        if (Input.GetMouseButtonUp(1) || Input.GetKeyDown(KeyCode.Delete))
        {
            DeleteObject();
        }

        // Phase one: the marker tracks the snapped cursor cell until it is clicked inside the
        // bounds.
        if (startObj && !startPointFixed)
        {
            Vector3 pos = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 posGrid = new Vector3(pos.x, 5 * (StoreExpansion.CurrentLevel - 1), pos.z);
            posGrid.x = (int)(pos.x / 1.5f) * 1.5f;
            posGrid.z = (int)(pos.z / 1.5f) * 1.5f;

            startObj.transform.position = new Vector3(posGrid.x, 5 * (StoreExpansion.CurrentLevel - 1), posGrid.z);
            // Not available
            if (startObj.transform.position.x < smallest.x - 1.5f || startObj.transform.position.x > largest.x || startObj.transform.position.z < smallest.y || startObj.transform.position.z > largest.y + 1.5f)
            {
                // Outside bounds the marker gets one material and cannot be fixed; inside, it gets
                // the other material and accepts a click.
                startObj.GetComponentInChildren<MeshRenderer>().material = Resources.Load("Untitled 2", typeof(Material)) as Material ;
            }
            // Available
            else
            {
                startObj.GetComponentInChildren<MeshRenderer>().material = Resources.Load("Untitled 1", typeof(Material)) as Material;
                // A click over UI marked by EditMode.hovering is ignored so it does not also fix
                // the start.
                if (Input.GetMouseButtonDown(0) && !EditMode.hovering)
                {
                    // Start and end are equal, so the cost shows $0 and no previews exist until
                    // the cursor moves to another cell.
                    wallStartPos = startObj.transform.position;
                    wallEndPos = startObj.transform.position;

                    costBox.GetComponentInChildren<Text>().color = Color.green;
                    costBox.SetActive(true);
                    costBox.GetComponentInChildren<Text>().text = "Cost: $" + 0;

                    startPointFixed = true;
                }
            }
        }
        else if (startObj)
        {
            // Phase two: the raw cursor point sets the direction, and its snapped cell sets the
            // wall end.
            Vector3 currentPos = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));
            Vector3 currentPosGrid = new Vector3(currentPos.x, 5 * (StoreExpansion.CurrentLevel - 1), currentPos.z);
            currentPosGrid.x = (int)(currentPos.x / 1.5f) * 1.5f;
            currentPosGrid.z = (int)(currentPos.z / 1.5f) * 1.5f;

            currentWallPos = new Vector3(currentPosGrid.x, 5 * (StoreExpansion.CurrentLevel - 1), currentPosGrid.z);
            
            // The cost box follows the cursor in screen space, 50 pixels above it.
            costBox.transform.position = new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50f);


            // Previews are rebuilt only when the snapped cell changes, not every frame.
            if (currentWallPos != wallEndPos)
            {

                allWalls.ForEach(Destroy);
                allWalls.Clear();

                wallEndPos = currentWallPos;
                // Direction is measured from the marker to the unsnapped cursor in the x/z plane;
                // Atan2 gives -180 to 180 degrees, with 0 along +x and 90 along +z.
                Vector3 diff = (currentPos - startObj.transform.position);
                float angle = Mathf.Atan2(diff.z, diff.x);
                float angleInDegrees = angle * Mathf.Rad2Deg;
                currentPrefabSelect = info.selectPrefab;
                // Each rebuild starts available with no message, and the checks below then decide
                // again.
                unavailable = false;
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                costBox.transform.GetChild(1).gameObject.SetActive(false);

                float i;
                // Only one axis is used: the angle picks -z, +x, +z or -x, so the wall is always
                // straight from the start along the dominant direction.
                switch (angleInDegrees)
                {
                    // Cursor toward -z: cells run from the end z up to one cell short of the
                    // start, so start z 6 and end z 1.5 give segments at 1.5, 3 and 4.5.
                    case float angleDeg when(angleDeg >= -135 && angleDeg < -45):
                        for (i = wallEndPos.z; i <= wallStartPos.z - 1.5f; i = i + 1.5f) 
                        {

                            // After the first failure the checks are skipped, and the remaining
                            // cells are placed directly with the unavailable prefab.
                            if (!unavailable)
                            {
                                // Rays drop from 10 above the current floor at half a cell (0.75)
                                // off the marker, within the cell the segment will cover.
                                Ray r = new Ray(new Vector3(startObj.transform.position.x + 0.75f, 10 + 5 * (StoreExpansion.CurrentLevel - 1), i), new Vector3(0, -12, 0));
                                RaycastHit hitInfo;
                                Ray r2 = new Ray(new Vector3(startObj.transform.position.x + 0.75f, 10 + 5 * (StoreExpansion.CurrentLevel - 1), i), new Vector3(0, -12, 0));
                                if (Physics.Raycast(r, out hitInfo, Mathf.Infinity, objMasks.value))
                                {
                                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                                    costBox.transform.GetChild(1).gameObject.SetActive(true);

                                    currentPrefabSelect = info.notAvailablePrefab;
                                    unavailable = true;
                                    ResetAllPrefab();
                                }
                                else
                                {
                                    RaycastHit hit2;
                                    // Only reached when no object is hit, so the wall test and the
                                    // boundary test never both report.
                                    if (Physics.Raycast(r2, out hit2, Mathf.Infinity, wallMask.value))
                                    {
                                        // For these 90-degree segments an existing wall at y 0
                                        // gives 90 and is allowed as a crossing, while one at y 90
                                        // gives 0 and is reported as already existing.
                                        float localDegree = (Mathf.Abs(hit2.transform.gameObject.transform.localEulerAngles.y - 90));
                                        if (!(localDegree > (90 - EPSILON) && localDegree < (180 + EPSILON)))
                                        {
                                            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                            costBox.transform.GetChild(1).gameObject.SetActive(true);

                                            currentPrefabSelect = info.notAvailablePrefab;
                                            unavailable = true;
                                            ResetAllPrefab();
                                        }
                                    }
                                    else if (i > largest.y || i < smallest.y)
                                    {
                                        // The boundary test uses the z limits from smallest.y and
                                        // largest.y, and only when no wall was hit.
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);

                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                            }
                            // Vertical segments sit one cell (1.5) to +x of the marker and are
                            // turned 90 degrees about y.
                            selectObj = Instantiate(currentPrefabSelect, new Vector3(startObj.transform.position.x + 1.5f, 5 * (StoreExpansion.CurrentLevel - 1), i), Quaternion.identity);
                            selectObj.transform.localEulerAngles = selectObj.transform.localEulerAngles + new Vector3(0f, 90f, 0f);
                            allWalls.Add(selectObj);
                        }
                        break;
                    // Cursor toward +x: cells from one past the start to the end, so start x 3 and
                    // end x 7.5 give 4.5, 6 and 7.5.
                    case float angleDeg when (angleDeg >= -45 && angleDeg < 45):
                        for(i = wallStartPos.x + 1.5f; i <= wallEndPos.x; i = i + 1.5f)
                        {
                            if (!unavailable)
                            {
                                // Horizontal rays are offset 0.75 toward -z from the marker's row.
                                Ray r = new Ray(new Vector3(i, 10 + 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z - 0.75f), new Vector3(0, -12, 0));
                                RaycastHit hitInfo;
                                Ray r2 = new Ray(new Vector3(i, 10 + 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z - 0.75f), new Vector3(0, -12, 0));
                                if (Physics.Raycast(r, out hitInfo, Mathf.Infinity, objMasks.value))
                                {
                                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                                    costBox.transform.GetChild(1).gameObject.SetActive(true);

                                    currentPrefabSelect = info.notAvailablePrefab;
                                    unavailable = true;
                                    ResetAllPrefab();
                                }
                                else
                                {
                                    RaycastHit hit2;
                                    if (Physics.Raycast(r2, out hit2, Mathf.Infinity, wallMask.value))
                                    {
                                        // No 90-degree offset here, since these segments are
                                        // unrotated: an existing wall at y 90 is allowed and one
                                        // at y 0 is blocked.
                                        float localDegree = (Mathf.Abs(hit2.transform.gameObject.transform.localEulerAngles.y));
                                        if (!(localDegree > (90 - EPSILON) && localDegree < (180 + EPSILON)))
                                        {
                                            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                            costBox.transform.GetChild(1).gameObject.SetActive(true);

                                            currentPrefabSelect = info.notAvailablePrefab;
                                            unavailable = true;
                                            ResetAllPrefab();
                                        }
                                    }
                                    else if (i > largest.x || i < smallest.x)
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);

                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                            }
                            // Horizontal segments sit on the marker's own z with no rotation.
                            selectObj = Instantiate(currentPrefabSelect, new Vector3(i, 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z), Quaternion.identity);
                            allWalls.Add(selectObj);
                        }
                        break;
                    // Cursor toward +z: unlike the -z case this range includes the start cell, so
                    // start z 3 and end z 6 give 3, 4.5 and 6.
                    case float angleDeg when (angleDeg >= 45 && angleDeg < 135):
                        for (i = wallStartPos.z; i <= wallEndPos.z; i = i +1.5f)
                        {
                            if (!unavailable)
                            {
                                Ray r = new Ray(new Vector3(startObj.transform.position.x + 0.75f, 10 + 5 * (StoreExpansion.CurrentLevel - 1), i), new Vector3(0, -12, 0));
                                RaycastHit hitInfo;
                                Ray r2 = new Ray(new Vector3(startObj.transform.position.x + 0.75f, 10 + 5 * (StoreExpansion.CurrentLevel - 1), i), new Vector3(0, -12, 0));
                                if (Physics.Raycast(r, out hitInfo, Mathf.Infinity, objMasks.value))
                                {
                                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                                    costBox.transform.GetChild(1).gameObject.SetActive(true);

                                    currentPrefabSelect = info.notAvailablePrefab;
                                    unavailable = true;
                                    ResetAllPrefab();
                                }
                                else
                                {
                                    RaycastHit hit2;
                                    if (Physics.Raycast(r2, out hit2, Mathf.Infinity, wallMask.value))
                                    {
                                        float localDegree = (Mathf.Abs(hit2.transform.gameObject.transform.localEulerAngles.y - 90));
                                        if (!(localDegree > (90 - EPSILON) && localDegree < (180 + EPSILON)))
                                        {
                                            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                            costBox.transform.GetChild(1).gameObject.SetActive(true);

                                            currentPrefabSelect = info.notAvailablePrefab;
                                            unavailable = true;
                                            ResetAllPrefab();
                                        }
                                    }
                                    else if (i > largest.y || i < smallest.y)
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);

                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                            }
                            selectObj = Instantiate(currentPrefabSelect, new Vector3(startObj.transform.position.x + 1.5f, 5 * (StoreExpansion.CurrentLevel - 1), i), Quaternion.identity);
                            selectObj.transform.localEulerAngles = selectObj.transform.localEulerAngles + new Vector3(0f, 90f, 0f);
                            allWalls.Add(selectObj);
                        }
                        break;
                    // Angles of 135 or more and below -135 mean the cursor is toward -x, covering
                    // cells from one past the end up to and including the start x.
                    default:
                        for (i = wallEndPos.x + 1.5f; i <= wallStartPos.x; i = i + 1.5f)
                        {
                            if (!unavailable)
                            {
                                Ray r = new Ray(new Vector3(i, 10 + 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z - 0.75f), new Vector3(0, -12, 0));
                                RaycastHit hitInfo;
                                Ray r2 = new Ray(new Vector3(i, 10 + 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z - 0.75f), new Vector3(0, -12, 0));
                                if (Physics.Raycast(r, out hitInfo, Mathf.Infinity, objMasks.value))
                                {
                                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is on top of another object";
                                    costBox.transform.GetChild(1).gameObject.SetActive(true);

                                    currentPrefabSelect = info.notAvailablePrefab;
                                    unavailable = true;
                                    ResetAllPrefab();
                                }
                                else
                                {
                                    RaycastHit hit2;
                                    if (Physics.Raycast(r2, out hit2, Mathf.Infinity, wallMask.value))
                                    {
                                        float localDegree = (Mathf.Abs(hit2.transform.gameObject.transform.localEulerAngles.y));
                                        if (!(localDegree > (90 - EPSILON) && localDegree < (180 + EPSILON)))
                                        {
                                            costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object already exists";
                                            costBox.transform.GetChild(1).gameObject.SetActive(true);

                                            currentPrefabSelect = info.notAvailablePrefab;
                                            unavailable = true;
                                            ResetAllPrefab();
                                        }
                                    }
                                    else if (i > largest.x || i < smallest.x)
                                    {
                                        costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "Object is outside boundary.";
                                        costBox.transform.GetChild(1).gameObject.SetActive(true);

                                        currentPrefabSelect = info.notAvailablePrefab;
                                        unavailable = true;
                                        ResetAllPrefab();
                                    }
                                }

                            }
                            selectObj = Instantiate(currentPrefabSelect, new Vector3(i, 5 * (StoreExpansion.CurrentLevel - 1), startObj.transform.position.z), Quaternion.identity);
                            allWalls.Add(selectObj);
                        }
                        break;

                }
                // Sets cost
                costBox.GetComponentInChildren<Text>().text = "Cost: $" + info.costOfObj * allWalls.Count;
            }

            //Set to red since can't afford
            if (ShopStats.OverallInfo.Money - (info.costOfObj * allWalls.Count) < 0)
            {
                // A message already shown from a placement check is kept, so lack of money only
                // reports when nothing else did.
                if (costBox.transform.GetChild(1).gameObject.activeSelf == false)
                {
                    costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = "You do not have enough money.";
                    costBox.transform.GetChild(1).gameObject.SetActive(true);
                }

                // This test runs every frame, not only on rebuilds, so a change in money updates
                // the state without the cursor moving.
                currentPrefabSelect = info.notAvailablePrefab;
                unavailable = true;
                ResetAllPrefab();
            }

            if(unavailable)
                costBox.GetComponentInChildren<Text>().color = Color.red;
            else
                costBox.GetComponentInChildren<Text>().color = Color.green;

            // Commit on release of the left button. If the cursor never left the start cell,
            // allWalls is empty, so nothing is created, the charge is 0 and the build still ends.
            if (Input.GetMouseButtonUp(0) && !hoveringOverDelete && !EditMode.hovering && !unavailable)
            {
                foreach (GameObject wall in allWalls)
                {
                    // Each real wall copies its preview's x/z and rotation at the floor height and
                    // is parented under the Details object.
                    createObj = Instantiate(info.createPrefab, new Vector3(wall.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), wall.transform.position.z), Quaternion.identity);
                    createObj.transform.localEulerAngles = wall.transform.localEulerAngles;
                    createObj.transform.parent = info.gameObject.transform;
                    Destroy(wall);
                }
                // Total charged is costOfObj times the segment count, read before the list is
                // cleared, so 4 segments at 20 charge 80.
                shopStats.GetComponent<ShopStats>().Expenses(info.costOfObj * (allWalls.Count), false);
                showDeleteBar.SetActive(false);
                info = null;
                EditMode.inCreation = false;
                EditMode.buildingWall = false;
                costBox.transform.GetChild(1).GetComponentInChildren<Text>().text = string.Empty;
                costBox.transform.GetChild(1).gameObject.SetActive(false);
                costBox.GetComponentInChildren<Text>().color = Color.green;
                costBox.SetActive(false);
                // Previews were destroyed in the loop above, so only the list is emptied here
                // before the state is reset as in DeleteObject.
                allWalls.Clear();
                Cursor.visible = true;
                startPointFixed = false;
                Destroy(startObj);
                startObj = null;
                selectObj = null;
                createObj = null;
            }
        }
    }
}
