/*
 * Switches between a build view and a walking view, and moves a picked object with the mouse while
 * in the build view. OnClickChangeCam enables the build camera and its controller, shows the
 * toolbar and fills the button and toggle lists. OnClickNextDay hides those lists and gives
 * control back to PlayerMoveCam and PlayerMovement, so OnClickChangeCam has to run before it.
 * While selectedObject is set, Update moves and rotates that object's parent on the 1.5-unit grid.
 * These static fields are separate from Arrangement's fields of the same names.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BuildMode : MonoBehaviour {

    public Button Build;

    public GameObject Status;
    public GameObject MakeGamePanel;
    public Button Floors;
    public Button Walls;
    public Button Lights;
    public Button Delete;
    public Button NextDay;
    public Toggle Tables;
    List<Button> buttons;
    List<Toggle> toggles;

    //Camera Stuff
    public Camera BuildCam;
    public Camera PlayerMoveCam;

    //Hovering stuff
    public LayerMask objMask;
    public static bool isBuilding = false;

    /// <summary>
    /// Set by TaskOnHover and cleared by TaskOnExit; only this class reads it, to keep the cursor
    /// visible over UI.
    /// </summary>
    bool isHovering = false;

    /// <summary>
    /// Handled through its parent: Update positions the parent, and both delete paths destroy the
    /// object and its parent.
    /// </summary>
    public static GameObject selectedObject = null;
    GameObject objHovered;

    void Start() {
        Button btn = Delete.GetComponent<Button>();
        // Delete and NextDay are wired in code; Update shows the Delete button whenever an object
        // is picked.
        btn.onClick.AddListener(OnClickDelete);
        Button btn2 = NextDay.GetComponent<Button>();
        btn2.onClick.AddListener(OnClickNextDay);
    }

    public void TaskOnHover()
    {
        Cursor.visible = true;
        isHovering = true;
    }

    public void TaskOnExit()
    {
        if (isBuilding)
        {
            Cursor.visible = false;
        }
        isHovering = false;
    }

    public void OnClickDelete()
    {
        // Destroy is deferred to the end of the frame, so the parent can still be read on the next
        // line. With nothing selected (placed or already deleted) there is nothing to destroy.
        if (selectedObject)
        {
            Destroy(selectedObject);
            Destroy(selectedObject.transform.parent.gameObject);
        }
        isHovering = false;
    }


    public void OnClickNextDay()
    {
        if (selectedObject)
        {
            Destroy(selectedObject);
            Destroy(selectedObject.transform.parent.gameObject);
            // Unlike OnClickDelete, this path also clears the selection and hides the Delete
            // button before leaving build mode.
            selectedObject = null;
            isHovering = false;
            Delete.gameObject.SetActive(false);
        }
        foreach(Button button in buttons)
        {
            button.gameObject.SetActive(false);
        }
        // NextDay is in buttons, so its object has just been hidden; this line enables only its
        // Button component.
        NextDay.enabled = true;
        Cursor.visible = true;
        foreach (Toggle toggle in toggles)
        {
            toggle.gameObject.SetActive(false);
        }

        BuildCam.enabled = false;
        BuildCam.GetComponent<CameraBuildMode>().enabled = false;
        PlayerMoveCam.enabled = true;
        PlayerMoveCam.GetComponentInParent<PlayerMovement>().enabled = true;
    }

    public void OnClickChangeCam()
    {
        Build.GetComponent<BuildMode>().enabled = true;
        Status.SetActive(false);
        selectedObject = null;
        // The lists are rebuilt on each entry into build mode, and OnClickNextDay reads them to
        // hide the same controls.
        buttons = new List<Button>
        {
            Floors,
            Walls,
            Lights,
            NextDay
        };
        toggles = new List<Toggle>
        {
            Tables,
        };
        BuildCam.enabled = true;
        BuildCam.GetComponent<CameraBuildMode>().enabled = true;
        PlayerMoveCam.enabled = false;
        PlayerMoveCam.GetComponentInParent<PlayerMovement>().enabled = false;
        foreach (Button button in buttons)
        {
            button.gameObject.SetActive(true);
        }
        foreach (Toggle toggle in toggles)
        {
            toggle.gameObject.SetActive(true);
        }
    }
    
    private void Update()
    {
        if (selectedObject)
        {
            //You can move it and changing pos
            if (isHovering)
            {
                Cursor.visible = true;
            }
            else
            {
                Cursor.visible = false;
            }
            Delete.gameObject.SetActive(true);
            Vector3 worldPos = BuildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, BuildCam.transform.position.y));
            Vector3 convertedMousePosition = new Vector3(worldPos.x, 0, worldPos.z);
            convertedMousePosition.x = (int)(worldPos.x / 1.5f) * 1.5f;
            convertedMousePosition.z = (int)(worldPos.z / 1.5f) * 1.5f;
            // The snap truncates toward zero: z = -2.0 gives -1.33, cast to -1, so -1.5.
            selectedObject.transform.parent.gameObject.transform.position = new Vector3(convertedMousePosition.x, 0, convertedMousePosition.z);
            if (Input.GetMouseButtonUp(1))
            {
                // A right-button release turns the parent a quarter turn about y; four releases
                // return it to its first facing.
                selectedObject.transform.parent.gameObject.transform.localEulerAngles += new Vector3(0, 90f, 0);
            }

            // A press over a button (Delete, the toolbar) is left to the button.
            if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                if (objHovered)
                {
                    objHovered.GetComponentInChildren<Renderer>().material.SetFloat("_Shininess", 0.1f);
                }
                // A left click elsewhere drops the object where it stands with no overlap check.
                selectedObject = null;
            }
        }
    }
}
