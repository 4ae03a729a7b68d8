using UnityEngine;
using UnityEngine.UI;

public class TimelineController : MonoBehaviour {

    public Text Date;
    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        UpdateDate();
    }

    /// <summary>
    /// Days run in 28-day cycles: day 28 shows "Day 28", and day 29 shows "Day 1" because 29 % 28
    /// is 1. Days up to zero show only the year.
    /// </summary>
    public void UpdateDate()
    {
        Date.text = "Yr "+ ShopStats.StatsofGame.Year;
        if(FinancialInformation.FinancialInfo.DayCount > 0)
        {
            if(FinancialInformation.FinancialInfo.DayCount / 28 > 0 && FinancialInformation.FinancialInfo.DayCount % 28 == 0)
            {
                Date.text += ", Day 28";
            }
            else
            Date.text += ", Day " + (FinancialInformation.FinancialInfo.DayCount % 28).ToString();
        }
       
    }
}
