using UnityEngine;

/// <summary>
/// Per-piece state for computers, dining tables and toilets: occupancy, need changes on the seated
/// customer, event visuals and upkeep registration.
/// </summary>
public class FurnitureInfo : MonoBehaviour {

    ///Useful enums to refer to
    public enum Inc
    {
        /// <summary>
        /// Amount added to the customer's need on each increase tick.
        /// </summary>
        Poor = 5,
        Average = 8,
        Best = 10
    }

    public enum DecRate
    {
        /// <summary>
        /// Read as integers and then scaled by 0.1 in UpdateComInfo and UpdateTableInfo, so PoorMin
        /// 1 becomes 0.1.
        /// </summary>
        PoorMin = 1,
        PoorMax = 2,
        AvgMin = 2,
        AvgMax = 4,
        BestMin = 4,
        BestMax = 6
    }

    public enum Rating
    {
        Poor = 0,
        Average = 1,
        Best = 2
    }
    public enum MonthlyMaintance
    {
        Poor = 5,
        Average = 7,
        Best = 10
    }
    public enum Earnings
    {
        Poor = 10,
        Avg = 15,
        Good = 30
    }
    public enum Price
    {
        Poor = 100,
        Average = 200,
        Best = 500
    }

    public enum FurnitureType
    {
        Gaming = 0,
        Dining = 1,
        Washroom = 2
    }

    ///A state of furniture is either not in use, in use, or being waited for.
    public enum State
    {
        Unoccupied = 0,
        Occupied = 1,
        Waiting = 2,
    }

    public bool clone;
    public bool dec;
    public bool inc;
    public bool away;
    public bool wait;
    public bool cusseat;
    public State state;
    public FurnitureType type;
    public GameObject customer;
    public Rating rate;
    public Inc increase;
    public float min;
    public float max;
    public float inctime;
    public float incend;
    public float[] DecStats;

    public int FurnitureID;
    public int FurnitureTypeID;
    public string objname;

    ///Time that customer is to wait before they get angry.
    private float WaitingTime;
    private float WaitingEndTime;

    ///This is used for the save/load system. Do not manually change this value.
    public MonthlyMaintance expenses;
    public Earnings Income;

    ///Extra stuff for event
    public bool EventOn;

    //Particle at toilet
    public ParticleSystem ToiletParticle;
       
    public GameObject ComputerScreen;
    public GameObject ErrorScreen;
    public Sprite PowerDownScreen;


    void Awake() { 
    }

    // Use this for initialization
    void Start()
    {
        // Runs first because the tag decides the type, and the Washroom check below depends on it;
        // it also registers this piece with EquipmentStats once per Start.
        UpdateStats();
        state = State.Unoccupied;
        // Two timers: index 0 drives hunger and index 1 drives bladder decreases.
        DecStats = new float[2];
        incend = 1;
        // Base wait in seconds, which WaitForFood shortens for teens and adults.
        WaitingEndTime = 20;

        EventOn = false;

        if (type == FurnitureType.Washroom)
        {
            // Find returns null when the child is missing, and the following GetComponent call on
            // it then throws.
            ToiletParticle = transform.Find("Cubical").Find("CloggedParticle").GetComponent<ParticleSystem>();
            if (ToiletParticle)
            {
                ToiletParticle.Stop();
                ToiletParticle.Clear();
            }
        }
        cusseat = false;
        customer = null;

        if (CafeTutorialQuest.Tutorial && CafeTutorialQuest.TutorialQuestsOpen)
            if (CafeTutorialQuest.ListofQuests[4].Quest == TutorialQuests.TypeOfQuest.BuyFurniture && CafeTutorialQuest.ListofQuests[4].Accepted)
            {
                // Each static flag makes sure only the first purchase of each type advances the
                // buy-furniture objective.
                if(type == FurnitureType.Dining)
                    if (!TutorialQuests.diningbuy)
                    {
                        TutorialQuests.diningbuy = true;
                        CafeTutorialQuest.ListofQuests[4].Objective += 1;
                    }
                if (type == FurnitureType.Gaming)
                    if (!TutorialQuests.compbuy)
                    {
                        TutorialQuests.compbuy = true;
                        CafeTutorialQuest.ListofQuests[4].Objective += 1;
                    }
                if (type == FurnitureType.Washroom)
                    if (!TutorialQuests.toiletbuy)
                    {
                        TutorialQuests.toiletbuy = true;
                        CafeTutorialQuest.ListofQuests[4].Objective += 1;
                    }
            }
    }
    

    /// <summary>
    /// This is called every frame.
    /// If the furniture is unoccupied, reset the decrease and increase times.
    ///
    /// If the furniture is occupied, increase its stats and decrease the customers stats.
    /// </summary>
    void Update()
    {
        //NOTE -- LOGIC OF HOW THIS WORKS:
        //This handles the logic for the toilet particles(i.e. when to play, when to stop)
        //It works by: Checking if the event goes off, if it is - Check if there is an available toilet
        //If there is, the particle logic will work there then, otherwise the toilet may start clogging up later on another tick
        //It's a failsafe if you will to make sure the event doesn't come off too weird
        if (type == FurnitureType.Washroom)
            if (CafeEvents.eventnow == CafeEvents.Events.CloggedToilets)
            {
                // These toilets play particles only while both the clog event and their own
                // EventOn are active.
                if(ToiletParticle)
                {
                    if (!ToiletParticle.isPlaying && EventOn)       //If the toilet particles are not playing and the Event Is On
                        ToiletParticle.Play();                     //Start playing the clog particles
                    else if (ToiletParticle.isPlaying && !EventOn)  //If the toilet particles are playing and the event is off
                        ToiletParticle.Stop();                     //Then stop the particle system for that toilet
                }
            }
            else if (CafeEvents.eventnow != CafeEvents.Events.CloggedToilets && ToiletParticle)
                if (ToiletParticle.isPlaying)                   //If after all of this, even though the event is off, there are still particles - Stop them
                    ToiletParticle.Stop();


        if (!customer)
        {
           // Forces a reset when the customer has gone or the shop is closed, so leftover flags
           // never carry over to the next customer.
           if (state != State.Unoccupied || !ShopStats.StatsofGame.IsOpen()) { 
                state = State.Unoccupied;
                cusseat = false;
                away = false;
                wait = false;
           }
            // No event running clears this piece's event flag.
            if (CafeEvents.eventnow == CafeEvents.Events.None)
                EventOn = false;

            StopDecrease();
            UpdateComStat();

            UpdateAnimationOfComputer();

            StopIncrease();

            away = false;
            wait = false;

            if (GetComponent<DiningTableFood>())
                GetComponent<DiningTableFood>().HideFood();
        }
        else
        {            


            if (state == State.Occupied)
            {
                // Skips all need changes while the occupant is not tagged Customer.
                if (customer.tag != "Customer")
                    return;
                // Releases the seat right away for a leaving customer, before any stats change
                // this frame.
                if (customer.GetComponent<CustomerInformation>().Info.LeaveShop)
                {
                    state = State.Unoccupied;
                    cusseat = false;
                    away = false;
                    wait = false;
                    customer = null;
                    return;
                }
                IncreaseStats();

                DecreaseStats();

                UpdateGamingStatus();
                UpdateAnimationOfComputer();

                // Runs after stat updates, so a table can flag the customer to leave and the next
                // frame frees the seat.
                Eating();
            }         
        }

    }

    ///
    /// Make the customer wait and set how long they will wait,
    /// depending on the customer type
    ///
    public void WaitForFood()
    {
        // Plays the call sound only once per wait and not over a clip that is already playing.
        if (!wait && !customer.GetComponent<AudioSource>().isPlaying)
        {
            customer.GetComponent<AudioSource>().clip = (AudioClip)Resources.Load("Sound/waiter");
            customer.GetComponent<AudioSource>().pitch = Random.Range(0.7f,1.3f);
            customer.GetComponent<AudioSource>().Play();
        }
        wait = true;
        WaitingTime = WaitingEndTime;
        switch (customer.GetComponent<CustomerInformation>().Info.Type)
        {
            case CustomerFactory.CustomerType.Teen:
                // Teens wait half the base time, 10 s from 20, and adults two thirds, about 13.3
                // s; everyone else waits the full 20 s.
                WaitingTime = WaitingEndTime/2;
                break;
            case CustomerFactory.CustomerType.Adult:
                WaitingTime = 2f / 3f * WaitingEndTime;
                break;
            default:
                break;
        }
        
        return;
    }

    ///
    /// This handles the logic for eating, including decreasing the customer`s stats
    /// if they wait too long
    /// 
    private void Eating()
    {
        //If this furniture is a dining table, and the customer isn't waiting, and doesn't want to leave the shop...
        if (!wait && type == FurnitureType.Dining && !customer.GetComponent<CustomerInformation>().Info.LeaveShop)
        {
            //...start increasing the customers stats
            if (!inc)
            {
                inc = true;
                away = false;
                // inc makes ShowFood run once per sitting, which also keeps stock, quests and
                // achievements from counting twice.
                GetComponent<DiningTableFood>().ShowFood();
                wait = false;
            }
        }
        else if (wait)
        {
            // When no stock is left, the customer leaves unhappy at once instead of waiting out
            // the timer.
            if (CafeEvents.FoodStock-1 < 0) {
                customer.GetComponent<CustomerInformation>().Info.LeaveShop = true;
                customer.GetComponent<CustomerInformation>().Info.Happiness = 0;
                if (customer.GetComponent<CustomerInformation>().GamingSeat)
                    customer.GetComponent<CustomerInformation>().GamingSeat.GetComponent<FurnitureInfo>().cusseat = false;
                return;
            }
            else if (GetComponentInChildren<MouseOverTable>().CheckIsServing() || GetComponent<Serving>().IsServing()) {
                return;
            }
            //The resulting logic is as follows: decrease the WaitingTime...
            WaitingTime -= Time.deltaTime;
            //Is our waiting time less than zero?
            if (WaitingTime < 0)
            {
                //If it is, start the leave shop function for their behaviour
                customer.GetComponent<CustomerInformation>().Info.LeaveShop = true;
                customer.GetComponent<CustomerInformation>().Info.Happiness = 0;
                wait = false;
                if (customer.GetComponent<CustomerInformation>().GamingSeat)
                    customer.GetComponent<CustomerInformation>().GamingSeat.GetComponent<FurnitureInfo>().cusseat = false;
            }

        }
        
    }

    /// <summary>
    /// Start increasing the customers needs. If the furniture is a table,
    /// it makes the customer wait. Otherwise, it starts increasing the customers needs.
    /// </summary>
    public void StartIncrease()
    {
        if (type != FurnitureType.Dining)
        {
            inc = true;
            away = false;
        }
        else
            WaitForFood();

        
    }

    /// <summary>
    /// Stop increasing the customers needs.
    /// </summary>
    public void StopIncrease()
    {
        inc = false;
        inctime = 0;
        away = true;
        wait = false;

        if (type == FurnitureType.Dining)
            GetComponent<DiningTableFood>().HideFood();
    }

    /// <summary>
    /// Increase the customers needs.
    /// </summary>
    void IncreaseStats()
    {
        if (inc)
        {
            // Gives one increase per incend seconds, which Start sets to 1 s.
            if (inctime < incend)
            {
                inctime += Time.deltaTime;
                return;
            }
            inctime = 0;
            //If its a toilet increase the bladder
            if (type == FurnitureType.Washroom)
                customer.GetComponent<CustomerInformation>().IncreaseStat((int)CustomerFactory.NeedsType.Bladder, (int)increase);
            if (type == FurnitureType.Dining)
            {
                customer.GetComponent<CustomerInformation>().IncreaseStat((int)CustomerFactory.NeedsType.Hunger, (int)increase);
                // Eating also takes 0.05 from the bladder stat on each tick.
                customer.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Bladder] -= .05f;
                GetComponent<DiningTableFood>().UpdateFood(customer);

            }


        }
    }

    /// <summary>
    /// Useful function that handles the decreasing amount for the hunger(Decrease1) and bladder(Decrease2) stats, works out the amounts based off the
    /// customer type, creates the decrease values and removes the one for the given stat off the customer`s stats, nice and simple.
    /// </summary>
    public void DecreasingAmount(int index)
    {
        float Decrease1 = 0f;
        float Decrease2 = 0f;

        switch (customer.GetComponent<CustomerInformation>().Info.Type)
        {
            case CustomerFactory.CustomerType.Adult:
                Decrease1 = UnityEngine.Random.Range(0.03f, 0.06f);
                Decrease2 = UnityEngine.Random.Range(0.04f, 0.07f);
                break;
            case CustomerFactory.CustomerType.Teen:
                Decrease1 = UnityEngine.Random.Range(0.01f, 0.04f);
                Decrease2 = UnityEngine.Random.Range(0.01f, 0.04f);
                break;
            case CustomerFactory.CustomerType.Senior:
                Decrease1 = UnityEngine.Random.Range(0.05f, 0.08f);
                Decrease2 = UnityEngine.Random.Range(0.07f, 0.11f);
                break;
        }

        // Multiplying by 50 turns the ranges into points; a Senior hunger roll of 0.06 removes 3.
        Decrease1 = Decrease1 * 50;
        Decrease2 = Decrease2 * 50;
        customer.GetComponent<CustomerInformation>().Info.NeedsStats[index] -= index == 0 ? Decrease1 : Decrease2;
    }
    /// <summary>
    /// Stop decreasing the customers needs.<para>This is a helper function for decreasing the stats twice.</para>
    /// </summary>
    public void StopHungerDecreaseTutorial()
    {
        dec = false;
        DecStats[0] = 0;
        away = true;
    }
    /// <summary>
    /// Stop decreasing the customers needs.<para>This is a helper function for decreasing the stats twice.</para>
    /// </summary>
    public void StopBladderDecreaseTutorial()
    {
        dec = false;
        DecStats[1] = 0;
        away = true;
    }
    /// <summary>
    /// Start decreasing the customers needs.
    /// </summary>
    public void StartDecreaseTutorial()
    {
        dec = true;
        for (int i = 0; i < DecStats.Length; i++)
        {
            // A 0.1 s first delay in the tutorial, against 0.5 s in StartDecrease; after that each
            // timer repeats every 1 s.
            DecStats[i] = 0.1f;
        }
        
        away = false;
    }

    /// <summary>
    /// Start decreasing the customers needs.
    /// </summary>
    public void StartDecrease()
    {
        dec = true;
        for (int i = 0; i < DecStats.Length; i++)
        {
            DecStats[i] = 0.5f;
        }
    

        away = false;
    

    }

    /// <summary>
    /// Stops decreasing the customers needs.
    /// </summary>
    public void StopDecrease() {
        dec = false;
        for (int i = 0; i < DecStats.Length; i++)
        {
            DecStats[i] = 0;
        }
        away = true;
    }

    private void UpdateGamingStatus()
    {
        if (type == FurnitureType.Gaming)
            customer.GetComponent<CustomerInformation>().Info.playtime -= Time.deltaTime;
    }

    /// <summary>
    /// Decrease the customers needs.
    /// </summary>
    void DecreaseStats()
    {
        // Non-computer furniture lowers needs only while the customer is in the Gaming action.
        if (type != FurnitureType.Gaming)
            if (customer.GetComponent<CustomerInformation>().Info.Action != CustomerFactory.StatesOfAction.Gaming)
                return;
        if (dec) {
            for (int i = 0; i < DecStats.Length; i++)
            {
                DecStats[i] -= Time.deltaTime;
                if (DecStats[i] <= 0)
                {
                    // Each timer lowers its own stat: 0 hunger, 1 bladder.
                    DecStats[i] = 1;
                    DecreasingAmount(i);
                }
            }
        }
    }

    /// <summary>
    /// Each tag check leaves the fields untouched unless the tag matches, so at most one of the
    /// three setters applies.
    /// </summary>
    void UpdateStats()
    {
        UpdateComInfo();
        UpdateTableInfo();
        UpdateTolietInfo();
        UpdateEquipment(type, expenses);
    }

    /// <summary>
    /// Grabs the toilet stats from the tag and adds them to the required stats
    /// </summary>
    void UpdateTolietInfo()
    {
        if (gameObject.tag == "Toilet")
        {
            increase = Inc.Average;
            expenses = MonthlyMaintance.Best;
            type = FurnitureType.Washroom;
            objname = "Toilet";
        }
    }

    /// <summary>
    /// Grabs the computer stats from the tag and adds them to the required stats
    /// </summary>
    void UpdateComInfo()
    {
        if (gameObject.tag == "PoorComSet")
        {
            min = (int)DecRate.PoorMin;
            max= (int)DecRate.PoorMax;
            Income = Earnings.Poor;
            increase = Inc.Poor;
            expenses = MonthlyMaintance.Poor;
            type = FurnitureType.Gaming;
            objname = "Poor Computer";
        }
        else if (gameObject.tag == "AvgComSet")
        {
            min = (int)DecRate.AvgMin;
            max = (int)DecRate.AvgMax;
            Income = Earnings.Avg;
            increase = Inc.Average;
            expenses = MonthlyMaintance.Average;
            type = FurnitureType.Gaming;
            objname = "Avg Computer";
        }
        else if (gameObject.tag == "BestComSet")
        {
            min = (int)DecRate.BestMin;
            max = (int)DecRate.BestMax;
            Income = Earnings.Good;
            expenses = MonthlyMaintance.Best;
            increase = Inc.Best;
            type = FurnitureType.Gaming;
            objname = "Best Computer";
        }

        // Runs even when no computer tag matched; a table sets and scales its own in UpdateTableInfo.
        min *= .1f;
        max *= .1f;

    }

    /// <summary>
    /// Grabs the dining table stats from the tag and adds them to the required stats
    /// </summary>
    void UpdateTableInfo()
    {
        
        if (gameObject.tag == "PoorDineSet")
        {
            min = (int)DecRate.PoorMin;
            max = (int)DecRate.PoorMax;
            Income = Earnings.Poor;
            increase = Inc.Poor;
            expenses = MonthlyMaintance.Poor;
            type = FurnitureType.Dining;
            rate = Rating.Poor;
            objname = "Poor Table";
        }
        else if (gameObject.tag == "AvgDineSet")
        {
            min = (int)DecRate.AvgMin;
            max = (int)DecRate.AvgMax;
            Income = Earnings.Avg;
            increase = Inc.Average;
            expenses = MonthlyMaintance.Average;
            type = FurnitureType.Dining;
            rate = Rating.Average;
            objname = "Avg Table";
        }
        else if (gameObject.tag == "BestDineSet")
        {
            min = (int)DecRate.BestMin;
            max = (int)DecRate.BestMax;
            Income = Earnings.Good;
            expenses = MonthlyMaintance.Best;
            increase = Inc.Best;
            type = FurnitureType.Dining;
            rate = Rating.Best;
            objname = "Best Table";
        }
        // Only a table's own values; a computer's were scaled in UpdateComInfo.
        if (type == FurnitureType.Dining)
        {
            min *= .1f;
            max *= .1f;
        }
    }

    /// <summary>
    /// If the furniture is a computer - do a stat check and push it to the computer logic
    /// </summary>
    void UpdateComStat()
    {
        if (gameObject.tag == "PoorComSet" || gameObject.tag == "AvgComSet" || gameObject.tag == "BestComSet")
        {
            // Runs on every frame with no customer, keeping the computer released.
            GetComponent<Computer>().StopUsingComputer();
            if(!ShopStats.StatsofGame.IsOpen() && GetComponent<EventFeedbackUI>())
                GetComponent<EventFeedbackUI>().UpdateComStat();
        }
    }

    public FurnitureType GetFurnitureType()
    {
        return type;
    }

    public MonthlyMaintance GetMaintainCost()
    {
        return expenses;
    }

    /// <summary>
    /// Every call increments the shared totals, so it has to run only once per piece or IDs and
    /// monthly costs will be counted twice.
    /// </summary>
    public void UpdateEquipment(FurnitureType EType, MonthlyMaintance Cost)
    {

        ///For save stuff. Doesn`t really have to be public tbh
        
        EquipmentStats.TotalEquipment++;    ///Increments the total amount of equipment (furniture to be exact) of the game

        EquipmentStats.TypeOfEquipment equipment = new EquipmentStats.TypeOfEquipment();
        equipment.Cost = Cost;
        // Assigns the new running total, so the first piece ever registered gets ID 1.
        equipment.EquipmentID = FurnitureID = EquipmentStats.TotalEquipment;    ///This will help for identitfication in short - first instance = 1, so on and so forth. Mainly just for identitification purposes.
        equipment.EquipmentName = this.gameObject.tag;
        switch (EType) {
            case FurnitureType.Gaming:
                EquipmentStats.TotalComputers++;
                equipment.EquipmentTypeID = FurnitureTypeID = EquipmentStats.TotalComputers;    ///Increments the total amount of computers in the game

                EquipmentStats.AddEquipment(EType, Cost, this.gameObject, EquipmentStats.Equipments.Computers);
            break;
            case FurnitureType.Dining:
                EquipmentStats.TotalDiningTables++;
                equipment.EquipmentTypeID = FurnitureTypeID = EquipmentStats.TotalDiningTables; ///Increments the total amount of dining tables in the game

                EquipmentStats.AddEquipment(EType, Cost, this.gameObject, EquipmentStats.Equipments.DiningTables);
            break;
            case FurnitureType.Washroom:
                EquipmentStats.TotalToliet++;
                equipment.EquipmentTypeID = FurnitureTypeID = EquipmentStats.TotalToliet;   ///Increments the total amount of toilets in the game

                EquipmentStats.AddEquipment(EType, Cost, this.gameObject, EquipmentStats.Equipments.Toilets);
            break;
        }

        EquipmentStats.AddNewEquipment();    ///Keeps track of the number of pieces of furniture bought in a month, so we can remove the total cost at the end of month (FinancesCont)

    }

    void UpdateAnimationOfComputer()
    {
        // Only computers with a screen assigned are animated.
        if (type != FurnitureType.Gaming || !ComputerScreen)   //Do this only for computer stuffs
            return;
        if(!customer)
        {
            // A hacked, empty computer shows the error screen and flickers the screen tint to a
            // random colour every frame.
            if(CafeEvents.eventnow == CafeEvents.Events.Hackers && EventOn)
            {
                if(ComputerScreen.GetComponent<Animator>().enabled)
                        ComputerScreen.GetComponent<Animator>().enabled = false;
                if(!ErrorScreen.activeSelf)
                {
                    ErrorScreen.SetActive(true);
                    ComputerScreen.SetActive(false);
                }
                ComputerScreen.GetComponent<SpriteRenderer>().material.color = new Color32((byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), 255);
            }
            else
            {
                if(ComputerScreen.GetComponent<Animator>().enabled)
                        ComputerScreen.GetComponent<Animator>().enabled = false;
                // With no event, an empty computer turns its screen off; during a power cut it
                // shows the power-down sprite with a flickering tint.
                if (CafeEvents.eventnow != CafeEvents.Events.PowerDown)
                {
                    if ((ComputerScreen.activeSelf))
                    {
                        ComputerScreen.SetActive(false);
                    }
                }
                else
                {
                    if(!ComputerScreen.activeSelf)
                        ComputerScreen.SetActive(true);
                    if(ComputerScreen.GetComponent<SpriteRenderer>().sprite != PowerDownScreen)
                        ComputerScreen.GetComponent<SpriteRenderer>().sprite = PowerDownScreen;
                    ComputerScreen.GetComponent<SpriteRenderer>().material.color = new Color32((byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), 255);
                }
                if (ErrorScreen.activeSelf)
                    ErrorScreen.SetActive(false);
            }
                
        }
        else
        {
            if(!ComputerScreen.activeSelf)
                ComputerScreen.SetActive(true);

            if(customer.GetComponent<CustomerInformation>().Info.Action != CustomerFactory.StatesOfAction.Gaming)
            {
                // If the animator is on and no event applies, stopping it is the only step; the
                // hacker branch runs only when that first test fails.
                if(ComputerScreen.GetComponent<Animator>().enabled && !EventOn)
                    ComputerScreen.GetComponent<Animator>().enabled = false;
                else if(CafeEvents.eventnow == CafeEvents.Events.Hackers && EventOn)
                {
                    if(ComputerScreen.GetComponent<Animator>().enabled)
                        ComputerScreen.GetComponent<Animator>().enabled = false;
                    if(!ErrorScreen.activeSelf)
                    {
                        ErrorScreen.SetActive(true);
                        ComputerScreen.SetActive(false);
                    }
                    ComputerScreen.GetComponent<SpriteRenderer>().material.color = new Color32((byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), 255);
                }

                if(CafeEvents.eventnow == CafeEvents.Events.PowerDown)
                {
                    if(!ComputerScreen.activeSelf)
                        ComputerScreen.SetActive(true);
                    if(ComputerScreen.GetComponent<Animator>().enabled)
                        ComputerScreen.GetComponent<Animator>().enabled = false;
                    if(ComputerScreen.GetComponent<SpriteRenderer>().sprite != PowerDownScreen)
                        ComputerScreen.GetComponent<SpriteRenderer>().sprite = PowerDownScreen;
                    ComputerScreen.GetComponent<SpriteRenderer>().material.color = new Color32((byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), (byte)UnityEngine.Random.Range(0,256), 255);
                }
            }
                
            else
            {
                // A gaming customer gets the animated screen with its tint reset to white.
                if(!ComputerScreen.GetComponent<Animator>().enabled)
                    ComputerScreen.GetComponent<Animator>().enabled = true;
                if(ComputerScreen.GetComponent<SpriteRenderer>().material.color != Color.white)
                    ComputerScreen.GetComponent<SpriteRenderer>().material.color = Color.white;
            }
        }
        
        
    }

    public bool IsAway()
    {
        return away;
    }

    /// <summary>
    /// Writes the same away flag that StartDecrease and StopDecrease control.
    /// </summary>
    public void SetCustomerState(bool newstate)
    {
        away = newstate;
    }
    public void SetWaitState(bool newstate)
    {
        wait = newstate;
    }
}
