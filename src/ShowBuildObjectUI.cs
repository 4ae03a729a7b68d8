/*
 * While this item's toggle is on and the player is on myLevel, it lights every object on myLayer
 * by turning on emission and shows the item at 0.7 scale. Otherwise the item is hidden at scale 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;

public class ShowBuildObjectUI : MonoBehaviour
{
    public Toggle myToggle;
    public int myLevel;
    public int myLayer;
    /// <summary>
    /// Set once a highlight has been applied, so the scan that turns emission off runs only once
    /// after deselection, not on every frame.
    /// </summary>
    private bool justSelected;
    void Start()
    {
        justSelected = false;
    }

    public void isHovering()
    {
        EditMode.hovering = true;
    }

    public void exitHovering()
    {
        EditMode.hovering = false;
    }

    void Update()
    {
        if (myToggle.isOn == true && StoreExpansion.CurrentLevel == myLevel)
        {
            GameObject[] objs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach(GameObject go in objs)
            {
                if(go.layer == myLayer)
                {
                    go.gameObject.GetComponentInChildren<Renderer>().material.EnableKeyword("_EMISSION");
                }
                // Set inside the loop, so it becomes true whenever the scene holds any object.
                justSelected = true;
            }
            transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }
        else
        {
            if(justSelected == true)
            {
                GameObject[] objs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
                foreach (GameObject go in objs)
                {
                    if (go.layer == myLayer)
                    {
                        go.gameObject.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
                    }
                }
                justSelected = false;
            }
            transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
        }
    }
}
