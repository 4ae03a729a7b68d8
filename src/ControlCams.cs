/*
 * Switches the cameras tagged "CCTV", found once in Start, between a split view and a single
 * full-screen view. maxCam saves the chosen camera's viewport rect in currRect, stretches that
 * camera to the whole screen and turns the others off. minCam turns every camera back on and
 * restores the saved rect, so a maximized camera must be minimized before another one is
 * maximized.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlCams : MonoBehaviour
{
    GameObject[] allCCTV;
    Rect currRect;
    bool isMaximized;
    public GameObject maximizeBtn;
    public GameObject nextCamBtn;
    int currCam;

    void Start()
    {
        allCCTV = GameObject.FindGameObjectsWithTag("CCTV");
    }

    /// <summary>
    /// The current camera is restored before maxCam overwrites currRect. Past the last camera it
    /// wraps around: with three cameras and currCam 2, camera 0 is shown.
    /// </summary>
    public void nextCam()
    {
        minCam(currCam);
        if (currCam+1 < allCCTV.Length)
        {
            maxCam(currCam + 1);
        }
        else
        {
            maxCam(0);
        }
    }
    public void minCam(int camNo)
    {
        foreach(GameObject cctv in allCCTV)
        {
            cctv.GetComponent<Camera>().enabled = true;
        }

        maximizeBtn.GetComponentInChildren<Text>().text = "+";
        nextCamBtn.SetActive(false);
        isMaximized = false;
        allCCTV[camNo].GetComponent<Camera>().rect = new Rect(currRect);
    }
    public void maxCam(int camNo)
    {
        currCam = camNo;
        foreach (GameObject cctv in allCCTV)
        {
            cctv.GetComponent<Camera>().enabled = false;
        }
        allCCTV[camNo].GetComponent<Camera>().enabled = true;

        maximizeBtn.GetComponentInChildren<Text>().text = "-";
        nextCamBtn.SetActive(true);
        isMaximized = true;
        currRect = new Rect(allCCTV[camNo].GetComponent<Camera>().rect);
        allCCTV[camNo].GetComponent<Camera>().rect = new Rect(new Vector2(0.0f, 0.0f), new Vector2(1.0f, 1.0f));
    }
    public void maximizeCam(int camNo)
    {
        if(isMaximized == true)
        {
            minCam(currCam);
        }
        else
        {
            maxCam(camNo);
        }
    }

    void Update()
    {
        
    }
}
