/*
 * Holds the build bar's shown state and switches build mode between the 2D camera, with its
 * CameraBuildMode script, and the 3D camera rig, with BuildMode3DCam. The toggle image for the
 * active mode is highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowBuildUIBar : MonoBehaviour
{
    /// <summary>
    /// Starts true; OnBar and OffBar set it, and ShowBuildBar flips it.
    /// </summary>
    private bool isShown;
    public GameObject panel;
    public Image Build2DToggle;
    public Image Build3DToggle;
    public Camera Build2DCam;
    public GameObject Build3DCam;
    public GameObject hideIn3D;

    void Start()
    {
        isShown = true;
    }


    void Update()
    {
    }

    public void OnBar()
    {
        isShown = true;
    }

    public void OffBar()
    {
        isShown = false;
    }

    public void ShowBuildBar() // Set the bool for controlling panel movement
    {
        if (isShown == true)
        {
            isShown = false;
        }
        else
        {
            isShown = true;
        }
    }

    public void ChangeTo2DMode()
    {
        hideIn3D.SetActive(true);

        Build3DToggle.enabled = false;
        Build2DToggle.enabled = true;

        Build2DCam.enabled = true;
        Build2DCam.GetComponent<CameraBuildMode>().enabled = true;

        Build3DCam.GetComponent<BuildMode3DCam>().enabled = false;
        Build3DCam.GetComponentInChildren<Camera>().enabled = false;
    }
    public void ChangeTo3DMode()
    {
        // Switching to 3D first turns off every toggle in the child group and hides the hideIn3D
        // objects; switching to 2D shows them again.
        GetComponentInChildren<ToggleGroup>().SetAllTogglesOff();
        hideIn3D.SetActive(false);

        Build3DToggle.enabled = true;
        Build2DToggle.enabled = false;

        Build2DCam.enabled = false;
        Build2DCam.GetComponent<CameraBuildMode>().enabled = false;

        Build3DCam.GetComponent<BuildMode3DCam>().enabled = true;
        Build3DCam.GetComponentInChildren<Camera>().enabled = true;
    }
}
