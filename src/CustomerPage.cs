/*
 * Fills a customer-statistics panel. ShowCustomerStats writes today's totals from
 * FinancialInformation into Info, then refreshes a table with one row per GameObject in Days.
 * UpdateEachDay labels each row and copies counts from FinancialInformation.FinancialInfo.Week by
 * row index. While no day has been counted, it hands off to UpdateInitialEachDay, which blanks
 * every cell with "-". The caption handlers send fixed text to a FinancialInfoPerDay component on
 * the same GameObject. Days is filled in Start, so the table methods rely on Start having run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomerPage : MonoBehaviour
{
    public GameObject Day1;
    public GameObject Day2;
    public GameObject Day3;
    public GameObject Day4;
    public GameObject Day5;
    public GameObject Day6;
    public GameObject Day7;

	/// <summary>
	/// Rows in display order, where the last entry gets the highest day number. Each row needs
	/// direct children named DayTxt, HappyTxt, ContentTxt, UnhappyTxt, TotalTxt, HungryTxt,
	/// UrgentTxt and NoSeatTxt, each with a Text. Transform.Find returns null for a missing child,
	/// and the lookups below then throw.
	/// </summary>
	public GameObject[] Days;
	
	public Text Info;
	
    // Start is called before the first frame update
    void Start()
    {
        // Only Day1 to Day3 go into the table, so Days.Length is 3 and the loops below visit three
        // rows.
        Days = new GameObject[]{Day1, Day2, Day3,};
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShowInfo(string txt)
    {
        // GetComponent looks only on this GameObject; without a FinancialInfoPerDay there, this
        // call throws a NullReferenceException.
        GetComponent<FinancialInfoPerDay>().UpdateNewInfo(txt);
    }

    /// <summary>
    /// Puts "-" in every cell of every row; UpdateEachDay uses it while DayCount is 0.
    /// </summary>
    public void UpdateInitialEachDay()
    {
        for (int i = Days.Length-1, day = FinancialInformation.FinancialInfo.DayCount; i >= 0; i--, day--)
        {
			
            GameObject happy = Days[i].transform.Find("HappyTxt").gameObject;
            GameObject content = Days[i].transform.Find("ContentTxt").gameObject;
            GameObject unhappy = Days[i].transform.Find("UnhappyTxt").gameObject;
            GameObject total = Days[i].transform.Find("TotalTxt").gameObject;
			
            Days[i].transform.Find("DayTxt").GetComponent<Text>().text = "-";
            happy.GetComponent<Text>().text = total.GetComponent<Text>().text = unhappy.GetComponent<Text>().text = content.GetComponent<Text>().text = "-";
            Days[i].transform.Find("HungryTxt").GetComponent<Text>().text = Days[i].transform.Find("UrgentTxt").GetComponent<Text>().text = Days[i].transform.Find("NoSeatTxt").GetComponent<Text>().text = "-";
			
			

        }

    }
    public void UpdateEachDay()
    {

        // With DayCount 0 there is nothing to show, so the rows are blanked and the method stops.
        if(FinancialInformation.FinancialInfo.DayCount == 0) {UpdateInitialEachDay(); return;}
        // i walks the rows from last to first while day counts down from DayCount, so the last row
        // gets the current day.
        for(int i = Days.Length-1, day = FinancialInformation.FinancialInfo.DayCount; i >= 0; i--, day--)
        {
			
            GameObject happy = Days[i].transform.Find("HappyTxt").gameObject;
            GameObject content = Days[i].transform.Find("ContentTxt").gameObject;
            GameObject unhappy = Days[i].transform.Find("UnhappyTxt").gameObject;
            GameObject total = Days[i].transform.Find("TotalTxt").gameObject;
			
            GameObject hungry = Days[i].transform.Find("HungryTxt").gameObject;
            GameObject urgent = Days[i].transform.Find("UrgentTxt").gameObject;
            GameObject noseat = Days[i].transform.Find("NoSeatTxt").gameObject;
			
			// Past day 3 each row shows its own day number: with DayCount 5, rows 2, 1 and 0 read
			// Day 5, Day 4 and Day 3.
			if(FinancialInformation.FinancialInfo.DayCount > 3)
			{
				 Days[i].transform.Find("DayTxt").GetComponent<Text>().text = "Day " + day.ToString();
			}
			else
			{
				// For the first three days, row i is labelled Day i+1 only if that day has been
				// reached. With DayCount 2, rows 0 and 1 read Day 1 and Day 2, and row 2 reads
				// "-".
				Days[i].transform.Find("DayTxt").GetComponent<Text>().text = ((i % 3) + 1 <= FinancialInformation.FinancialInfo.DayCount) ? "Day " + (((i % 7)) + 1).ToString() : "-";
			}
            
            // The label decides the rest of the row: a "-" label blanks every count, otherwise
            // counts come from Week at the same index i as the row.
            if(Days[i].transform.Find("DayTxt").GetComponent<Text>().text == "-"){
                noseat.GetComponent<Text>().text = hungry.GetComponent<Text>().text = urgent.GetComponent<Text>().text = happy.GetComponent<Text>().text = total.GetComponent<Text>().text = unhappy.GetComponent<Text>().text = content.GetComponent<Text>().text = "-";
            }
            else
            {
                happy.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].Happy.ToString();
                content.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].Content.ToString();
                unhappy.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].Unhappy.ToString();
                total.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].Visits.ToString();
				
				hungry.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].NotEaten.ToString();
                urgent.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].NotPee.ToString();
                noseat.GetComponent<Text>().text = FinancialInformation.FinancialInfo.Week[i].NotGaming.ToString();
				
            }
            
        }

    }

    /// <summary>
    /// Each caption handler passes one fixed string through ShowInfo.
    /// </summary>
    public void HappyImage()
    {
        ShowInfo("Happy Customers.");
    }
    public void ContentImage()
    {
        ShowInfo("Content Customers.");
    }
    public void UnhappyImage()
    {
        ShowInfo("Unhappy Customers.");
    }
    public void TotalVisit()
    {
        ShowInfo("Total Visits.");
    }
	
	public void HungryImage()
    {
        ShowInfo("Unhappy Hungry Customers.");
    }
    public void UrgentImage()
    {
        ShowInfo("Insufficient Toilet.");
    }
    public void NoSeatImage()
    {
        ShowInfo("Insufficient Gaming Seats.");
    }

    public void ShowCustomerStats(){
        // Tips use the "C" format, so symbol and decimals follow the current culture; the day
        // table is refreshed after the summary text is set.
        Info.text = "Today (Day " + FinancialInformation.FinancialInfo.DayCount.ToString() + ") : " + "Happy Customers: " + FinancialInformation.Today.Happy.ToString()+", Content Customers: "+ FinancialInformation.Today.Content.ToString()+", Unhappy Customers: " + FinancialInformation.Today.Unhappy.ToString() +". Total Visits: " +FinancialInformation.Today.Visits.ToString()+". Tips Earn:"+ FinancialInformation.Today.Tips.ToString("C")+ ".";
		UpdateEachDay();
    }

}
