/*
 * Lays rectangles of floor tiles on the 1.5-unit grid in two clicks. OnClickBuildFloor creates one
 * preview tile. Update moves it with the mouse until a left click fixes the start corner, then
 * rebuilds a rectangle of previews from that corner to the mouse whenever the snapped cell
 * changes. A second left click turns each preview over an empty cell into a floorObj tile under
 * floorObjParent and charges costOfTile per new tile. allFloors holds every live preview, and
 * newObj must stay non-null for Update to keep working, so it is kept pointing at a preview.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuildFloor : MonoBehaviour {

    public LayerMask floorMask;
    public Toggle comToggleBtn;
    public float costOfTile;
    public Camera BuildCam;
    public GameObject shopStats;
    public GameObject showPosObj;
    public GameObject floorObjParent;
    public GameObject floorObj;
    /// <summary>
    /// False while the first corner is being chosen, true while the rectangle is being dragged.
    /// </summary>
    bool startPointFixed = false;
    Vector3 floorStartPos;
    Vector3 currentFloorPos;
    Vector3 floorEndPos;
    /// <summary>
    /// Every preview tile now in the scene; resetBuilding and the rebuild destroy them and clear
    /// the list together.
    /// </summary>
    List<GameObject> allFloors = new List<GameObject>();
    GameObject newObj;

    // Use this for initialization
    void Start () {
    }

    public void OnClickBuildFloor()
    {
        resetBuilding();
        comToggleBtn.GetComponent<Toggle>().isOn = false;
        if (!Arrangement.selectedObject)
        {
            // The first preview starts at the origin and moves to the mouse on the next Update.
            newObj = Instantiate(showPosObj, new Vector3(0, 0, 0), Quaternion.identity);
            allFloors.Add(newObj);
            Cursor.visible = false;
            Arrangement.isBuilding = true;
        }
        else
        {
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
        allFloors.ForEach(Destroy);
        allFloors.Clear();
        startPointFixed = false;
        newObj = null;
        Cursor.visible = true;
        Arrangement.isBuilding = false;
    }

	// Update is called once per frame
	void Update () {

        // This check runs before the hover check, whether or not a floor is being laid. A
        // right-click or Delete at any time therefore clears the previews, shows the cursor and
        // sets Arrangement.isBuilding to false.
        if (Input.GetMouseButtonUp(1) || Input.GetKeyDown(KeyCode.Delete))
        {
            resetBuilding();
            return;
        }

        if (!Arrangement.isHovering)
        {
            if (newObj && !startPointFixed)
            {
                Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
                Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
                convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
                convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;

                newObj.transform.position = new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z);

                // Fixing the start also sets the end, so the rectangle is not rebuilt until the
                // mouse reaches another cell; a second click without moving lays just that one
                // tile.
                if (Input.GetMouseButtonDown(0))
                {
                    floorStartPos = newObj.transform.position;
                    floorEndPos = newObj.transform.position;                   
                    startPointFixed = true;
                }
            }
            else if (newObj && startPointFixed)
            {
                Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
                Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
                convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
                convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;

                currentFloorPos = new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z);

                // Rebuilds only when the snapped cell changes, not on every frame.
                if (currentFloorPos != floorEndPos)
                {
                    allFloors.ForEach(Destroy);
                    allFloors.Clear();
                    floorEndPos = currentFloorPos;
                    // Each axis loops from the smaller to the larger coordinate, with both ends
                    // included. Start (0, 0) and end (3, -1.5) give x values 0, 1.5, 3 and z
                    // values -1.5, 0, which makes six previews. Multiples of 1.5 are exact in
                    // float, so the <= bound still reaches the far edge; equal coordinates give a
                    // single row or column.
                    if (floorStartPos.x < floorEndPos.x)
                    {
                        for (float i = floorStartPos.x; i <= floorEndPos.x; i += 1.5f)
                        {
                            if (floorStartPos.z < floorEndPos.z)
                            {
                                for (float j = floorStartPos.z; j <= floorEndPos.z; j += 1.5f)
                                {
                                    // newObj ends on the last preview made, which keeps it
                                    // non-null for the next frame's checks.
                                    newObj = Instantiate(showPosObj, new Vector3(i, 0, j), Quaternion.identity);
                                    allFloors.Add(newObj);
                                }
                            }
                            else
                            {
                                for (float j = floorEndPos.z; j <= floorStartPos.z; j += 1.5f)
                                {
                                    newObj = Instantiate(showPosObj, new Vector3(i, 0, j), Quaternion.identity);
                                    allFloors.Add(newObj);
                                }
                            }
                        }
                    }
                    else
                    {
                        for (float i = floorEndPos.x; i <= floorStartPos.x; i += 1.5f)
                        {
                            if (floorStartPos.z < floorEndPos.z)
                            {
                                for (float j = floorStartPos.z; j <= floorEndPos.z; j += 1.5f)
                                {
                                    newObj = Instantiate(showPosObj, new Vector3(i, 0, j), Quaternion.identity);
                                    allFloors.Add(newObj);
                                }
                            }
                            else
                            {
                                for (float j = floorEndPos.z; j <= floorStartPos.z; j += 1.5f)
                                {
                                    newObj = Instantiate(showPosObj, new Vector3(i, 0, j), Quaternion.identity);
                                    allFloors.Add(newObj);
                                }
                            }
                        }
                    }
                }
                // This cannot fire on the click that fixed the start, because that frame took the
                // first branch.
                if (Input.GetMouseButtonDown(0))
                {
                    int counter = 0;
                    foreach (GameObject obj in allFloors)
                    {
                        // A short ray cast down from height 1 finds existing floor on floorMask;
                        // cells that already have floor get no tile and no charge.
                        Ray ray = new Ray(new Vector3(obj.transform.position.x, 1, obj.transform.position.z), new Vector3(0, -2, 0));
                        RaycastHit hit;
                        if (!Physics.Raycast(ray, out hit, Mathf.Infinity, floorMask))
                        {
                            counter++;
                            newObj = Instantiate(floorObj, new Vector3(obj.transform.position.x, 0, obj.transform.position.z), Quaternion.identity);
                            newObj.transform.parent = floorObjParent.transform;
                        }
                        Destroy(obj);
                    }
                    // One charge covers all new tiles: 6 previews with 2 cells already floored and
                    // costOfTile 10 give counter 4 and a charge of 40.
                    shopStats.GetComponent<ShopStats>().Expenses(costOfTile*counter, false);
                    // The loop has already destroyed the previews, so the list only needs
                    // clearing; the tool then stops rather than starting another rectangle.
                    allFloors.Clear();
                    startPointFixed = false;
                    newObj = null;
                    Cursor.visible = true;
                    Arrangement.isBuilding = false;
                }
                
            }
        }
    }
   
}
