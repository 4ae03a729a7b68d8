/*
 * Runs the cafe's day cycle and money book-keeping, with the clock, money and daily stats held in
 * static structs that other scripts read directly. Each frame, Update advances the in-game clock
 * through the Timer component and refreshes the HUD texts. It also compares the open state with
 * the static Closed flag, so the opening or end-of-day transition runs once. Closing waits until
 * no customers remain, then charges furniture and wages, counts days in debt, records the day and
 * resets the daily counters. Expenses and Profit move money for other scripts, and the
 * spoilt-computer lists built at closing feed ReplaceComp.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopStats : MonoBehaviour
{

    public Text ShopTime;
    public Text Money;
    public Text Weather;
    public Text Unserved;
    public Text DailyStatus;

    public bool Open;
    /// <summary>
    /// Marks whether the current transition has already run. While the shop is open, true means
    /// Update still has to start the day (Awake and OpenCafe set it). While the shop is closed,
    /// false means CloseCafe still has to finish the day.
    /// </summary>
    public static bool Closed;

    /// <summary>
    /// Filled in Awake from the objects tagged Entry; each holds a CustomerFactory whose Create
    /// flag switches spawning on and off.
    /// </summary>
    public GameObject[] CustomerController;

    public GameObject EODUI;
    public GameObject StartUI;

    public enum WorkersSalary
    {
        Technician = 15,
        Cleaner = 5,
        Waiter = 10
    };

    /// <summary>
    /// Furniture tags charged in GetFurnitureExpenses; GetSpoiltComps relies on the order set in
    /// Awake: index 0 average, 1 poor, 2 best.
    /// </summary>
    public string[] FurnitureNames;
    public string[] WorkersNames;

    /// <summary>
    /// Spoilt computers per grade, filled at closing; ReplaceComp uses element 0 and shrinks the
    /// array after each replacement.
    /// </summary>
    public Computer[] BestComps;
    public Computer[] AvgComps;
    public Computer[] PoorComps;

    /// <summary>
    /// Counts kept equal to the lengths of the three spoilt lists, decremented by ReplaceComp as
    /// computers are replaced.
    /// </summary>
    public static int BC;
    public static int AC;
    public static int PC;

    public GameObject UI;
    public Text TempText;
    public Text MoneyTextEffect;
    public Text TrashTxt;

    public GameObject TextSpawnArea;

    public GameObject UIBar;

    public static bool tutorial;

    public enum CafeTime
    {
        /// <summary>
        /// Hours on a 24-hour clock: the shop opens at Open, and UpdateCafeOpenHours marks it shut
        /// when the hour reaches Close.
        /// </summary>
        Open = 10,  //10AM
        Close = 18, //6PM
        Interval = Open + Close - 9,
    };


    /// <summary>
    /// One day's totals. Profit raises Earn and TipsEarn, the expense methods raise the cost
    /// fields, and ClearDailyStatus resets them all at the end of the day.
    /// </summary>
    public struct EachDay
    {
        public enum CusStats
        {
            Served,
            NotServed,
            Happy,
            Content,
            Unhappy,
            Hungry,
            Urgent,
            NoSeat,
        }
        public int Day;
        public double InitialAmount;
        public double Spent;
        public double Earn;
        public double MaintainCost;
        public double SalaryCost;
        public double OtherCost;
        public double TipsEarn;
        public int CustomerHappy;
        public int CustomerContent;
        public int CustomerUnhappy;
        public int CustomerHungry;
        public int CustomerUrgent;
        public int CustomerNoSeat;
        public int CustomerServed;
        public int CustomerNotServed;
        public int Broken;
        public int Cleaned;
        public double Time;

        public void ResetCustomerInfo()
        {
            CustomerHappy = CustomerContent = CustomerUnhappy = 0;
            CustomerHungry = CustomerUrgent = CustomerNoSeat = 0;
            CustomerServed = CustomerNotServed = 0;
        }

        public void ResetDailyFinance(double currentamount)
        {
            InitialAmount = currentamount;
            Spent = 0;
            Earn = 0;
            TipsEarn = 0;
            MaintainCost = 0;
            SalaryCost = 0;
            OtherCost = 0;
        }

        public double GetTotalSpent()
        {
            // Recomputes Spent from the three cost fields and overwrites any earlier value;
            // ResetDailyFinance is the other place that sets it.
            Spent = MaintainCost + SalaryCost + OtherCost;
            return Spent;
        }

        public void UpdateCustomerHappiness(double happiness)
        {
            // Thresholds are strict, so exactly 70.0 counts as content and exactly 40.0 as
            // unhappy.
            if (happiness > 70.0)
                UpdateCustomerStats(CusStats.Happy);
            else if (happiness > 40.0)
                UpdateCustomerStats(CusStats.Content);
            else
                UpdateCustomerStats(CusStats.Unhappy);
        }

        public void UpdateCustomerStats(CusStats info)
        {
            switch (info)
            {
                case CusStats.Served:
                    CustomerServed++;
                    break;
                case CusStats.NotServed:
                    CustomerNotServed++;
                    break;
                case CusStats.Happy:
                    CustomerHappy++;
                    break;
                case CusStats.Content:
                    CustomerContent++;
                    break;
                case CusStats.Unhappy:
                    CustomerUnhappy++;
                    break;
                case CusStats.Hungry:
                    CustomerHungry++;
                    break;
                case CusStats.Urgent:
                    CustomerUrgent++;
                    break;
                case CusStats.NoSeat:
                    CustomerNoSeat++;
                    break;
            }
        }
    };

    public struct GameplayTime
    {
        public enum TypeOfDays
        {
            Sunny,
            Windy,
            Rainy,
            Cloudy,
            Snowing,    //only during winter season
        };
        public enum Months
        {
            Spring,
            Summer,
            Autumn,
            Winter,
        }
        public float StartTime;
        public float EndTime;
        public int Day;
        public int Month;
        public int Year;
        public int Hrs;
        public TypeOfDays DayType;
        public Months MonthNow;
        public bool OpenShop;

        private TypeOfDays GetDay()
        {
            // Winter draws from all five types, which makes Snowing possible; the other seasons
            // draw from the first four.
            if (MonthNow == Months.Winter)
                return (TypeOfDays)(int)Random.Range(0f, 5f);

            return (TypeOfDays)(int)Random.Range(0f, 4f);
        }

        public void OpenCafe()
        {
            UpdateCafeOpenHours((int)CafeTime.Open);
            DayType = GetDay();
        }

        public bool IsOpen()
        {
            return OpenShop;
        }

        public void UpdateCafeOpenHours(int timeupdate)
        {
            // Hour 24 wraps to 0. OpenShop is set false only for the Close hour itself, so the
            // clock must be stepped one hour at a time for the shop to shut; for example 17 + 1 =
            // 18 closes it.
            Hrs = timeupdate == 24 ? 0 : timeupdate;
            OpenShop = timeupdate != (int)CafeTime.Close;
        }

        public void SkipDay()
        {
            // Forcing the close hour first makes UpdateTime's end-of-day branch run. The Day++
            // survives only when it reaches 7, which UpdateDay then rolls into the next season;
            // otherwise UpdateTime recomputes Day from the financial day count.
            UpdateCafeOpenHours((int)CafeTime.Close);
            Day++;
            UpdateTimeAndDay();
        }

        public int GetCurrentHrs()
        {
            return Hrs;
        }

        private void UpdateTime()
        {
            if (Hrs == (int)CafeTime.Close)
            {
                UpdateCafeOpenHours((int)CafeTime.Close);
                // Day counts the days of the current season (seven a season, four seasons a year);
                // once it reaches 7 it is left alone, so UpdateDay can roll the season over.
                if (Day != 7)
                {
                    // Month/3 is the season index. For example, DayCount 10 in year 0 with Month 3
                    // gives Day = 10 - 7 × 1 = 3.
                    Day = FinancialInformation.FinancialInfo.DayCount - 7 * (Year * 4 + Month / 3);
                }
                UpdateDay();
            }
        }

        private void UpdateDay()
        {
            // Month moves in steps of 3 so that Month/3 stays the season index, and Winter wraps
            // back to Spring.
            if (Day >= 7)
            {
                Month += 3;
                Day = 0;
                if (MonthNow == Months.Winter)
                    MonthNow = Months.Spring;
                else
                    MonthNow++;
            }
        }

        private void UpdateMonth()
        {
            // After four seasons Month reaches 12, so the year advances and Month and Day restart.
            if (Month >= 12)
            {
                Year++;
                Month = 0;
                Day = 0;
            }
        }

        /// <summary>
        /// Called every frame from the class's UpdateTime; the day and season recomputation acts
        /// only while the hour sits at Close.
        /// </summary>
        public void UpdateTimeAndDay()
        {
            UpdateTime();
            UpdateMonth();
        }
    };

    public struct GameProperties
    {
        public enum Rating
        {
            Poor,
            Avg,
            Best,
        }

        public enum CreateRange
        {
            min = 0,
            low = 10,
            avg = 30,
            best = 50
        }

        public enum TypeOfCreator
        {
            Producer,
            Tech,
            Design,
            Artist,
        }

        public enum CreateType
        {
            Fun,
            Graphics,
            Sound
        }

        /// <summary>
        /// CreateGame accumulates Rate and DailyPrice, and UpdateGameCreationTime charges
        /// DailyPrice each day until CurrDay reaches EndDay.
        /// </summary>
        public string GameName;
        public int Rate;
        public int MaxRate;
        public int DailyPrice;
        public int EndDay;
        public int CurrDay;
        public System.Collections.Generic.List<int> Ratings;

        //less ,med, more
        public int[] PriceRange;

        public int[][] CreatorsInfo;

        public string PopularGame;
    };

    public enum ReplaceCompType
    {
        Poor,
        Average,
        Best
    };

    public struct ShopData
    {
        public double Reputation;
        public double Money;
        public double DailyExpenses;
        public int Rating;
        public EachDay DailyStats;
        public double MaxMoney;
        /// <summary>
        /// Counts consecutive end-of-days finished with Money at or below zero. Three of them end
        /// the game in CloseCafe, and an open hour with non-negative money resets the count.
        /// </summary>
        public int BankuptDays;
    };


    public static ShopData OverallInfo;

    public static GameplayTime StatsofGame;

    private GameProperties GamesInfo;

    /// <summary>
    /// Minutes within the current in-game hour, recomputed each frame from the Timer.
    /// </summary>
    public static float Mins;

    /// <summary>
    /// Toggle groups read by CreateGame in this order; within each group, the index of the first
    /// toggle that is on picks the grade.
    /// </summary>
    public GameObject P;
    public GameObject T;
    public GameObject D;
    public GameObject A;

    public GameObject GameName;

    public GameObject TimeToCloseUI;

    void Awake()
    {
        // Mins maps one m_range span to 60 minutes, so a range of 30 makes each in-game hour one
        // 30-unit timer run.
        GetComponent<Timer>().m_time = 0.0f;
        GetComponent<Timer>().m_range = 30.0f;

        OverallInfo.DailyStats.InitialAmount = OverallInfo.Money = 5000;

        CustomerController = GameObject.FindGameObjectsWithTag("Entry");

        GamesInfo.EndDay = 28;
        GamesInfo.PriceRange = new int[3] { 500, 1000, 2500 };

        FurnitureNames = new string[3] { "AvgComSet", "PoorComSet", "BestComSet" };

        WorkersNames = new string[4] { "Worker", "Technician", "Cleaner", "Waiter" };

        // The game starts at the Close hour, so the shop stays shut until OpenCafe is called.
        StatsofGame.UpdateCafeOpenHours((int)CafeTime.Close);
        OverallInfo.BankuptDays = StatsofGame.Day = StatsofGame.Month = StatsofGame.Year = 0;
        Closed = false;

        TempText.text = "New Day";

        GetComponent<Timer>().ResetTimer();
        GetComponent<FinancialInformation>().HideAllStats();

        for (int i = 0; i < CustomerController.Length; i++)
        {
            CustomerController[i].GetComponent<CustomerFactory>().Create = false;
            CustomerController[i].GetComponent<CustomerFactory>().SetCreationRange(StatsofGame.DayType);
        }

        GetComponent<Timer>().StopTimer();

        // Ending with Closed true stops Update from running CloseCafe on the first frames, because
        // there is no day to end yet.
        Closed = true;

        autoplaytimer = 0.0f;
        autoplayendtimer = 5.0f;

        stopauto = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The HUD refreshes in every mode. UpdateTime also advances the clock, so the open state
        // tested below is the one after this frame's tick.
        UpdateTime();
        UpdateMoney();
        UpdateWeather();
        UpdateUnserved();
        UpdateTrashTotal();

        if (!tutorial)
        {
            if (StatsofGame.IsOpen())
            {
                // Any open hour with money back at zero or more clears the debt streak.
                if (OverallInfo.BankuptDays > 0 && OverallInfo.Money >= 0)
                    OverallInfo.BankuptDays = 0;

                // On the first open frame after OpenCafe, this starts every spawner, shows the
                // open UI and closes the start screen, once.
                if (Closed)
                {
                    for (int i = 0; i < CustomerController.Length; i++)
                    {
                        CustomerController[i].GetComponent<CustomerFactory>().Create = true;
                    }

                    GetComponent<CloseAndOpenUI>().OpenCafe();
                    StartUI.GetComponent<SelectGame>().OnClick();  //close start
                    Closed = false;
                    // Autoplay restarts its countdown at every transition, and UpdateAutoplayTime
                    // later reopens the shop from it.
                    if (AutoPlayCheat.m_autoPlayOn)
                    {
                        SetStartAutoplay();
                    }
                    
                }
            }
            else if (!Closed)
            {
                // The shop has just shut but the day is not ended yet. CloseCafe may return early;
                // it is then retried each frame until the customers are gone.
                CloseCafe();
                if(AutoPlayCheat.m_autoPlayOn)
                {
                    SetStartAutoplay();
                }
            }
        }
        else
        {
            // After the walk-through the tutorial's cafe takes customers whenever it is open.
            for (int i = 0; i < CustomerController.Length; i++)
                CustomerController[i].GetComponent<CustomerFactory>().Create = CafeTutorialQuest.NormalTutorialDone && StatsofGame.IsOpen();
            // In the tutorial, opening only clears the flag, while closing still runs the
            // shortened end-of-day in CloseCafe.
            if (StatsofGame.IsOpen())
            {
                if (Closed)
                    Closed = false;
            }
            else if (!Closed)
            {
                CloseCafe();
            }
        }
    }

    /// <summary>
    /// Jumps the clock to closing hour and ends the day at once, without waiting for the timer.
    /// </summary>
    public void SkipDay()
    {
        StatsofGame.SkipDay();
        GetComponent<Timer>().ResetTimer();
        CloseCafe();
    }

    public void CloseCafe()
    {

        TempText.text = "End Of The Day";

        if (!tutorial)
        {
            UIBar.GetComponent<ShowSideUIBar>().ChangeToManagerMode();

            // While customers remain, this only stops new spawns and shows the closing UI. Closed
            // stays false, so Update calls CloseCafe again next frame.
            if (CustomerFactory.totalcustomers > 0)
            {
                for (int i = 0; i < CustomerController.Length; i++)
                {
                    CustomerController[i].GetComponent<CustomerFactory>().Create = false;
                }
                GetComponent<CloseAndOpenUI>().CloseCafe();
                return;
            }
            else if (!Closed)
            {
                // Runs once, on the first call after the last customer has left: it plays the till
                // sound, records the spoilt computers for replacement and cancels pending replace
                // costs.
                AudioSource source = GetComponent<AudioSource>();
                if (!source)
                {
                    source = gameObject.AddComponent<AudioSource>();
                }

                source.clip = (AudioClip)Resources.Load("Sound/MONEY");
                source.volume = 1.0f;
                source.loop = false;
                source.Play();
                GetSpoiltComps();
                GetComponent<MaintanceController>().CancelUpdateReplaceAllCost();
            }

            // Cheats.SkipADay forces the end-of-day even when Closed is already true; the flag is
            // cleared below, so it applies once.
            if (Cheats.SkipADay || !Closed)
            {
                // Expenses and the debt count are settled before the day is recorded, so the lose
                // check below reads the updated BankuptDays.
                UpdateExpenses();
                ShowAndClearDailyStatus();

                FinancialInformation.FinancialInfo.AddInDay();
                GetComponent<FinancialInformation>().UpdateEachDay();
                GetComponent<FinancialInformation>().ShowStatistics();


                // Three or more consecutive days ending at or below zero lose the game; for
                // example, closing at -10, -5 and -1 reaches 3.
                if (OverallInfo.BankuptDays < 3)
                    StartUI.GetComponentInChildren<SelectGame>().endDay(EODUI);
                else
                    StartUI.GetComponentInChildren<SelectGame>().LoseGame(EODUI);

                for (int i = 0; i < CustomerController.Length; i++)
                {
                    CustomerController[i].GetComponent<CustomerFactory>().Create = false;
                }

                for (int i = 0; i < CustomerController.Length; i++)
                {
                    CustomerController[i].GetComponent<CustomerFactory>().SetCreationRange(StatsofGame.DayType);
                }

                GetComponent<Timer>().StopTimer();

                // Daily counters are reset only after the statistics are shown, so the new
                // InitialAmount is the money left after today's costs.
                ClearDailyStatus();
                Closed = true;
                Cheats.SkipADay = false;
                GetComponent<Cheats>().SetTime(1);
                    
            }
        }
        else if (!Closed)
        {
            // Tutorial version: the same book-keeping, without the lose check, the sound, the
            // spoilt computers or the spawner changes.
            UpdateExpenses();
            ShowAndClearDailyStatus();

            FinancialInformation.FinancialInfo.AddInDay();
            GetComponent<FinancialInformation>().UpdateEachDay();
            GetComponent<FinancialInformation>().ShowStatistics();
            GetComponent<Timer>().StopTimer();

            ClearDailyStatus();
            Closed = true;
        }
    }

    /// <summary>
    /// Sets the clock to the opening hour, draws the day's weather and starts the timer. Setting
    /// Closed to true lets the next Update run the opening transition.
    /// </summary>
    public void OpenCafe()
    {
        GetComponent<Timer>().ResetTimer();
        StatsofGame.OpenCafe();
        GetComponent<Timer>().StartTimer();
        Closed = true;
    }

    /// <summary>
    /// Subtracts amount, rounded to two decimals, from Money. Visual effects run only for positive
    /// amounts, and others adds the amount to the day's OtherCost, which is how ReplaceComp
    /// purchases enter the daily costs. A negative amount still changes Money: -5 adds 5.
    /// </summary>
    public void Expenses(float amount, bool others = false)
    {
        if (amount > 0)
        {
            // The register effect is skipped in build mode.
            if (!CurrentMode.inBuildMode)
                GameObject.FindGameObjectWithTag("Register").GetComponent<Register>().StartNegativeEffect();

            MoneyController.MoneyStartNegativeEffect();


            Text moneyText = Instantiate(MoneyTextEffect);
            moneyText.transform.SetParent(TextSpawnArea.transform);
            moneyText.transform.position = MoneyTextEffect.transform.position;
            moneyText.gameObject.SetActive(true);
            moneyText.GetComponent<MoneyUIEffect>().UpdateMinusText(System.Math.Round(amount, 2));

        }
        if (others)
        {
            OverallInfo.DailyStats.OtherCost += System.Math.Round(amount, 2);
        }
        OverallInfo.Money -= System.Math.Round(amount, 2);
    }

    /// <summary>
    /// Adds amount and tips to Money, each rounded to two decimals; positive values of either also
    /// count as daily Earn. For example, amount 20 and tips 2.5 give Money +22.5, Earn +22.5 and
    /// TipsEarn +2.5. Register effects play only when a register is passed.
    /// </summary>
    public void Profit(float amount, GameObject register = null, float tips = 0)
    {
        if (amount > 0)
        {
            if (register)
            {
                register.GetComponent<Register>().StartMoneyEffect();
                register.GetComponent<Register>().togglecol = true;
                MoneyController.MoneyStartMoneyEffect();
                MoneyController.togglecol = true;
            }

            Text moneyText = Instantiate(MoneyTextEffect);
            moneyText.transform.SetParent(TextSpawnArea.transform);
            moneyText.transform.position = MoneyTextEffect.transform.position;
            moneyText.gameObject.SetActive(true);
            moneyText.GetComponent<MoneyUIEffect>().UpdateAddText(System.Math.Round(amount, 2));
            // Integer Random.Range excludes its upper bound, so this adds 3, 4 or 5.
            MoneyController.MoneyEarn += Random.Range(3, 6);

            OverallInfo.DailyStats.Earn += System.Math.Round(amount, 2);
        }
        if (tips > 0)
        {

            OverallInfo.DailyStats.Earn += System.Math.Round(tips, 2);
            OverallInfo.DailyStats.TipsEarn += System.Math.Round(tips, 2);
            MoneyController.MoneyEarn += Random.Range(3, 6);
        }

        // The money quest is always fed, but the achievement total is fed only outside the
        // tutorial.
        GetComponent<CafeQuests>().UpdateCurrentQuest(CafeQuests.TypeOfQuest.Money, (float)(System.Math.Round(amount, 2) + System.Math.Round(tips, 2)));
        if (!tutorial)
            CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.MoneyAccumulated].Current += (float)System.Math.Round(amount, 2) + (float)System.Math.Round(tips, 2);
        OverallInfo.Money += System.Math.Round(amount, 2) + System.Math.Round(tips, 2);
    }

    private void UpdateUnserved()
    {
        Unserved.text = string.Empty;
    }

    private void UpdateMoney()
    {
        // While the shop is open, the amount turns red when negative; when it is closed, only the
        // text is refreshed and the colour stays as it was.
        if (StatsofGame.IsOpen())
        {
            // "C" formats the value as currency in the current culture.
            string temp = OverallInfo.Money.ToString("C");
            Money.text = temp.ToString();

            if (OverallInfo.Money < 0)
            {
                Money.color = Color.red;
            }
            else
            {
                Money.color = Color.white;
            }

            temp = "(" + OverallInfo.DailyExpenses.ToString("C") + ")";
        }
        else
        {
            Money.text = OverallInfo.Money.ToString("C");
        }
    }

    private void UpdateWeather()
    {
        // Each weather type sets its own label and colour; any other value leaves the text
        // unchanged.
        switch (StatsofGame.DayType)
        {
            case ShopStats.GameplayTime.TypeOfDays.Sunny:
                Weather.text = "Weather Today: Sunny";
                Weather.color = Color.yellow;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Windy:
                Weather.text = "Weather Today: Windy";
                Weather.color = Color.cyan;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Rainy:
                Weather.text = "Weather Today: Rainy";
                Weather.color = Color.blue;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Cloudy:
                Weather.text = "Weather Today: Cloudy";
                Weather.color = Color.black;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Snowing:
                Weather.text = "Weather Today: Snowing";
                Weather.color = Color.white;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Advances the in-game clock by one hour per finished timer run while open and stops the timer
    /// once shut. It then redraws the clock and the bar showing progress toward closing.
    /// </summary>
    private void UpdateTime()
    {
        if (StatsofGame.IsOpen() && GetComponent<Timer>().TimerEnd())
        {
            StatsofGame.UpdateCafeOpenHours(StatsofGame.GetCurrentHrs() + 1);
            GetComponent<Timer>().ResetTimer();
        }
        else if (GetComponent<Timer>().TimerEnd())
        {
            GetComponent<Timer>().StopTimer();
        }

        // Outside the tutorial, the timer runs whenever the shop is open. During the tutorial it
        // runs only after the walk-through, and it is held stopped at the set-time and
        // build-barista steps.
        if (!CafeTutorialQuest.Tutorial)
        {
            if (StatsofGame.IsOpen())
            {
                GetComponent<Timer>().StartTimer();
            }
        }
        else
        {
            if (CafeTutorialQuest.NormalTutorialDone)
            {
                if (StatsofGame.IsOpen())
                {
                    GetComponent<Timer>().StartTimer();
                }
            }
            else
            {
                if (CafeTutorialQuest.currtutorial == (int)CafeTutorialQuest.TutorialOrder.TutorialSetTime
                    || CafeTutorialQuest.currtutorial == (int)CafeTutorialQuest.TutorialOrder.TutorialBuildBarista)
                {
                    GetComponent<Timer>().StopTimer();
                }
            }
        }
        
        // Lets the calendar react to the hour just set, including the season and year rollover at
        // closing.
        StatsofGame.UpdateTimeAndDay();

        // For example, with m_range 30 and m_time 7.5, Mins = (22.5 / 30) × 60 = 45.
        Mins = (GetComponent<Timer>().m_range - GetComponent<Timer>().m_time) / GetComponent<Timer>().m_range * 60;
        // When Mins is exactly 60 while open, the hour is advanced once more and the timer
        // restarts; once closed, the clock stops at the hour's last minute. So the display never
        // shows minute 60, and a closed shop stays closed until OpenCafe.
        if (Mins == 60 && StatsofGame.IsOpen())
        {
            StatsofGame.UpdateCafeOpenHours(StatsofGame.GetCurrentHrs() + 1);
            GetComponent<Timer>().ResetTimer();
            Mins = 0;
        }
        else if (Mins >= 60)
        {
            GetComponent<Timer>().StopTimer();
            Mins = 59;
        }

        // 12-hour display: hour 13 shows 01 PM, 12 shows 12 PM and 0 shows 00 AM.
        ShopTime.text = (StatsofGame.GetCurrentHrs() > 12 ? StatsofGame.GetCurrentHrs() - 12 : StatsofGame.GetCurrentHrs()).ToString("00") + " : " + ((int)Mins).ToString("00") + (StatsofGame.GetCurrentHrs() <= 11 ? " AM " : " PM");

        
        if(TimeToCloseUI)
        {
            // At or after Close the bar is full; before Open it is hidden.
            if(StatsofGame.GetCurrentHrs() >= (int)CafeTime.Close)
            {
                TimeToCloseUI.transform.localScale = new Vector3(1,1,1);
            }
            else if(StatsofGame.GetCurrentHrs() < (int)CafeTime.Open)
            {
                TimeToCloseUI.transform.localScale = new Vector3(0,0,0);
            }
            else
            {
                // The fraction of opening hours elapsed, plus a tenth of the current hour's
                // progress; 14:30 gives (14 - 10) / 8 + 0.5 × 0.1 = 0.55.
                float TimeHrs = (StatsofGame.GetCurrentHrs() - (int)CafeTime.Open) / (float)( (int)CafeTime.Close - (int)CafeTime.Open);
                TimeToCloseUI.transform.localScale = new Vector3(TimeHrs + ((Mins / 60.0f) * 0.1f), 1, 1);
            }
       }
    }

    /// <summary>
    /// While a game is in production and money is positive, each call charges DailyPrice and counts
    /// a day. At EndDay (28 from Awake), the game is listed with scores of 100, its Rate is stored
    /// and the production state is cleared.
    /// </summary>
    private void UpdateGameCreationTime()
    {
        if (GamesInfo.GameName != string.Empty && OverallInfo.Money > 0)
        {
            GamesInfo.CurrDay++;
            OverallInfo.Money -= GamesInfo.DailyPrice;

            if (GamesInfo.EndDay == GamesInfo.CurrDay)
            {
                StartGame.gameList.Add(new StartGame.GameInfo(GamesInfo.GameName, 100, 100, 100));
                GamesInfo.Ratings.Add(GamesInfo.Rate);
                GamesInfo.Rate = 0;
                GamesInfo.CurrDay = 0;
                GamesInfo.GameName = string.Empty;
                GamesInfo.DailyPrice = 0;
            }

        }

    }

    /// <summary>
    /// Starts a game only when money is positive. The grade chosen in each group is added onto Rate
    /// and DailyPrice with +=, and both are cleared when UpdateGameCreationTime finishes the game.
    /// </summary>
    public void CreateGame()
    {
        if (OverallInfo.Money <= 0)
            return;
        GamesInfo.GameName = GameName.GetComponent<InputField>().text.ToString();

        GameProperties.Rating[] Info = new GameProperties.Rating[4];
        GameObject[] TypesInfo = new GameObject[4] { P, T, D, A };
        for (int i = 0; i < Info.Length; i++)
        {
            Toggle[] TempGame = TypesInfo[i].GetComponentsInChildren<Toggle>();
            for (int j = 0; j < TempGame.Length; j++)
            {
                if (TempGame[j].isOn)
                {
                    // Index 0 is Poor, 1 is Avg and any later toggle is Best; a group with no
                    // toggle on keeps Poor, the array's default.
                    if (j == 0)
                        Info[i] = GameProperties.Rating.Poor;
                    else if (j == 1)
                        Info[i] = GameProperties.Rating.Avg;
                    else
                        Info[i] = GameProperties.Rating.Best;
                    break;
                }
            }
        }

        for (int i = 0; i < Info.Length; i++)
        {
            // Per group, Poor adds about 0–10 rating and 10 a day, Avg 10–30 and 50, Best 30–50
            // and 100; for example, Poor, Avg, Best, Best costs 260 a day.
            switch (Info[i])
            {
                case GameProperties.Rating.Poor:
                    GamesInfo.Rate += (int)Random.Range(0f, 10f);
                    GamesInfo.DailyPrice += 10;
                    break;
                case GameProperties.Rating.Avg:
                    GamesInfo.Rate += (int)Random.Range(10f, 30f);
                    GamesInfo.DailyPrice += 50;
                    break;
                case GameProperties.Rating.Best:
                    GamesInfo.Rate += (int)Random.Range(30f, 50f);
                    GamesInfo.DailyPrice += 100;
                    break;
                default:
                    break;
            }
        }
    }

    void ShowAndClearDailyStatus()
    {
    }

    /// <summary>
    /// DailyExpenses takes Spent before ResetDailyFinance zeroes it, and the next day's
    /// InitialAmount becomes the current Money.
    /// </summary>
    void ClearDailyStatus()
    {
        OverallInfo.DailyStats.ResetCustomerInfo();
        OverallInfo.DailyExpenses = OverallInfo.DailyStats.Spent;
        OverallInfo.DailyStats.ResetDailyFinance(OverallInfo.Money);

    }

    private void UpdateExpenses()
    {
        GetFurnitureExpenses();
        GetWorkerExpenses();
        // Checked after furniture and wages are paid, so a day ending at exactly zero counts
        // toward bankruptcy.
        if (OverallInfo.Money <= 0)
            OverallInfo.BankuptDays++;
        else
            OverallInfo.BankuptDays = 0;

    }

    /// <summary>
    /// Charges each piece of tagged furniture its expenses value at the end of the day; the int
    /// cast drops any fractional part.
    /// </summary>
    private void GetFurnitureExpenses()
    {
        for (int i = 0; i < FurnitureNames.Length; i++)
        {
            GameObject[] furniture = GameObject.FindGameObjectsWithTag(FurnitureNames[i]);
            for (int j = 0; j < furniture.Length; j++)
            {
                OverallInfo.DailyStats.MaintainCost += (float)(int)furniture[j].GetComponent<FurnitureInfo>().expenses;
                OverallInfo.Money -= (float)(int)furniture[j].GetComponent<FurnitureInfo>().expenses;
            }
        }
    }

    /// <summary>
    /// For the four worker tags, each worker's salary total is rounded to two decimals, taken from
    /// Money and added to SalaryCost.
    /// </summary>
    private void GetWorkerExpenses()
    {
        for (int i = 0; i < WorkersNames.Length; i++)
        {
            GameObject[] workers = GameObject.FindGameObjectsWithTag(WorkersNames[i]);
            for (int j = 0; j < workers.Length; j++)
            {
                double SalaryTotal = System.Math.Round(workers[j].GetComponent<EmployeeInfo>().GetSalaryTotal(), 2);
                OverallInfo.Money -= SalaryTotal;
                OverallInfo.DailyStats.SalaryCost += SalaryTotal;
            }
        }
    }

    /// <summary>
    /// Index 2 is the best set, 0 the average and 1 the poor one, matching FurnitureNames from
    /// Awake; the static counts mirror the new lengths.
    /// </summary>
    public void GetSpoiltComps()
    {
        BestComps = GetComponent<ReplaceCom>().GetListOfSpoiledCom(FurnitureNames[2]);
        AvgComps = GetComponent<ReplaceCom>().GetListOfSpoiledCom(FurnitureNames[0]);
        PoorComps = GetComponent<ReplaceCom>().GetListOfSpoiledCom(FurnitureNames[1]);

        BC = BestComps.Length;
        AC = AvgComps.Length;
        PC = PoorComps.Length;
    }

    /// <summary>
    /// Returns a copy without the first element. Callers must pass at least one element, because an
    /// empty array gives a negative size.
    /// </summary>
    Computer[] UpdateList(Computer[] comps)
    {
        Computer[] rest = new Computer[comps.Length - 1];
        for (int i = 0; i < rest.Length; i++)
        {
            rest[i] = comps[i + 1];
        }
        return rest;
    }

    /// <summary>
    /// Buys one replacement of the given grade for 100, 200 or 500, only if one is spoilt and the
    /// money left still covers DailyExpenses. For example, Money 600 with DailyExpenses 450 allows
    /// Poor (500 left) but not Average (400 left).
    /// </summary>
    public bool ReplaceComp(ReplaceCompType type)
    {
        if (OverallInfo.Money <= 0)
            return false;

        switch (type)
        {
            case ReplaceCompType.Poor:
                if (PC == 0 || OverallInfo.Money - 100 < OverallInfo.DailyExpenses)
                    return false;

                Expenses(100, true);
                PoorComps[0].GetComponent<Computer>().ReplaceCom();
                PoorComps = UpdateList(PoorComps);
                PC--;
                break;
            case ReplaceCompType.Average:
                if (AC == 0 || OverallInfo.Money - 200 < OverallInfo.DailyExpenses)
                    return false;

                Expenses(200, true);
                AvgComps[0].GetComponent<Computer>().ReplaceCom();
                AvgComps = UpdateList(AvgComps);
                AC--;
                break;
            case ReplaceCompType.Best:
                if (BC == 0 || OverallInfo.Money - 500 < OverallInfo.DailyExpenses)
                    return false;

                Expenses(500, true);
                BestComps[0].GetComponent<Computer>().ReplaceCom();
                BestComps = UpdateList(BestComps);
                BC--;
                break;
        }
        return true;
    }

    /// <summary>
    /// Replaces up to total computers and stops at the first refusal, so fewer may be replaced.
    /// </summary>
    public void ReplaceList(ReplaceCompType type, int total)
    {
        for (int i = 0; i < total; i++)
        {
            if (!ReplaceComp(type))
                return;
        }
    }

    private void SetSize()
    {
        // Resizes the status text only on day 1 of the first season of year 0.
        if (StatsofGame.Day == 1 && StatsofGame.Year == 0 && StatsofGame.Month == 0)
        {
            TempText.GetComponent<RectTransform>().sizeDelta = new Vector2(280, 40);
            TempText.GetComponent<RectTransform>().localPosition = new Vector3(0, -70, 0);
        }
    }

    private void UpdateTrashTotal()
    {
        // Counts the objects tagged Trash each frame for the HUD.
        GameObject[] Trashes = GameObject.FindGameObjectsWithTag("Trash");
        TrashTxt.text = Trashes.Length.ToString();
    }


    /// <summary>
    /// Seconds without customers while autoplay waits; the shop reopens once this exceeds
    /// autoplayendtimer (5 from Awake).
    /// </summary>
    float autoplaytimer;
    float autoplayendtimer;

    /// <summary>
    /// Pauses the autoplay countdown; both setters also restart the countdown from zero.
    /// </summary>
    public static bool stopauto;
    public void SetStopAutoplay()
    {
        autoplaytimer = 0;
        stopauto = true;
    }
    public void SetStartAutoplay()
    {
        autoplaytimer = 0;
        stopauto = false;
    }

    /// <summary>
    /// Once no customers have remained for longer than autoplayendtimer, this hides the day's info,
    /// reopens the shop and hides the end-of-day UI. The countdown is reset by Update's
    /// SetStartAutoplay at the next transition.
    /// </summary>
    public void UpdateAutoplayTime()
    {
        if (AutoPlayCheat.m_autoPlayOn && !stopauto)
        {
            if (CustomerFactory.totalcustomers == 0)
            {
                autoplaytimer += Time.deltaTime;

                if (autoplaytimer > autoplayendtimer)
                {
                    GetComponent<FinancialInfoPerDay>().HideInfo();
                    OpenCafe();
                    EODUI.SetActive(false);
                }
            }
        }

    }
}
