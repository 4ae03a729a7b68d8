/*
 * Spawns customer objects on a timer and gives each a random look and starting stats. Update
 * either feeds the tutorial through SendInCustomers or, in normal play, adds frame time toward a
 * random interval and then calls CreateCustomer. The interval's bounds come from SetCreationRange
 * and the shop's reputation. Both creation methods instantiate the Adult prefab and swap the head
 * through the per-type body helpers. They then build a CustomerStats value for the object's
 * CustomerInformation and pick an exit from the objects tagged Entry. The static totalcustomers
 * count is shared by all factories and caps CreateCustomer at NumOfCustomers.max.
 */
using UnityEngine;
using System.Collections;

public class CustomerFactory : MonoBehaviour {
    #region "Customer enums"

    public enum GamingTime {
        Teen = 80,
        Adult = 60,
        Senior = 30
    }

    public enum EatingTime {
        Teen = 15,
        Adult = 20,
        Senior = 30
    }

    public enum CustomerBladderState {
        High = 80,
        Average = 50,
        Low = 30
    }

    public enum CustomerHungerState {
        High = 80,
        Average = 50,
        Low = 30
    }

    public enum CustomerNeedsDecreaseTimer {
        Teen = 3,
        Adult = 2,
        Senior = 1
    }

    public enum CustomerNeedsIncreaseTimer {
        Teen = 2,
        Adult = 4,
        Senior = 5
    }

    public enum CustomerRangeTime {
        SunnyMin = 10,
        SunnyMax = 20,
        WindyMin = 8,
        WindyMax = 15,
        RainyMin = 20,
        RainyMax = 35,
        CloudyMin = 15,
        CloudyMax = 30,
        SnowingMin = 15,
        SnowingMax = 20
    }

    public enum DefaultStatsPercent {
        Teen = 150,
        Adult = 120,
        Senior = 100
    }

    public enum NumOfCustomers {
        min = 0,
        max = 20,
    }

    public enum CustomerType {
        Teen = 0,
        Adult,
        Senior,
    }

    public enum CustomerObjective {
        Gaming = 0,
        Eating,
        Both,
    }

    public enum StatesOfAction  // Expresses entire cycle of a single customer action
    {
        QGame = 0,  // Queue up
        Gaming,     // Gaming
        QEat,       // Waiting for food
        EEat,       // Eating
        Eating,     // Eating
        QToilet,    // Queue up
        EToilet,    // Entering the toilet
        Toilet,     // Using the toilet
    }

    /// <summary>Index into CustomerStats.NeedsStats.</summary>
    public enum NeedsType { Hunger = 0, Bladder }

    #endregion "Customer enums"

    #region "Factor enums and fields"

    /// <summary>
    /// A struct, so assigning it copies every field, while NeedsStats and Objective are arrays and
    /// so stay shared between copies.
    /// </summary>
    public struct CustomerStats {   //Stats of things that return customer types.
        public CustomerType Type;
        /// <summary>
        /// Two entries indexed by NeedsType: Hunger at 0, Bladder at 1.
        /// </summary>
        public double[] NeedsStats;
        public double Happiness;
        public bool NeedTrigger;
        public double dtimer;
        public double itimer;
        public double dectimer;
        public double inctimer;
        public double playtime;
        public double eattime;
        public double toilettime;
        public double playstarttime;
        public bool Gamepay;
        public bool Foodpay;   //To indicate whether to pay for what you want.
        public bool LeaveShop;
        public bool PassBy;
        public CustomerObjective Goal;
        public bool[] Objective;
        public StatesOfAction Action;
        public DefaultStatsPercent StatsDefault;
        public double TotalSpent;
        public GameObject Destination;


        /// <summary>
        /// Sets up a visitor of the given type, the one its body is built as.
        /// </summary>
        public CustomerStats(CustomerType type) {
            Type = type;
            Destination = null;
            // Goal is fixed to Gaming here, so the branches below give Objective one false entry
            // and set Action to QGame.
            Goal = CustomerObjective.Gaming;

            if (Goal == CustomerObjective.Both)
                Objective = new bool[2];
            else
                Objective = new bool[1];
            // Not done.
            for (int i = 0; i < Objective.Length; i++) {
                Objective[i] = false;
            }

            if (Goal == CustomerObjective.Both) {
                // Integer Random.Range excludes the upper bound, so the pick is 0 or 1, an even
                // split.
                int ObjectivePicker = UnityEngine.Random.Range(0, 2);
                if (ObjectivePicker == 0)
                    Action = StatesOfAction.QGame;
                else
                    Action = StatesOfAction.QEat;
            } else if (Goal == CustomerObjective.Gaming) {
                Action = StatesOfAction.QGame;
            } else // == Eating
            {
                Action = StatesOfAction.QEat;
            }

            NeedTrigger = false;
            PassBy = Gamepay = Foodpay = LeaveShop = false;
            NeedsStats = new double[2];
            playtime = eattime = toilettime = 0f;
            dectimer = inctimer = 0f;
            TotalSpent = 0f;

            // The needs, the decrease and increase timers and the play time all follow the type;
            // any value other than Adult or Senior, including an out-of-range cast, takes the Teen
            // settings. For an Adult, dtimer is 2, itimer is 4 and playtime is 60 to 65.
            switch (Type) {
                case CustomerType.Adult:
                    for (int i = 0; i < NeedsStats.Length; i++)//Set up the stats (needs) of customer.
                    {
                        NeedsStats[i] = (int)DefaultStatsPercent.Adult;
                    }
                    dtimer = (int)CustomerNeedsDecreaseTimer.Adult;
                    itimer = (int)CustomerNeedsIncreaseTimer.Adult;
                    StatsDefault = DefaultStatsPercent.Adult;
                    // Float Range is inclusive at both ends; playstarttime and playtime start from
                    // the same rolled value.
                    playstarttime = playtime = UnityEngine.Random.Range(60f, 65f);
                    break;
                case CustomerType.Senior:
                    for (int i = 0; i < NeedsStats.Length; i++)//Set up the stats (needs) of customer.
                    {
                        NeedsStats[i] = (int)DefaultStatsPercent.Senior;
                    }
                    dtimer = (int)CustomerNeedsDecreaseTimer.Senior;
                    itimer = (int)CustomerNeedsIncreaseTimer.Senior;
                    StatsDefault = DefaultStatsPercent.Senior;
                    playstarttime = playtime = UnityEngine.Random.Range(30f, 35f);
                    break;
                default:
                    for (int i = 0; i < NeedsStats.Length; i++)//Set up the stats (needs) of customer.
                    {
                        NeedsStats[i] = (int)DefaultStatsPercent.Teen;
                    }
                    dtimer = (int)CustomerNeedsDecreaseTimer.Teen;
                    itimer = (int)CustomerNeedsIncreaseTimer.Teen;
                    StatsDefault = DefaultStatsPercent.Teen;
                    playstarttime = playtime = UnityEngine.Random.Range(80f, 85f);
                    break;
            }

            Happiness = 100;

            if (Action == StatesOfAction.QEat)
                NeedsStats[(int)NeedsType.Hunger] = UnityEngine.Random.Range((int)StatsDefault / 3f, (int)StatsDefault);

            // Replaces the whole needs array, so each need ends as 70 to 99 percent of
            // StatsDefault; for an Adult (120), a roll of 85 gives 102.
            NeedsStats = UpdateNewNeeds((int)StatsDefault);
        }

        private double[] UpdateNewNeeds(double maxamt) {
            double[] needs = new double[2];
            for (int i = 0; i < needs.Length; i++) {
                // Integer Range excludes 100, so amt is 70 to 99 and a need never reaches maxamt.
                double amt = UnityEngine.Random.Range(70, 100);
                needs[i] = (amt / 100) * maxamt;
            }
            return needs;
        }
    }


    #endregion "Factor enums and fields"

    #region "Unity variables"

    public GameObject Teen;
    public GameObject Adult;
    public GameObject Senior;
    public GameObject Customerlist;

    public float Timeinterval;
    public float Currinterval;
    /// <summary>
    /// Static, so the count is shared by every CustomerFactory in the scene, and each factory's
    /// Start puts it back to zero.
    /// </summary>
    public static int totalcustomers = 0;

    public bool Create;
    public bool TutorialCreation = false;
    public GameObject[] ListOfExits;

    public bool SpecialCreationPoint = false;
    public Sprite[] Clothes;

    /// <summary>
    /// Spawn interval bounds in seconds, set per day type by SetCreationRange; Update uses only
    /// their integer values.
    /// </summary>
    public CustomerRangeTime Min;
    public CustomerRangeTime Max;
    #endregion "Unity variables"
    // Use this for initialization
    // Initialize stuff from other objects.
    void Start() {
        // Exits are every object tagged Entry, and CreateCustomer reads a CustomerFactory from
        // each one, so entries are expected to carry this component.
        ListOfExits = GameObject.FindGameObjectsWithTag("Entry");
        Customerlist = GameObject.FindGameObjectWithTag("CustomerList");
        totalcustomers = 0;
    }

    // Update is called once per frame
    // Actual logic
    void Update() {
        // While the tutorial is unfinished, timed spawning stops; at tutorial step 3, one customer
        // is sent in whenever none tagged Customer exist and TutorialCreation is on.
        if (CafeTutorialQuest.Tutorial && !CafeTutorialQuest.NormalTutorialDone) {
            if (CafeTutorialQuest.currtutorial == 3) {
                if (GameObject.FindGameObjectsWithTag("Customer").Length == 0
                    && TutorialCreation) {

                    SendInCustomers();
                }
            }
        } else {
            if (Create && !SpecialCreationPoint) {
                // Frame time builds up in Currinterval until it passes Timeinterval; then one
                // customer is made and a new interval is drawn.
                if (Currinterval > Timeinterval) {
                    CreateCustomer();
                    // Reputation lowers the upper bound. On a Sunny day (10 to 20) with reputation
                    // 50, adjust is 0.5 × 10 = 5, so with FamousScale 1 the next wait is 10 to 15
                    // seconds; at reputation 100 it is 10.
                    float adjust = (float)(ShopStats.OverallInfo.Reputation / 100d) * ((int)Max - (int)Min);
                    Timeinterval = UnityEngine.Random.Range((int)Min * CafeEvents.FamousScale, ((int)Max - adjust) * CafeEvents.FamousScale);
                    Currinterval = 0;
                } else {
                    Currinterval += Time.deltaTime;
                }
            }
            else
            {
                // While spawning is off, the counter is held at the interval. Once spawning
                // resumes, the next frame pushes Currinterval past Timeinterval, so a customer
                // appears on the frame after instead of after a full wait.
                Currinterval = Timeinterval;
            }
        }
    }

    bool CustomerSpawn() {
        // Cap check for CreateCustomer: once 20 are counted, no more are made. SendInCustomers
        // does not call it.
        if (totalcustomers < (int)NumOfCustomers.max)
            return true;

        return false;
    }


    void CreateTeenCustomer(GameObject cus) {
        // Every body starts from the Adult prefab, so the default adult head is hidden first. Then
        // one random teen head is shown, and its material slot 1 gets a random opaque color, each
        // channel 0 to 255 since the integer Range excludes 256.
        cus.transform.Find(CustomerTypes.Adulthead[0]).GetComponent<MeshRenderer>().enabled = (false);

        int headnum = UnityEngine.Random.Range(0, CustomerTypes.Teenhead.Length);
        cus.transform.Find(CustomerTypes.Teenhead[headnum]).GetComponent<MeshRenderer>().enabled = (true);

        cus.transform.Find(CustomerTypes.Teenhead[headnum]).GetComponent<MeshRenderer>().materials[1].color = new Color32((byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), 255);
    }

    void CreateAdultCustomer(GameObject cus) {
        // Hiding before showing matters: if the roll picks head 0, the same head is switched back
        // on.
        cus.transform.Find(CustomerTypes.Adulthead[0]).GetComponent<MeshRenderer>().enabled = (false);
        int headnum = UnityEngine.Random.Range(0, CustomerTypes.Adulthead.Length);
        cus.transform.Find(CustomerTypes.Adulthead[headnum]).GetComponent<MeshRenderer>().enabled = (true);

        // Roll of 0 to 99: below 30 gives the first fixed color, 30 to 59 black, and 60 and up the
        // third, so the split is 30, 30 and 40 percent.
        int hair = UnityEngine.Random.Range(0, 100);
        if (hair < 30) {
            cus.transform.Find(CustomerTypes.Adulthead[headnum]).GetComponent<MeshRenderer>().materials[1].color = new Color32(139, 69, 19, 255);
        } else if (hair < 60) {
            cus.transform.Find(CustomerTypes.Adulthead[headnum]).GetComponent<MeshRenderer>().materials[1].color = Color.black;
        } else {
            cus.transform.Find(CustomerTypes.Adulthead[headnum]).GetComponent<MeshRenderer>().materials[1].color = new Color32(218, 165, 32, 255);
        }
    }

    void CreateSeniorCustomer(GameObject cus) {
        // Create Body.
        cus.transform.Find(CustomerTypes.Adulthead[0]).GetComponent<MeshRenderer>().enabled = (false);
        int headnum = UnityEngine.Random.Range(0, CustomerTypes.Seniorhead.Length);
        cus.transform.Find(CustomerTypes.Seniorhead[headnum]).GetComponent<MeshRenderer>().enabled = (true);

        // Same 30/30/40 split over black, gray and white.
        int hair = UnityEngine.Random.Range(0, 100);
        if (hair < 30) {
            cus.transform.Find(CustomerTypes.Seniorhead[headnum]).GetComponent<MeshRenderer>().materials[1].color = Color.black;
        } else if (hair < 60) {
            cus.transform.Find(CustomerTypes.Seniorhead[headnum]).GetComponent<MeshRenderer>().materials[1].color = Color.gray;
        } else {
            cus.transform.Find(CustomerTypes.Seniorhead[headnum]).GetComponent<MeshRenderer>().materials[1].color = Color.white;
        }
    }

    /// <summary>
    /// Type 1 forces an Adult. Only type 0 parents the new object under Customerlist, so any other
    /// value leaves it at the scene root.
    /// </summary>
    public void CreateCustomer(int type = 0) {
        if (!CustomerSpawn())
            return;
        GameObject customer = null;
        // Random type of Customer.
        CustomerType customerType = (CustomerType)(int)UnityEngine.Random.Range(0.0f, 3.0f);


        // Create Customer GameObject.
        customer = Instantiate(Adult);
        // Counted right after instantiation, before the type override.
        totalcustomers++;
        if (type == 1)
            customerType = CustomerType.Adult;

        // Create Customer Body.
        switch (customerType) {
            case CustomerType.Adult:
                CreateAdultCustomer(customer);
                break;
            case CustomerType.Senior:
                CreateSeniorCustomer(customer);
                break;
            default:
                CreateTeenCustomer(customer);
                break;

        }


        // Create customer object and customer states.
        customer.GetComponent<CustomerInformation>().Info = new CustomerStats(customerType);
        customer.GetComponent<CustomerInformation>().newcus = true;

        // Get random exit, add customer to array, give specifications and positions.
        customer.GetComponent<CustomerInformation>().Exit = ListOfExits[UnityEngine.Random.Range(0, ListOfExits.Length)];
        // Redraws until the chosen exit's factory is not a special creation point, so at least one
        // tagged Entry must have SpecialCreationPoint off for this loop to end.
        while (customer.GetComponent<CustomerInformation>().Exit.GetComponent<CustomerFactory>().SpecialCreationPoint) {
            customer.GetComponent<CustomerInformation>().Exit = ListOfExits[UnityEngine.Random.Range(0, ListOfExits.Length)];
        }
        // The customer starts at this factory's position; OnCollisionEnter then keeps this
        // factory's collider from pushing it.
        customer.transform.position = transform.position;


        // Check whether the customer will come in or pass by or come and leave.
        int prob = UnityEngine.Random.Range(0, 100);
        // Roll of 0 to 99, so 30 percent of customers pass by; LeaveShop and PassBy are set
        // together.
        customer.GetComponent<CustomerInformation>().Info.LeaveShop = (prob < 30) ? true : false;
        customer.GetComponent<CustomerInformation>().Info.PassBy = customer.GetComponent<CustomerInformation>().Info.LeaveShop;

        // Random Clothes for Customer.
        customer.transform.Find("Customer/Body").gameObject.GetComponent<Renderer>().material.mainTexture = Clothes[UnityEngine.Random.Range(0, Clothes.Length)].texture;

        // Starts the visit effect for customers who come in and stops it for passers-by.
        customer.GetComponent<CustomerFeedbackUI>().EnteringCafe(!customer.GetComponent<CustomerInformation>().Info.PassBy);

        if (type == 0)
            customer.transform.parent = Customerlist.transform;

    }

    /// <summary>
    /// Works like CreateCustomer but skips the cap, does not skip special exits, and the customer
    /// always comes in; it still counts toward totalcustomers. The tutorial calls it to bring in
    /// one customer at a time.
    /// </summary>
    public void SendInCustomers(int type = 0) {
        GameObject customer = null;
        // Random type of Customer.
        CustomerType customerType = (CustomerType)(int)UnityEngine.Random.Range(0.0f, 3.0f);


        // Create Customer GameObject.
        customer = Instantiate(Adult);
        totalcustomers++;
        if (type == 1)
            customerType = CustomerType.Adult;

        // Create Customer Body.
        switch (customerType) {
            case CustomerType.Adult:
                CreateAdultCustomer(customer);
                break;
            case CustomerType.Senior:
                CreateSeniorCustomer(customer);
                break;
            default:
                CreateTeenCustomer(customer);
                break;

        }


        // Create customer object and customer states.
        customer.GetComponent<CustomerInformation>().Info = new CustomerStats(customerType);
        customer.GetComponent<CustomerInformation>().newcus = true;

        // Get random exit, add customer to array, give specifications and positions.
        customer.GetComponent<CustomerInformation>().Exit = ListOfExits[UnityEngine.Random.Range(0, ListOfExits.Length)];
        customer.transform.position = transform.position;


        // Check whether the customer will come in or pass by or come and leave.
        customer.GetComponent<CustomerInformation>().Info.LeaveShop = false;
        customer.GetComponent<CustomerInformation>().Info.PassBy = customer.GetComponent<CustomerInformation>().Info.LeaveShop;

        // Random Clothes for Customer.
        customer.transform.Find("Customer/Body").gameObject.GetComponent<Renderer>().material.mainTexture = Clothes[UnityEngine.Random.Range(0, Clothes.Length)].texture;

        customer.GetComponent<CustomerFeedbackUI>().EnteringCafe(true);

        if (type == 0)
            customer.transform.parent = Customerlist.transform;

    }

    public void DestroyCustomer(GameObject obj) {
        Destroy(obj);
    }

    /// <summary>
    /// Sets the spawn interval bounds in seconds: Sunny 10 to 20, Windy 8 to 15, Rainy 20 to 35,
    /// Cloudy 15 to 30, Snowing 15 to 20. Any other day type keeps the previous range.
    /// </summary>
    public void SetCreationRange(ShopStats.GameplayTime.TypeOfDays Daytype) {
        switch (Daytype) {
            case ShopStats.GameplayTime.TypeOfDays.Sunny:
                Min = CustomerRangeTime.SunnyMin;
                Max = CustomerRangeTime.SunnyMax;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Windy:
                Min = CustomerRangeTime.WindyMin;
                Max = CustomerRangeTime.WindyMax;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Rainy:
                Min = CustomerRangeTime.SunnyMax;
                Max = CustomerRangeTime.RainyMax;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Cloudy:
                Min = CustomerRangeTime.WindyMax;
                Max = CustomerRangeTime.CloudyMax;
                break;
            case ShopStats.GameplayTime.TypeOfDays.Snowing:
                Min = CustomerRangeTime.WindyMax;
                Max = CustomerRangeTime.SunnyMax;
                break;
        }
    }

    void OnCollisionEnter(Collision collision) {
        // After first contact with a customer, collisions between this factory and that customer
        // are ignored from then on.
        if (collision.gameObject.tag == "Customer") {
            Physics.IgnoreCollision(gameObject.transform.GetComponent<Collider>(), collision.gameObject.transform.GetComponent<Collider>());
        }
    }
}
