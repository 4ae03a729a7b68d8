/*
 * Fills a stats panel from an object's Details (image, cost, daily expenses) and sets
 * EditMode.hovering while the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectStatsBuild : MonoBehaviour
{
    public GameObject showQualityPanel;
    bool isHover;

    public void ShowStats(GameObject info)
    {
        EditMode.hovering = true;
        showQualityPanel.SetActive(true);
        // The panel's children must stay in this order: image at 0, cost text at 1, expenses text
        // at 2.
        showQualityPanel.transform.GetChild(0).GetComponent<Image>().sprite = info.GetComponent<Details>().spriteStatsImg;
        showQualityPanel.transform.GetChild(1).GetComponent<Text>().text = "Cost: $" + info.GetComponent<Details>().costOfObj;
        showQualityPanel.transform.GetChild(2).GetComponent<Text>().text = "Expenses: $" + info.GetComponent<Details>().expensesPerDay + "/day";
    }

    public void HideStats()
    {
        EditMode.hovering = false;
        showQualityPanel.SetActive(false);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
