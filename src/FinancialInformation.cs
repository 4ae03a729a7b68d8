/*
 * Keeps the shop's recent financial history and drives the statistics panel. WeekInfo holds the
 * last three daily DayInfo snapshots in a rolling buffer. Each AddInDay call builds a snapshot
 * from ShopStats.OverallInfo.DailyStats and counts of tagged scene objects. The same pass raises
 * the static record highs and sets the static Today. The MonoBehaviour writes the summary text and
 * the scale label, and scales the three day bar groups in Days against the largest record. Page1
 * to Page5 switch among five pages through UpdateBtn and the static Current. Other scripts read
 * FinancialInfo and Today statically.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinancialInformation : MonoBehaviour
{
    /// <summary>
    /// Record highs start at 0 and are only ever raised in EditInfo, so negative values never
    /// become a record; Awake does not reset them.
    /// </summary>
    private static double HighestProfit = 0;
    private static double HighestExpenses = 0;
    private static double HighestIncome = 0;
    private static double HighestAmount = 0;

    private static int HighestHappy = 0;
    private static int HighestVisit = 0;
    public GameObject MainPage;
    public GameObject MoreInfo;
    public GameObject EmployeePage;
    public GameObject ObjectPage;
    public GameObject CustomerPage;

    public Button p1;
    public Button p2;
    public Button p3;
    public Button p4;
    public Button p5;

    /// <summary>
    /// Days[i] shows Week[i]; Awake fills it with Day1 to Day3 only, matching the three Week slots.
    /// </summary>
    public static GameObject[] Days;
    public GameObject Day1;
    public GameObject Day2;
    public GameObject Day3;
    public GameObject Day4;
    public GameObject Day5;
    public GameObject Day6;
    public GameObject Day7;
    public Text MainPageInfo;
    public Text MainMaxTxt;
    public GameObject FinancialPages;
    public struct WeekInfo
    {
        public DayInfo[] Week;
        public int DayCount;
        /// <summary>
        /// The parameter is ignored; calling this constructor is what allocates the three-slot Week
        /// array.
        /// </summary>
        public WeekInfo(int i = 0)
        {
            Week = new DayInfo[3];
            DayCount = 0;
        }

        private int FindTotalItemType(string item)
        {
            return GameObject.FindGameObjectsWithTag(item).Length;
        }
        /// <summary>
        /// The snapshot is stored at slot DayCount before the increment, so after the first call
        /// Week[0] is filled and DayCount is 1.
        /// </summary>
        public void AddInDay()
        {
            UpdateDayInfo(AddInfo());
            DayCount++;
        }

        /// <summary>
        /// Overwrites the money, staff, equipment and customer fields of the given snapshot from
        /// the current daily stats. It also updates the static highs and Today as side effects.
        /// </summary>
        public DayInfo EditInfo(DayInfo newinfo)
        {
            newinfo.Expenses = ShopStats.OverallInfo.DailyStats.GetTotalSpent();
            newinfo.Income = ShopStats.OverallInfo.DailyStats.Earn;
            // Profit is income minus expenses, e.g. 500 - 320 = 180; Earn is then a copy of it.
            newinfo.Profit = newinfo.Income - newinfo.Expenses;
            newinfo.Money = ShopStats.OverallInfo.Money;

            if (newinfo.Profit > HighestProfit) { HighestProfit = newinfo.Profit; }
            if (newinfo.Income > HighestIncome) { HighestIncome = newinfo.Income; }
            if (newinfo.Expenses > HighestExpenses) { HighestExpenses = newinfo.Expenses; }
            if (newinfo.Money > HighestAmount) { HighestAmount = newinfo.Money; }

            newinfo.Salary = ShopStats.OverallInfo.DailyStats.SalaryCost;
            newinfo.Maintance = ShopStats.OverallInfo.DailyStats.MaintainCost;
            newinfo.Others = ShopStats.OverallInfo.DailyStats.OtherCost;
            newinfo.Tips = ShopStats.OverallInfo.DailyStats.TipsEarn;
            newinfo.Earn = newinfo.Profit;

            newinfo.totaltech = FindTotalItemType("Technician");
            // Waiter and cleaner counts are not filled here, so for a fresh DayInfo from AddInfo
            // they stay 0 and the total equals totaltech.
            newinfo.totalemployees = newinfo.totaltech + newinfo.totalwaiter + newinfo.totalcleaner;
            newinfo.totalsalary = newinfo.Salary;
            newinfo.totalcomps = FindTotalItemType("PoorComSet") + FindTotalItemType("AvgComSet") + FindTotalItemType("BestComSet");
            // Weights of 5, 7 and 10 per set: 2 poor, 1 average and 1 best give 10 + 7 + 10 = 27.
            newinfo.compcost = FindTotalItemType("PoorComSet") * 5;
            newinfo.compcost += FindTotalItemType("AvgComSet") * 7;
            newinfo.compcost += FindTotalItemType("BestComSet") * 10;


            //Get Customers
            newinfo.Happy = ShopStats.OverallInfo.DailyStats.CustomerHappy;
            newinfo.Content = ShopStats.OverallInfo.DailyStats.CustomerContent;
            newinfo.Unhappy = ShopStats.OverallInfo.DailyStats.CustomerUnhappy;
            // Visits counts only the three mood groups; hungry, urgent and no-seat counts are
            // stored separately and not added.
            newinfo.Visits = newinfo.Happy + newinfo.Content + newinfo.Unhappy;
            newinfo.NotEaten = ShopStats.OverallInfo.DailyStats.CustomerHungry;
            newinfo.NotPee = ShopStats.OverallInfo.DailyStats.CustomerUrgent;
            newinfo.NotGaming = ShopStats.OverallInfo.DailyStats.CustomerNoSeat;

            if (newinfo.Happy > HighestHappy) { HighestHappy = newinfo.Happy; }
            if (newinfo.Visits > HighestVisit) { HighestVisit = newinfo.Visits; }

            // Today receives a copy of the struct, so later edits to newinfo do not reach it.
            Today = newinfo;

            return newinfo;
        }
        private DayInfo AddInfo()
        {
            DayInfo newinfo = new DayInfo();
            newinfo = EditInfo(newinfo);

            return newinfo;
        }

        /// <summary>
        /// The first three days fill slots 0 to 2. After that every entry shifts left, dropping the
        /// oldest, and the newest lands in slot 2: {d1,d2,d3} becomes {d2,d3,d4}.
        /// </summary>
        private void UpdateDayInfo(DayInfo info)
        {
            if (DayCount < 3)
            {
                Week[DayCount] = info;
            }
            else
            {
                for (int i = 1; i < Week.Length; i++)
                {
                    Week[i - 1] = Week[i];
                }

                Week[Week.Length - 1] = info;
            }
        }
    }

    public struct DayInfo
    {
        public double Profit;
        public double Money;
        public double Income;
        public double Expenses;
        public double Salary;
        public double Maintance;
        public double Tips;
        public double Earn;
        public double Others;

        public int totalemployees;
        public int totaltech;
        public int totalcleaner;
        public int totalwaiter;
        public double totalsalary;
        public int totalcomps;
        public int totaltables;
        public int totaltoliet;

        public double compcost;
        public double tablecost;
        public double tolietcost;

        public int Visits;
        public int Happy;
        public int Content;
        public int Unhappy;
        public int NotEaten;
        public int NotPee;
        public int NotGaming;
    }

    /// <summary>
    /// Each value maps to a button and page in GetPageLink.
    /// </summary>
    public enum StatsPageNo
    {
        one = 0,
        two = 1,
        three = 2,
        four = 3,
        five = 4
    }

    /// <summary>
    /// Defaults to one, the main page.
    /// </summary>
    public static StatsPageNo Current;

    void Awake()
    {
        // This assignment is what gives Week an array: the static initializer below uses new
        // WeekInfo(), which on a struct skips the constructor and leaves Week null.
        FinancialInfo = new WeekInfo(0);
        Days = new GameObject[] { Day1, Day2, Day3 };
    }

    public static DayInfo Today;   
    public static WeekInfo FinancialInfo = new WeekInfo(); //Per Day
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void InitialStatistics()
    {
        MainPage.SetActive(true);
        p1.enabled = false;
        p1.GetComponent<Image>().color = Color.grey;
        // DayCount is the number of recorded days; Money Left here uses live shop money, while
        // ShowStatistics uses the stored Today.Money.
        MainPageInfo.text = "Today(Day " + FinancialInfo.DayCount.ToString() + "): Income = " + Today.Income.ToString("C") + ", Expenses = " + Today.Expenses.ToString("C") + ", Money Left = " + ShopStats.OverallInfo.Money.ToString("C") + " (" + (Today.Income - Today.Expenses).ToString("C") + ")";
        // The largest of the four record highs labels the top of the bar chart.
        double max = HighestIncome > HighestProfit ? HighestIncome : HighestProfit;
        max = max > HighestAmount ? max : HighestAmount;
        max = max > HighestExpenses ? max : HighestExpenses;
        MainMaxTxt.text = max.ToString("C");
        UpdateInitialDay();
    }

    public void ShowStatistics()
    {
        if (FinancialPages.activeSelf == false) { FinancialPages.SetActive(true); }

        MoreInfo.SetActive(false);
        EmployeePage.SetActive(false);
        CustomerPage.SetActive(false);
        MoreInfo.SetActive(false);
        // Releases the button and page of whatever Current was before locking page one.
        UpdateBtn(StatsPageNo.one);
        MainPage.SetActive(true);
        p1.enabled = false;
        p1.GetComponent<Image>().color = Color.grey;

        MainPageInfo.text = "Today(Day "+ FinancialInfo.DayCount.ToString() + "): Income = " + Today.Income.ToString("C") + ", Expenses = " + Today.Expenses.ToString("C") + ", Money Left = " + Today.Money.ToString("C") + " "+  (Today.Income - Today.Expenses).ToString("C");
        double max = HighestIncome > HighestProfit ? HighestIncome : HighestProfit;
        max = max > HighestAmount ? max : HighestAmount;
        max = max > HighestExpenses ? max : HighestExpenses;
        MainMaxTxt.text = max.ToString("C");
    }

    public void HideAllStats()
    {
        // Re-enables the current page's button and hides its page before hiding the whole panel;
        // Current stays as it was.
        EnableBtn();
        FinancialPages.SetActive(false);
    }

    public void GetBackStatistics()
    {
        FinancialPages.SetActive(true);
        ShowStatistics();
    }

    public void UpdateInitialDay()
    {
        // Clears all three day groups: labels become "-" and every bar is scaled to zero.
        for (int i = Days.Length - 1, totday = FinancialInfo.DayCount; i >= 0; i--, totday--)
        {
            var Income = Days[i].transform.Find("IncomeBar").gameObject;
            var Expenses = Days[i].transform.Find("ExpensesBar").gameObject;
            var Money = Days[i].transform.Find("MoneyBar").gameObject;

            Days[i].transform.Find("Text").GetComponent<Text>().text = "-";
            //Cost/Profit Stats
            RectTransform IncomeRect = Income.GetComponent<RectTransform>();
            Vector3 localScale = Vector3.zero;
            Money.GetComponent<RectTransform>().localScale = localScale;
            Expenses.GetComponent<RectTransform>().localScale = localScale;
            IncomeRect.localScale = localScale;

        }
    }

    public void UpdateEachDay()
    {
        // With no recorded day, the blank chart from InitialStatistics is shown instead of bars.
        if (FinancialInfo.DayCount == 0)
        {
            InitialStatistics();
            return;
        }

        for (int i = Days.Length - 1, totday = FinancialInfo.DayCount; i >= 0; i--, totday--)
        {
            var Income = Days[i].transform.Find("IncomeBar").gameObject;
            var Expenses = Days[i].transform.Find("ExpensesBar").gameObject;
            var Money = Days[i].transform.Find("MoneyBar").gameObject;

            // After three days, labels count back from DayCount: with DayCount 5 the slots read 3,
            // 4, 5. Before that, slot i reads i + 1 only if that day exists, so DayCount 2 gives
            // "1", "2", "-".
            if (FinancialInfo.DayCount > 3)
            {
                Days[i].transform.Find("Text").GetComponent<Text>().text = totday.ToString();
            }
            else
            {
                Days[i].transform.Find("Text").GetComponent<Text>().text = (i % 3) + 1 <= FinancialInfo.DayCount ? ((i % 3) + 1).ToString() : "-";
            }

            //Cost/Profit Stats
            double max = HighestIncome > HighestProfit ? HighestIncome : HighestProfit;
            max = max > HighestAmount ? max : HighestAmount;
            max = max > HighestExpenses ? max : HighestExpenses;

           
            float value = 0;

            // Each bar's height is its value over the largest record, with negatives clamped to 0;
            // income 300 against a max of 600 gives 0.5. Stored days also raised the highs, so
            // their values do not exceed max.
            value = (float)(FinancialInfo.Week[i].Income / max);
            Income.GetComponent<RectTransform>().localScale = new Vector3(1, value < 0 ? 0 : value, 1);


            value = (float)(FinancialInfo.Week[i].Expenses / max);
            Expenses.GetComponent<RectTransform>().localScale = new Vector3(1, value < 0 ? 0 : value, 1);


            value = (float)(FinancialInfo.Week[i].Money / max);
            Money.GetComponent<RectTransform>().localScale = new Vector3(1, value < 0 ? 0 : value, 1);
        }
    }

    public struct FinanceLink
    {
        public Button btn;
        public GameObject page;
    }
    /// <summary>
    /// A Current outside the five values leaves both link fields null.
    /// </summary>
    private FinanceLink GetPageLink()
    {
        FinanceLink link = new FinanceLink();
        switch (Current)
        {
            case StatsPageNo.one: { link.btn = p1; link.page = MainPage; }break;
            case StatsPageNo.two: { link.btn = p2; link.page = MoreInfo; }break;
            case StatsPageNo.three: { link.btn = p3; link.page = ObjectPage; }break;
            case StatsPageNo.four: { link.btn = p4; link.page = EmployeePage; }break;
            case StatsPageNo.five: { link.btn = p5; link.page = CustomerPage; }break;
        }
        return link;
    }

    public void EnableBtn()
    {
        BtnEnable(GetPageLink());
    }

    private void BtnEnable(FinanceLink info)
    {
        info.btn.enabled = true;
        info.btn.GetComponent<Image>().color = Color.white;
        info.page.SetActive(false);
    }

    private void DisableBtnAndShowInfo(FinanceLink info)
    {
        info.btn.enabled = false;
        info.btn.GetComponent<Image>().color = Color.grey;
        info.page.SetActive(true);
    }

    public void Page1()
    {
        UpdateBtn(StatsPageNo.one);
    }

    public void Page2()
    {
        UpdateBtn(StatsPageNo.two);
    }
    public void Page3()
    {
        UpdateBtn(StatsPageNo.three);
    }
    public void Page4()
    {
        UpdateBtn(StatsPageNo.four);
    }
    public void Page5()
    {
        UpdateBtn(StatsPageNo.five);
    }

    /// <summary>
    /// Order matters: the old page is released with the old Current, then Current changes and the
    /// new page is locked. From two, Page4 re-enables p2 and hides MoreInfo, then greys p4 and
    /// shows EmployeePage.
    /// </summary>
    public void UpdateBtn(StatsPageNo page)
    {
        BtnEnable(GetPageLink());
        Current = page;
        DisableBtnAndShowInfo(GetPageLink());
    }
}
