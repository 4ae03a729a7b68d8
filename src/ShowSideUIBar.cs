/*
 * Runs the day-time side panel: it slides the panel in and out and uses the CCTV toggle to switch
 * between manager view and CCTV view. In CCTV view only the camera group for the player's floor
 * (PlayerMovement.m_level 0 to 2) is active. AllCams holds that group's cameras, which nextTwoCams
 * and prevTwoCams page across the screen in slots of 0.475. UnlockCCTV switches on a floor's four
 * cameras when it is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowSideUIBar : MonoBehaviour
{
    private bool isShown;
    public GameObject panel;
    public Toggle CCTVToggle;
    public GameObject NotAvailable;
    public Camera PlayerMoveCam;
    public GameObject cctvCamsL1;
    public GameObject cctvCamsL2;
    public GameObject cctvCamsL3;
    public GameObject progScreenUI;
    public GameObject showObj;
    /// <summary>
    /// The cameras the paging buttons move; refilled by Start, UnlockCCTV, ChangeToCCTVMode and
    /// every Update in CCTV mode.
    /// </summary>
    Camera[] AllCams;
    /// <summary>
    /// Static, so it is shared by every instance; it records whether CCTV view is active so that
    /// Update acts only when the toggle changes.
    /// </summary>
    public static bool CCTVMode;

    void Start()
    {
        CCTVMode = false;
        isShown = false;
        // GetComponentsInChildren skips inactive cameras by default, so an empty result means no
        // level-1 camera is on yet and CCTV stays unavailable.
        AllCams = cctvCamsL1.GetComponentsInChildren<Camera>();
        if(AllCams.Length < 1)
        {
            CCTVToggle.interactable = false;
            NotAvailable.SetActive(true);
        }
        else
        {
            CCTVToggle.interactable = true;
            NotAvailable.SetActive(false);
        }
    }

    /// <summary>
    /// Turns on the four CCTV cameras of the given level the first time it is unlocked. AllCams,
    /// which the paging buttons move, is read again from the shown floor's cameras in CCTV mode.
    /// </summary>
    public void UnlockCCTV(int level)
    {
        if (level == 1)
        {
            // Only active cameras count here too, so the four children are switched on only when
            // none is active, and a floor with running cameras is left alone. The group needs at
            // least four children.
            AllCams = cctvCamsL1.GetComponentsInChildren<Camera>();
            if (AllCams.Length < 1)
            {
                cctvCamsL1.transform.GetChild(0).gameObject.SetActive(true);
                cctvCamsL1.transform.GetChild(1).gameObject.SetActive(true);
                cctvCamsL1.transform.GetChild(2).gameObject.SetActive(true);
                cctvCamsL1.transform.GetChild(3).gameObject.SetActive(true);
                CCTVToggle.interactable = true;
                NotAvailable.SetActive(false);
            }
        }
        if(level == 2)
        {
            AllCams = cctvCamsL2.GetComponentsInChildren<Camera>();
            if (AllCams.Length < 1)
            {
                cctvCamsL2.transform.GetChild(0).gameObject.SetActive(true);
                cctvCamsL2.transform.GetChild(1).gameObject.SetActive(true);
                cctvCamsL2.transform.GetChild(2).gameObject.SetActive(true);
                cctvCamsL2.transform.GetChild(3).gameObject.SetActive(true);
                CCTVToggle.interactable = true;
                NotAvailable.SetActive(false);
            }
        }
        if(level == 3)
        {
            AllCams = cctvCamsL3.GetComponentsInChildren<Camera>();
            if (AllCams.Length < 1)
            {
                cctvCamsL3.transform.GetChild(0).gameObject.SetActive(true);
                cctvCamsL3.transform.GetChild(1).gameObject.SetActive(true);
                cctvCamsL3.transform.GetChild(2).gameObject.SetActive(true);
                cctvCamsL3.transform.GetChild(3).gameObject.SetActive(true);
                CCTVToggle.interactable = true;
                NotAvailable.SetActive(false);
            }
        }
    }
    void Update()
    {
        // CCTV view is entered once, when the toggle turns on; while the toggle stays on, each
        // frame picks the floor group again, so moving between floors swaps the cameras shown.
        if (CCTVToggle.isOn == true)
        {
            if (CCTVMode == false)
            {
                ChangeToCCTVMode();
                CCTVMode = true;
            }
            else
            {
                if(PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 0)
                {
                    cctvCamsL1.SetActive(true);
                }
                else
                {
                    cctvCamsL1.SetActive(false);
                }

                if (PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 1)
                {
                    cctvCamsL2.SetActive(true);
                }
                else
                {
                    cctvCamsL2.SetActive(false);
                }

                if (PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 2)
                {
                    cctvCamsL3.SetActive(true);
                }
                else
                {
                    cctvCamsL3.SetActive(false);
                }
                // m_level indexes the three groups directly, so it must be 0, 1 or 2 here.
                AllCams = new GameObject[] { cctvCamsL1, cctvCamsL2, cctvCamsL3 }[PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level].GetComponentsInChildren<Camera>();
            }
        }
        else
        {
            if (CCTVMode == true)
            {
                ChangeToManagerMode();
                CCTVMode = false;
            }

        }

        // Slides the panel 10 units a frame toward y 0 when shown and toward y 72 when hidden,
        // snapping at the end. From 72 it steps down to 2, then to -8, and is set to 0 on the next
        // frame.
        if (isShown == true) // Showing the panel
        {
            if (panel.transform.localPosition.y > 0f)
            {
                panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y - 10.0f, panel.transform.localPosition.z);
            }
            else
            {
                panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 0f, panel.transform.localPosition.z);
            }
        }
        else // Hiding the Panel
        {
            if (panel.transform.localPosition.y < 72f)
            {
                panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y + 10.0f, panel.transform.localPosition.z);
            }
            else
            {
                panel.transform.localPosition = new Vector3(panel.transform.localPosition.x, 72f, panel.transform.localPosition.z);
            }
        }
    }

    public void OnBar()
    {
        isShown = true;
    }

    public void OffBar()    
    {
        isShown = false;
    }

    public void ShowStatsBar() // Set the bool for controlling panel movement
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

    /// <summary>
    /// The player camera is turned off while CCTV view is up; ChangeToManagerMode turns it back on.
    /// </summary>
    public void ChangeToCCTVMode()
    {
        // Show the prog UI
        progScreenUI.SetActive(true);

        if(PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 0)
        {
            cctvCamsL1.SetActive(true);
        }
        else
        {
            cctvCamsL1.SetActive(false);
        }

        if (PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 1)
        {
            cctvCamsL2.SetActive(true);
        }
        else
        {
            cctvCamsL2.SetActive(false);
        }

        if (PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level == 2)
        {
            cctvCamsL3.SetActive(true);
        }
        else
        {
            cctvCamsL3.SetActive(false);
        }
        AllCams = new GameObject[] { cctvCamsL1, cctvCamsL2, cctvCamsL3 }[PlayerMoveCam.GetComponentInParent<PlayerMovement>().m_level].GetComponentsInChildren<Camera>();

        PlayerMoveCam.enabled = false;
    }
    /// <summary>
    /// Shifts the row of views left by one slot of 0.475; views outside 0 to 1 are disabled so only
    /// on-screen ones render. A floor whose cameras are not unlocked yet has none to move.
    /// </summary>
    public void nextTwoCams()
    {
        if (AllCams.Length < 1)
            return;
        // Only camera 0 moves a slot; the rest are laid out after it at 0.475 steps. From 0.05,
        // 0.525, 1.0 and 1.475, one step gives -0.425, 0.05, 0.525 and 1.0, so view 0 is disabled
        // and a view at x 1.0 still counts as on-screen.
        Rect temp = AllCams[0].rect;
        AllCams[0].rect = new Rect(temp.x - 0.475f, temp.y, temp.width, temp.height);
        temp = AllCams[0].rect;
        for (int i = 0; i < AllCams.Length; i++)
        {
            AllCams[i].rect = new Rect(temp.x + (i * 0.475f), temp.y, temp.width, temp.height);
            if (AllCams[i].rect.x < 0.0f || AllCams[i].rect.x > 1.0f)
            {
                AllCams[i].enabled = false;
            }
            else
            {
                AllCams[i].enabled = true;
            }
        }

        // Starting from 0.05, the row wraps after five steps: view 0 reaches -2.325, is put back
        // at 0.525, and every view but the last is laid out again from there.
        if(AllCams[0].rect.x < -2.30f)
        {
            AllCams[0].rect = new Rect(0.525f, temp.y, temp.width, temp.height);
            AllCams[0].enabled = true;

            temp = AllCams[0].rect;
            for (int i = 0; i < (AllCams.Length - 1); i++)
            {
                AllCams[i].rect = new Rect(temp.x + (i * 0.475f), temp.y, temp.width, temp.height);
            }
        }
    }
    public void prevTwoCams()
    {
        // Every view is enabled and moved right one slot, and one whose x passes 2.425 wraps to
        // 0.05: 2.0 becomes 2.475 and is then set to 0.05.
        foreach (Camera currCam in AllCams)
        {
            Rect temp = currCam.rect;
            currCam.enabled = true;
            currCam.rect = new Rect(temp.x + 0.475f, temp.y, temp.width, temp.height);
            if(currCam.rect.x > 2.425f)
            {
                currCam.rect = new Rect(0.05f, temp.y, temp.width, temp.height);
            }
        }
    }

    /// <summary>
    /// All three floor groups are deactivated, not only the one shown, and control returns to the
    /// player camera.
    /// </summary>
    public void ChangeToManagerMode()
    {
        // Hide the prog UI
        progScreenUI.SetActive(false);
        cctvCamsL1.SetActive(false);
        cctvCamsL2.SetActive(false);
        cctvCamsL3.SetActive(false);
        PlayerMoveCam.enabled = true;
    }
}
