/*
 * Switches the game between build mode and day-running mode and keeps the cameras, UI and floor
 * materials in step. EnterBuildMode turns on the 2D build camera and the per-layer floor
 * materials, and clears the shared EditMode selection flags. ExitBuildMode first asks testMoveObj
 * for a path to each object on layers 13 to 19; if any path fails it marks those objects, shows
 * the error message and stays in build mode. Update fades that message and shows or hides the
 * day-running UI from ShopStats.Closed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CurrentMode : MonoBehaviour
{
    /// <summary>
    /// Static, so other scripts can read the mode without a reference; Start resets it to false.
    /// </summary>
    public static bool inBuildMode;
    public ToggleGroup toggleToReset;
    public Toggle CCTVToggle;
    public CreateNavMesh testMoveObj;
    public Camera Build2DCam;
    public GameObject Build3DCam;
    public Camera PlayerCam;
    public GameObject DayRunningMode;
    public GameObject BuildMode;
    public GameObject eodStatus;
    public StoreExpansion mainCanvas;
    public GameObject errorMessage;
    GameObject[] goArray;
    public Material[] allFloorMat;
    /// <summary>
    /// Indicators spawned by the last failed ExitBuildMode; they are destroyed on the next attempt
    /// or as soon as EditMode has a selection.
    /// </summary>
    List<GameObject> showErrorObj = new List<GameObject>();

    /// <summary>
    /// A floor gets allFloorMat[0] only if it is tagged Floor, has a MeshRenderer below it, and is
    /// not on layer 0 or 10.
    /// </summary>
    public void SetAllFloorMaterialToDefault()
    {
        goArray = GameObject.FindGameObjectsWithTag("Floor");
        foreach (GameObject currFloor in goArray)
        {
            if (currFloor.GetComponentInChildren<MeshRenderer>() && currFloor.layer != 0 && currFloor.layer != 10)
            {
                currFloor.GetComponentInChildren<MeshRenderer>().material = allFloorMat[0];
            }
        }
    }
    /// <summary>
    /// Scans every GameObject, not only tagged floors, and maps layers 20, 21, 22 and 23 to
    /// materials 3, 1, 4 and 2; other layers keep their material, and allFloorMat needs at least
    /// five entries.
    /// </summary>
    public void SetAllFloorMaterialToItsOwn()
    {
        goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject currFloor in goArray)
        {
            if (currFloor.layer == 20)
            {
                currFloor.GetComponentInChildren<MeshRenderer>().material = allFloorMat[3];
            }
            if (currFloor.layer == 21)
            {
                currFloor.GetComponentInChildren<MeshRenderer>().material = allFloorMat[1];
            }
            if (currFloor.layer == 22)
            {
                currFloor.GetComponentInChildren<MeshRenderer>().material = allFloorMat[4];
            }
            if (currFloor.layer == 23)
            {
                currFloor.GetComponentInChildren<MeshRenderer>().material = allFloorMat[2];
            }
        }
    }

    public void EnterBuildMode()
    {
        inBuildMode = true;
        BuildMode.SetActive(true);
        this.BuildMode.GetComponentInChildren<ShowBuildUIBar>().OnBar();
        eodStatus.SetActive(false);
        Build2DCam.enabled = true;
        Build2DCam.GetComponent<CameraBuildMode>().enabled = true;
        SetAllFloorMaterialToItsOwn();

        // Any half-made selection is destroyed so build mode starts with nothing selected; the
        // flags below are reset for the same reason.
        if (EditMode.currentObjectSelected)
        {
            Destroy(EditMode.currentObjectSelected);
        }
        if (EditMode.selectObj)
        {
            Destroy(EditMode.selectObj);
        }

        EditMode.hoveringOverDelete = false;

        EditMode.hovering = false;

        EditMode.inCreation = false;

        EditMode.buildingWall = false;

        EditMode.buildingFloor = false;

        EditMode.building1Space = false;

        EditMode.building2Space = false;

        EditMode.hasObjectSelected = false;

        EditMode.hasAreaSelected = false;

        PlayerCam.enabled = false;
    }
    public void ExitBuildMode()
    {
        bool anyUnreachable = false;
        // Indicators from the previous attempt are removed so only objects unreachable now are
        // marked.
        foreach (GameObject createdIndicator in showErrorObj)
        {
            Destroy(createdIndicator);
        }
        showErrorObj.Clear();
        goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in goArray)
        {
            if (go.layer == 13 || go.layer == 14 || go.layer == 15 || go.layer == 16 || go.layer == 17 || go.layer == 18 || go.layer == 19)
            {
                // Every unreachable object is marked, not just the first one found, so the player
                // sees all of them at once.
                if(testMoveObj.CalculatePath(go.transform) == false)
                {
                    // Errors
                    errorMessage.GetComponent<Image>().color = new Color(errorMessage.GetComponent<Image>().color.r, errorMessage.GetComponent<Image>().color.g, errorMessage.GetComponent<Image>().color.b, 1f);
                    // Together with the image above, the text goes to full alpha, so the fade in
                    // Update starts again from 1.
                    errorMessage.GetComponentInChildren<Text>().color = new Color(errorMessage.GetComponentInChildren<Text>().color.r, errorMessage.GetComponentInChildren<Text>().color.g, errorMessage.GetComponentInChildren<Text>().color.b, 1f);
                    // The indicator takes the object's x, z and rotation but sits at the current
                    // floor's height, 5 units per level: at CurrentLevel 2 it is placed at y 5.
                    GameObject obj = Instantiate(go.GetComponentInParent<Details>().notAvailablePrefab, new Vector3(go.transform.position.x, 5.0f * (StoreExpansion.CurrentLevel-1), go.transform.position.z), Quaternion.identity);
                    obj.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x, go.transform.localEulerAngles.y, go.transform.localEulerAngles.z);
                    showErrorObj.Add(obj);
                    anyUnreachable = true;
                }
            }
        }

        // Returning here keeps inBuildMode true and the build UI open until every checked object
        // can be reached.
        if(anyUnreachable == true)
        {
            return;
        }

        Cursor.visible = true;
        inBuildMode = false;

        if (EditMode.currentObjectSelected)
        {
            Destroy(EditMode.currentObjectSelected);
        }
        if (EditMode.selectObj)
        {
            Destroy(EditMode.selectObj);
        }

        EditMode.hoveringOverDelete = false;

        EditMode.hovering = false;

        EditMode.inCreation = false;

        EditMode.buildingWall = false;

        EditMode.buildingFloor = false;

        EditMode.building1Space = false;

        EditMode.building2Space = false;

        EditMode.hasObjectSelected = false;

        EditMode.hasAreaSelected = false;

        toggleToReset.SetAllTogglesOff();
        this.BuildMode.GetComponentInChildren<ShowBuildUIBar>().OffBar();
        this.BuildMode.SetActive(false);
        eodStatus.SetActive(true);
        // Both build cameras are switched off, whichever of 2D or 3D was in use, before the player
        // camera is turned back on.
        Build2DCam.enabled = false;
        Build2DCam.GetComponent<CameraBuildMode>().enabled = false;

        Build3DCam.GetComponent<BuildMode3DCam>().enabled = false;
        Build3DCam.GetComponentInChildren<Camera>().enabled = false;
        SetAllFloorMaterialToDefault();
        PlayerCam.enabled = true;
    }

    // Start is called before the first frame update
    void Start()
    {
        inBuildMode = false;
        SetAllFloorMaterialToDefault();
    }

    // Update is called once per frame
    void Update()
    {
        // The unreachable markers are cleared on every frame in which EditMode holds a selection.
        if (EditMode.selectObj)
        {
            foreach (GameObject currIndicator in showErrorObj)
            {
                Destroy(currIndicator);
            }
            showErrorObj.Clear();
        }

        // While the image is visible, its alpha drops 0.01 and the text's drops 0.0255 each frame.
        // Starting from 1, the text is clear after about 40 frames and the image after 100, so the
        // fade speed depends on frame rate.
        if(errorMessage.GetComponent<Image>().color.a > 0.0f)
        {
            errorMessage.GetComponent<Image>().color = new Color(errorMessage.GetComponent<Image>().color.r, errorMessage.GetComponent<Image>().color.g, errorMessage.GetComponent<Image>().color.b, errorMessage.GetComponent<Image>().color.a - 0.01f);
            errorMessage.GetComponentInChildren<Text>().color = new Color(errorMessage.GetComponentInChildren<Text>().color.r, errorMessage.GetComponentInChildren<Text>().color.g, errorMessage.GetComponentInChildren<Text>().color.b, errorMessage.GetComponentInChildren<Text>().color.a - 0.0255f);
        }

        // While the shop is closed, the day-running UI is hidden and CCTV is forced off. Once the
        // shop reopens, the UI is turned on and its bar slid in, only on the frame it was still
        // inactive.
        if (ShopStats.Closed)
        {
            // Set CCTV off
            if (DayRunningMode.activeSelf == true)
            {
                DayRunningMode.GetComponentInChildren<ShowSideUIBar>().OffBar();
                DayRunningMode.SetActive(false);
            }
            CCTVToggle.isOn = false;
        }
        else if (DayRunningMode.activeSelf == false)
        {
            DayRunningMode.SetActive(true);
            DayRunningMode.GetComponentInChildren<ShowSideUIBar>().OnBar();
        }
    }
}
