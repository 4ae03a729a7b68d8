using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// One visitor's whole visit: walks in to a free computer, plays while its needs fall, leaves the
/// seat to eat (CustomerHunger) or to use a toilet (CustomerToliet) and comes back, then pays the
/// cashier, hands its happiness to the reputation and the day's stats, and walks out by its exit.
/// A walk-past goes straight to its exit.
/// </summary>
public class CustomerInformation : MonoBehaviour {

    /// <summary>
    /// Written by CustomerFactory before the first Update; always changed through this field.
    /// </summary>
    public CustomerFactory.CustomerStats Info;
    public bool newcus;
    public GameObject Exit;
    /// <summary>
    /// The computer kept while away at a table or a toilet.
    /// </summary>
    public GameObject GamingSeat;
    public Renderer[] list;
    /// <summary>
    /// visited: came to use the cafe (not a walk-past). entered: sat down inside and has not yet
    /// paid and turned to the exit.
    /// </summary>
    public bool visited;
    public bool entered;

    // Seconds a visitor waits for a free computer before leaving, as long as a table wait.
    private const float SeatWaitEnd = 20;
    // Happiness lost per unmet need, wait or broken computer on each decrease tick, and gained on
    // each increase tick while a need is being met.
    private const double HappinessStep = 1;

    private GameObject sentto;
    private Animation anim;
    private GameObject register;
    private float seatwait;
    private bool leaving;
    private int feedback = -1;

    void Awake()
    {
        list = GetComponentsInChildren<Renderer>();
        anim = GetComponentInChildren<Animation>();
    }

    void Update()
    {
        if (newcus)
            Begin();
        if (Info.NeedsStats == null)
            return;

        CustomerTypes.UpdateFacialExpression(Info.Happiness, gameObject);
        if (Info.LeaveShop)
        {
            Leaving();
            return;
        }
        // A visitor that lost the place it was using gives up.
        if (!Info.Destination && Info.Action != CustomerFactory.StatesOfAction.QGame)
        {
            Info.LeaveShop = true;
            return;
        }

        UpdateHappiness();
        switch (Info.Action)
        {
            case CustomerFactory.StatesOfAction.QGame:
                if (!Info.Destination)
                    FindComputer();
                else if (Arrived())
                    StartGaming();
                break;
            case CustomerFactory.StatesOfAction.Gaming:
                Gaming();
                break;
            case CustomerFactory.StatesOfAction.QEat:
                if (Arrived())
                    SitAtTable();
                break;
            case CustomerFactory.StatesOfAction.Eating:
                Eating();
                break;
            case CustomerFactory.StatesOfAction.QToilet:
                if (Arrived())
                    UseToilet();
                break;
            case CustomerFactory.StatesOfAction.Toilet:
                Toilet();
                break;
        }
        UpdateAnimation();
    }

    /// <summary>
    /// First frame after the factory filled Info: clothes, play time of the real type, and whether
    /// this visitor comes in.
    /// </summary>
    void Begin()
    {
        newcus = false;
        register = GameObject.FindGameObjectWithTag("Register");
        GetComponent<CustomerClothesSetting>().CreateClothesColor();
        // The constructor rolled its own type; play time follows the type the body was built as,
        // e.g. an Adult plays 60 to 65 seconds.
        Info.playstarttime = Info.playtime = ByType(typeof(CustomerFactory.GamingTime)) + Random.Range(0f, 5f);
        visited = !Info.PassBy;
    }

    #region "Visit"

    /// <summary>
    /// Takes the nearest free working computer, preferring the visitor's own storey; with none the
    /// visitor waits, shows NoSeat and leaves after SeatWaitEnd seconds.
    /// </summary>
    void FindComputer()
    {
        GameObject best = null;
        float bestdist = float.MaxValue;
        string[] tags = { "BestComSet", "AvgComSet", "PoorComSet" };
        for (int t = 0; t < tags.Length; t++)
        {
            GameObject[] coms = GameObject.FindGameObjectsWithTag(tags[t]);
            for (int i = 0; i < coms.Length; i++)
            {
                FurnitureInfo fur = coms[i].GetComponent<FurnitureInfo>();
                Computer com = coms[i].GetComponent<Computer>();
                if (fur.customer || fur.cusseat || fur.EventOn || com.IsSpoiled() || com.IsFixing())
                    continue;
                float dist = Vector3.Distance(transform.position, coms[i].transform.position);
                // Another storey counts as far away, so it is only taken when this one is full.
                if (Mathf.Abs(coms[i].transform.position.y - transform.position.y) >= 2)
                    dist += 1000;
                if (dist < bestdist)
                {
                    bestdist = dist;
                    best = coms[i];
                }
            }
        }

        if (!best)
        {
            Feedback(CustomerFeedbackUI.TypeOfFeedback.NoSeat);
            seatwait += Time.deltaTime;
            if (seatwait > SeatWaitEnd)
                GiveUp(ShopStats.EachDay.CusStats.NoSeat);
            return;
        }
        seatwait = 0;
        NoFeedback();
        best.GetComponent<FurnitureInfo>().customer = gameObject;
        best.GetComponent<FurnitureInfo>().state = FurnitureInfo.State.Waiting;
        Info.Destination = best;
        GetComponent<CustomerStoreyChecker>().SaveGamingCompLvl(best);
    }

    /// <summary>
    /// Sits at the computer, on arrival or back from a table or a toilet; the first sitting is
    /// charged at the computer's Earnings.
    /// </summary>
    void StartGaming()
    {
        FurnitureInfo fur = Info.Destination.GetComponent<FurnitureInfo>();
        // Someone else (a technician) took it on the way: look again.
        if (fur.customer != gameObject)
        {
            Info.Destination = null;
            return;
        }
        Info.Action = CustomerFactory.StatesOfAction.Gaming;
        entered = true;
        GetComponent<CustomerFeedbackUI>().EnteredCafe();
        feedback = -1;
        fur.state = FurnitureInfo.State.Occupied;
        fur.cusseat = false;
        fur.StartDecrease();
        fur.SetCustomerState(false);
        if (!Info.Gamepay)
        {
            Info.Gamepay = true;
            Info.TotalSpent += (int)fur.Income;
        }
    }

    /// <summary>
    /// Wears the computer and counts down the play time (FurnitureInfo), and sends the visitor to a
    /// table or a toilet when a need drops below its Low state. Without one it shows NoFood or
    /// NoToilet and leaves once the need is empty.
    /// </summary>
    void Gaming()
    {
        Computer com = Info.Destination.GetComponent<Computer>();
        com.UsingComputer();
        if (Info.playtime <= 0)
        {
            Info.Objective[0] = true;
            Info.LeaveShop = true;
            return;
        }

        int shown = com.IsSpoiled() ? (int)CustomerFeedbackUI.TypeOfFeedback.ComBroke : -1;
        if (Percent((int)CustomerFactory.NeedsType.Hunger) < (int)CustomerFactory.CustomerHungerState.Low)
        {
            GetComponent<CustomerHunger>().FindSeat();
            if (Info.Action != CustomerFactory.StatesOfAction.Gaming)
            {
                Info.Foodpay = false;
                NoFeedback();
                return;
            }
            if (Info.NeedsStats[(int)CustomerFactory.NeedsType.Hunger] <= 0)
            {
                GiveUp(ShopStats.EachDay.CusStats.Hungry);
                return;
            }
            shown = (int)CustomerFeedbackUI.TypeOfFeedback.NoFood;
        }
        if (Percent((int)CustomerFactory.NeedsType.Bladder) < (int)CustomerFactory.CustomerBladderState.Low)
        {
            GetComponent<CustomerToliet>().FindToliet();
            if (Info.Action != CustomerFactory.StatesOfAction.Gaming)
            {
                NoFeedback();
                return;
            }
            if (Info.NeedsStats[(int)CustomerFactory.NeedsType.Bladder] <= 0)
            {
                GiveUp(ShopStats.EachDay.CusStats.Urgent);
                return;
            }
            shown = (int)CustomerFeedbackUI.TypeOfFeedback.NoToilet;
        }
        if (shown >= 0)
            Feedback((CustomerFeedbackUI.TypeOfFeedback)shown);
        else
            NoFeedback();
    }

    /// <summary>
    /// Sits down and calls for a waiter; FurnitureInfo runs the wait and sends the visitor away if
    /// nobody serves it in time.
    /// </summary>
    void SitAtTable()
    {
        FurnitureInfo fur = Info.Destination.GetComponent<FurnitureInfo>();
        Info.Action = CustomerFactory.StatesOfAction.Eating;
        Info.eattime = 0;
        fur.state = FurnitureInfo.State.Occupied;
        fur.SetCustomerState(false);
        fur.StartIncrease();
    }

    /// <summary>
    /// Once served, pays for the food at the table's Earnings and eats for its type's EatingTime.
    /// </summary>
    void Eating()
    {
        FurnitureInfo fur = Info.Destination.GetComponent<FurnitureInfo>();
        if (fur.wait)
            return;
        if (!Info.Foodpay)
        {
            Info.Foodpay = true;
            Info.TotalSpent += (int)fur.Income;
            ShopStats.OverallInfo.DailyStats.UpdateCustomerStats(ShopStats.EachDay.CusStats.Served);
        }
        Info.eattime += Time.deltaTime;
        if (Info.eattime >= ByType(typeof(CustomerFactory.EatingTime)))
        {
            fur.SetWaitState(false);
            Release(Info.Destination);
            BackToSeat();
        }
    }

    void UseToilet()
    {
        FurnitureInfo fur = Info.Destination.GetComponent<FurnitureInfo>();
        Info.Action = CustomerFactory.StatesOfAction.Toilet;
        Info.toilettime = 0;
        fur.state = FurnitureInfo.State.Occupied;
        fur.SetCustomerState(false);
        fur.StartIncrease();
    }

    /// <summary>
    /// The toilet fills the bladder (FurnitureInfo); the visitor leaves it at the High state.
    /// </summary>
    void Toilet()
    {
        Info.toilettime += Time.deltaTime;
        if (Percent((int)CustomerFactory.NeedsType.Bladder) < (int)CustomerFactory.CustomerBladderState.High)
            return;
        Release(Info.Destination);
        if (CafeTutorialQuest.ListofQuests[1].Quest == TutorialQuests.TypeOfQuest.UrgentCustomers && CafeTutorialQuest.ListofQuests[1].Accepted
            && CafeTutorialQuest.ListofQuests[1].Objective < CafeTutorialQuest.ListofQuests[1].ObjectiveComplete)
            CafeTutorialQuest.ListofQuests[1].Objective++;
        BackToSeat();
    }

    /// <summary>
    /// Back to the kept computer while play time is left, otherwise off to pay.
    /// </summary>
    void BackToSeat()
    {
        if (GamingSeat && GamingSeat.GetComponent<FurnitureInfo>().customer == gameObject && Info.playtime > 0)
        {
            Info.Destination = GamingSeat;
            Info.Action = CustomerFactory.StatesOfAction.QGame;
        }
        else
            Info.LeaveShop = true;
    }

    /// <summary>
    /// Leaves at once for lack of a computer, food or toilet: the day counts it and it leaves
    /// unhappy, as a visitor nobody served does.
    /// </summary>
    void GiveUp(ShopStats.EachDay.CusStats reason)
    {
        ShopStats.OverallInfo.DailyStats.UpdateCustomerStats(reason);
        Info.Happiness = 0;
        Info.LeaveShop = true;
    }

    #endregion "Visit"

    #region "Leaving"

    /// <summary>
    /// Frees what it used, then walks to the register when it owes money, and out by its exit.
    /// </summary>
    void Leaving()
    {
        if (!leaving)
        {
            leaving = true;
            // Left a table unserved: no stock left, or the waiter never came.
            if (visited && Info.Action == CustomerFactory.StatesOfAction.Eating && !Info.Foodpay)
            {
                bool nofood = CafeEvents.FoodStock - 1 < 0;
                Feedback(nofood ? CustomerFeedbackUI.TypeOfFeedback.NoFood : CustomerFeedbackUI.TypeOfFeedback.NotServe);
                ShopStats.OverallInfo.DailyStats.UpdateCustomerStats(nofood ? ShopStats.EachDay.CusStats.Hungry : ShopStats.EachDay.CusStats.NotServed);
            }
            Release(Info.Destination);
            Release(GamingSeat);
            Info.Action = CustomerFactory.StatesOfAction.QGame;
            Info.Destination = null;
            if (visited && Info.TotalSpent > 0 && register)
                Info.Destination = register;
            else
                Pay();
        }
        WalkingAnimation();
        if (Arrived())
        {
            if (Info.Destination == Exit)
                Gone();
            else
                Pay();
        }
    }

    /// <summary>
    /// Hands what it owes and its tip to the cashier, reports its happiness and turns to the exit.
    /// A happy visitor tips the part of its happiness above 70 as a percent of its bill, e.g. 90
    /// gives 20 percent.
    /// </summary>
    void Pay()
    {
        if (Info.TotalSpent > 0)
        {
            float tip = Info.Happiness > 70 ? (float)(Info.TotalSpent * (Info.Happiness - 70) / 100) : 0;
            FindObjectOfType<CashierAI>().NewCustomerToServe((float)Info.TotalSpent, tip);
            // Nothing is owed any more: GameTutorial tells Pay from Leaving by this.
            Info.TotalSpent = 0;
        }
        entered = false;
        Info.Destination = Exit;
        if (visited)
        {
            FindObjectOfType<ReputationController>().UpdateReputation(Info.Happiness);
            ShopStats.OverallInfo.DailyStats.UpdateCustomerHappiness(Info.Happiness);
            if (!ShopStats.tutorial)
            {
                CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.TotalVisited].Current++;
                if (Info.Happiness > 70)
                    CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.HappyCustomer].Current++;
                CafeAchievements.AchievementList[(int)(Info.Type == CustomerFactory.CustomerType.Teen ? CafeAchievements.TypeOfAchievement.TeenCustomer
                    : Info.Type == CustomerFactory.CustomerType.Adult ? CafeAchievements.TypeOfAchievement.AdultCustomer : CafeAchievements.TypeOfAchievement.SeniorCustomer)].Current++;
            }
        }
    }

    void Gone()
    {
        CustomerFactory.totalcustomers--;
        enabled = false;
        Exit.GetComponent<CustomerFactory>().DestroyCustomer(gameObject);
    }

    /// <summary>
    /// Frees a piece this visitor holds so the next visitor can take it.
    /// </summary>
    void Release(GameObject obj)
    {
        if (!obj || !obj.GetComponent<FurnitureInfo>() || obj.GetComponent<FurnitureInfo>().customer != gameObject)
            return;
        FurnitureInfo fur = obj.GetComponent<FurnitureInfo>();
        if (obj.GetComponent<Computer>())
            obj.GetComponent<Computer>().StopUsingComputer();
        fur.StopIncrease();
        fur.StopDecrease();
        fur.cusseat = false;
        fur.customer = null;
        fur.state = FurnitureInfo.State.Unoccupied;
    }

    #endregion "Leaving"

    #region "Happiness, needs and looks"

    /// <summary>
    /// Every dtimer seconds each unmet need, wait, broken computer and the litter around lower
    /// happiness; every itimer seconds a working computer, a meal or a toilet raises it.
    /// </summary>
    void UpdateHappiness()
    {
        if (!visited)
            return;
        bool waiting = (Info.Action == CustomerFactory.StatesOfAction.QGame && !Info.Destination)
            || (Info.Action == CustomerFactory.StatesOfAction.Eating && Info.Destination.GetComponent<FurnitureInfo>().wait);
        bool broken = Info.Action == CustomerFactory.StatesOfAction.Gaming && Info.Destination.GetComponent<Computer>().IsSpoiled();

        Info.dectimer += Time.deltaTime;
        if (Info.dectimer >= Info.dtimer)
        {
            Info.dectimer = 0;
            GetComponent<RubbishGenerator>().UpdateTrashEffectsOnHappiness();
            if (Percent((int)CustomerFactory.NeedsType.Hunger) < (int)CustomerFactory.CustomerHungerState.Low)
                Info.Happiness -= HappinessStep;
            if (Percent((int)CustomerFactory.NeedsType.Bladder) < (int)CustomerFactory.CustomerBladderState.Low)
                Info.Happiness -= HappinessStep;
            if (waiting || broken)
                Info.Happiness -= HappinessStep;
        }
        Info.inctimer += Time.deltaTime;
        if (Info.inctimer >= Info.itimer)
        {
            Info.inctimer = 0;
            if ((Info.Action == CustomerFactory.StatesOfAction.Gaming && !broken) || (Info.Action == CustomerFactory.StatesOfAction.Eating && !waiting)
                || Info.Action == CustomerFactory.StatesOfAction.Toilet)
                Info.Happiness += HappinessStep;
        }
        Info.Happiness = System.Math.Max(0, System.Math.Min(100, Info.Happiness));
    }

    /// <summary>
    /// Cheat hook: sets happiness to the given value.
    /// </summary>
    public void SetStats(int value)
    {
        Info.Happiness = value;
    }

    /// <summary>
    /// Adds to a need (0 hunger, 1 bladder), never above the type's default.
    /// </summary>
    public void IncreaseStat(int index, int amount)
    {
        Info.NeedsStats[index] = System.Math.Min(Info.NeedsStats[index] + amount, (int)Info.StatsDefault);
    }

    /// <summary>
    /// True once the visitor is on its way out.
    /// </summary>
    public bool Leave()
    {
        return Info.LeaveShop;
    }

    /// <summary>
    /// A free table, searched from the storey of the computer it plays at.
    /// </summary>
    public GameObject FindTableSet()
    {
        return GetComponent<CustomerStoreyChecker>().FindSameStoreyEquipment(CustomerStoreyChecker.FindType.Dining, GetComponent<CustomerStoreyChecker>().GetCompLvl());
    }

    public void WalkingAnimation()
    {
        PlayAnimation(0);
    }

    /// <summary>
    /// Typing at a computer, waiting or eating at a table, sitting in a toilet, waiting for a free
    /// computer, and walking otherwise.
    /// </summary>
    public void UpdateAnimation()
    {
        int clip = 0;
        if (!Info.LeaveShop)
            switch (Info.Action)
            {
                case CustomerFactory.StatesOfAction.Gaming:
                    clip = 1;
                    break;
                case CustomerFactory.StatesOfAction.Toilet:
                    clip = 2;
                    break;
                case CustomerFactory.StatesOfAction.Eating:
                    clip = (Info.Destination && Info.Destination.GetComponent<FurnitureInfo>().wait) ? 3 : 4;
                    break;
                case CustomerFactory.StatesOfAction.QGame:
                    clip = Info.Destination ? 0 : 3;
                    break;
            }
        PlayAnimation(clip);
    }

    /// <summary>
    /// Plays a clip of CustomerAnimationList by index unless it is already playing.
    /// </summary>
    void PlayAnimation(int clip)
    {
        if (!anim || anim.IsPlaying(CustomerAnimationList.listofnames[clip]))
            return;
        anim.Play(CustomerAnimationList.listofnames[clip]);
    }

    #endregion "Happiness, needs and looks"

    #region "Helpers"

    /// <summary>
    /// Sends the NavMeshAgent to Destination when it changes; arrival is within 1.8 units, as for
    /// workers.
    /// </summary>
    bool Arrived()
    {
        if (!Info.Destination)
            return false;
        if (sentto != Info.Destination)
        {
            GetComponent<NavMeshAgent>().destination = Info.Destination.transform.position;
            sentto = Info.Destination;
        }
        return Vector3.Distance(transform.position, Info.Destination.transform.position) <= 1.8f;
    }

    /// <summary>
    /// A need as a percent of the type's default, e.g. 60 of 120 gives 50.
    /// </summary>
    double Percent(int index)
    {
        return Info.NeedsStats[index] / (int)Info.StatsDefault * 100;
    }

    /// <summary>
    /// The value of the Teen, Adult or Senior member of a per-type enum for this visitor's type.
    /// </summary>
    int ByType(System.Type timing)
    {
        return (int)System.Enum.Parse(timing, Info.Type.ToString());
    }

    void Feedback(CustomerFeedbackUI.TypeOfFeedback type)
    {
        if (feedback == (int)type)
            return;
        feedback = (int)type;
        GetComponent<CustomerFeedbackUI>().CallFeedback(type);
    }

    void NoFeedback()
    {
        if (feedback < 0)
            return;
        feedback = -1;
        GetComponent<CustomerFeedbackUI>().StopFeedback();
    }

    #endregion "Helpers"
}
