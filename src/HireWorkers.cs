/*
 * Hires janitors, waiters and technicians for 1000 each, charging ShopStats only if money would
 * not fall below zero, and places each new worker in a row.
 */
using UnityEngine;
using UnityEngine.UI;

public class HireWorkers : MonoBehaviour
{
    public GameObject comScreenUI;
    public GameObject progScreenUI;
    public GameObject janitorObj;
    public GameObject waiterObj;
    public GameObject technicianObj;
    public GameObject shopStats;
    /// <summary>
    /// Private per-role hire counts, used only to space new workers along x.
    /// </summary>
    int t, j, w;

    public void OpenHireProgram()
    {
        // Hide the com UI
        comScreenUI.SetActive(false);
        // Show the prog UI
        progScreenUI.SetActive(true);
    }
    // Start is called before the first frame update
    void Start()
    {
        t = j = w = 0;
    }

    public void AddJanitor()
    {
        // Money of exactly 1000 is enough to hire, since the check allows reaching zero.
        if (ShopStats.OverallInfo.Money - 1000.0f >= 0)
        {
            shopStats.GetComponent<ShopStats>().Expenses(1000.0f, false);
            // Each hire stands 2 units left of the one before: the third janitor (j is 2) appears
            // at x 4, z 4. Waiters use z 10 and technicians z 7.
            Instantiate(janitorObj, new Vector3(8f - (2 * j), 0f, 4f), Quaternion.identity);
            j += 1;
        }
    }

    public void AddWaiter()
    {
        if (ShopStats.OverallInfo.Money - 1000.0f >= 0)
        {
            shopStats.GetComponent<ShopStats>().Expenses(1000.0f, false);
            Instantiate(waiterObj, new Vector3(8f - (2 * w), 0f, 10f), Quaternion.identity);
            w += 1;
        }
    }
    public void AddTechnician()
    {
        if (ShopStats.OverallInfo.Money - 1000.0f >= 0)
        {
            Instantiate(technicianObj, new Vector3(8f - (2 * t), 0f, 7f), Quaternion.identity);
            shopStats.GetComponent<ShopStats>().Expenses(1000.0f, false);
            t += 1;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
