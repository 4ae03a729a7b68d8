/*
 * Shows a detailed text report for one of the last three recorded days, chosen by a dropdown.
 * Option 0 is the newest day, 1 the one before it, and 2 the oldest. GetInfo maps the option to a
 * Week slot according to how full the rolling buffer in FinancialInformation.WeekInfo is.
 * UpdateText then formats that day and resets the scrollbar.
 */
using UnityEngine;
using UnityEngine.UI;


public class FinancialPage : MonoBehaviour
{
    public Dropdown list;
    public Scrollbar bar;
    public Text info;
    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartPage()
    {
        // Resets the dropdown to the newest day before rendering it.
        list.value = 0;
        GetInfo();
    }

    public void GetInfo()
    {
        // Once three or more days exist, the newest is in Week[2], and day numbers count back from
        // DayCount: with DayCount 7, option 1 shows Week[1] as Day 6.
        if (FinancialInformation.FinancialInfo.DayCount >= 3)
        {
            switch (list.value)
            {
                case 0: { UpdateText(FinancialInformation.FinancialInfo.Week[2], FinancialInformation.FinancialInfo.DayCount); } break;
                case 1: { UpdateText(FinancialInformation.FinancialInfo.Week[1], FinancialInformation.FinancialInfo.DayCount - 1); } break;
                case 2: { UpdateText(FinancialInformation.FinancialInfo.Week[0], FinancialInformation.FinancialInfo.DayCount - 2); } break;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount == 2)
        {
            switch (list.value)
            {
                case 0: { UpdateText(FinancialInformation.FinancialInfo.Week[1], FinancialInformation.FinancialInfo.DayCount); } break;
                case 1: { UpdateText(FinancialInformation.FinancialInfo.Week[0], FinancialInformation.FinancialInfo.DayCount - 1); } break;
                // Options past the stored days clear the text. With DayCount 0, no branch runs and
                // the old text stays.
                case 2: { info.text = string.Empty; } break;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount == 1)
        {
            if (list.value == 0)
            {
                UpdateText(FinancialInformation.FinancialInfo.Week[0], FinancialInformation.FinancialInfo.DayCount);
            }
            else
            {
                info.text = string.Empty;
            }
        }
    }

    private void UpdateText(FinancialInformation.DayInfo day, int currday)
    {
        string txt = "Day " + currday.ToString() + "\n";
        // Money as captured when the snapshot was taken.
        txt += "\tInitial Amount: " + day.Money.ToString("C") + "\n\n";
        txt += "Profit: " + day.Profit.ToString("C") + "\n";
        txt += "\t\t- Income: " + day.Income.ToString("C") + "\n";
        txt += "\t\t- Tips: " + day.Tips.ToString("C") + "\n";
        txt += "\n\n";
        // Expenses are negated so the currency format shows them as negative amounts.
        txt += "Expenses: " + (-day.Expenses).ToString("C") + "\n";
        txt += "\t\t- Salary: " + (-day.Salary).ToString("C") + "\n";
        txt += "\t\t- Maintenance: " + (-day.Maintance).ToString("C") + "\n";
        txt += "\t\t- Miscellaneous: " + (-day.Others).ToString("C") + "\n\n";
        // The first figure is live shop money, not the stored day; the second is profit minus
        // expenses.
        txt += "Total: " + ShopStats.OverallInfo.Money.ToString("C") + ", " + (day.Profit - day.Expenses).ToString("C") + "\n";

        info.text = txt;

        // Sets the scrollbar to 1, the end of its 0 to 1 range, so each new report starts from the
        // same position.
        bar.value = 1;
    }
}
