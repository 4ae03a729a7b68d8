/*
 * Shows the current customer count against the number of computer sets, found through three tags,
 * and tints the text by how full the shop is.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerUI : MonoBehaviour
{
    public Text txt;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        ShowTotalCustomers();
    }

    void ShowTotalCustomers()
    {
        txt.text = CustomerFactory.totalcustomers.ToString() + "/" + (GameObject.FindGameObjectsWithTag("PoorComSet").Length +
                                            GameObject.FindGameObjectsWithTag("AvgComSet").Length +
                                            GameObject.FindGameObjectsWithTag("BestComSet").Length).ToString();
        // Occupancy above 0.8 turns the text red and above 0.5 yellow, both strict: 9 customers on
        // 10 sets gives 0.9, red, and 5 on 10 gives exactly 0.5, white. With no sets, the float
        // division gives infinity (red) when there are customers and NaN (white) when there are
        // none.
        var occupancy = (float)CustomerFactory.totalcustomers / (float)
                                        (GameObject.FindGameObjectsWithTag("PoorComSet").Length +
                                            GameObject.FindGameObjectsWithTag("AvgComSet").Length +
                                            GameObject.FindGameObjectsWithTag("BestComSet").Length);
        if (occupancy > 0.8f)
        {
            txt.color = Color.red;
        }
        else if (occupancy > 0.5f)
        {
            txt.color = Color.yellow;
        }
        else
        {
            txt.color = Color.white;
        }
    }

    /// <summary>
    /// Uses the same thresholds, but tints the RawImage of the object named CustomerInfo under the
    /// text's parent.
    /// </summary>
    void UpdateOverallFeedback()
    {
        var occupancy = (float)CustomerFactory.totalcustomers / (float)
                                        (GameObject.FindGameObjectsWithTag("PoorComSet").Length +
                                            GameObject.FindGameObjectsWithTag("AvgComSet").Length +
                                            GameObject.FindGameObjectsWithTag("BestComSet").Length);
        if (occupancy > 0.8f)
        {
            txt.gameObject.transform.parent.transform.Find("CustomerInfo").GetComponent<RawImage>().color = Color.red;
        }
        else if (occupancy > 0.5f)
        {
            txt.gameObject.transform.parent.transform.Find("CustomerInfo").GetComponent<RawImage>().color = Color.yellow;
        }
        else
        {
            txt.gameObject.transform.parent.transform.Find("CustomerInfo").GetComponent<RawImage>().color = Color.white;
        }
    }
}
