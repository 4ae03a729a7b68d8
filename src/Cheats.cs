/*
 * Provides keyboard debug controls plus the game's speed button. Start records the scene's entry
 * points, resets the static flags, sets the time scale to 1 and copies the inspector CheatsOn into
 * the static CheatOn. Each Update, unless the game is paused or CheatOn is false, polls keys that
 * change money, reputation, events, unlocks and rubbish. Customer spawning, rubbish spam, mass
 * happiness and event choice or cancel run only while the shop is open and the game has not ended.
 * The public speed methods are not gated by CheatOn; they step Timetoggle through 1 to 3 and wrap
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
public class Cheats : MonoBehaviour {

	/// <summary>
	/// Filled with every Entry-tagged object in Start, replacing any inspector value;
	/// CreateCustomer draws from it.
	/// </summary>
	public GameObject[] ListOfEntrances;
	public static bool SkipADay;
	public static bool InfiniteHappiness;
	/// <summary>
	/// Speed level read by UpdateTime: 1 to 3 are real speeds, and 4 is a transient value that
	/// wraps back to 1.
	/// </summary>
	public static int Timetoggle;
	public static bool RubbishSpam;
	public static bool unlocked;
	public static bool unlockTime;
	public bool CheatsOn;
	public static bool CheatOn;

	//time System
	public Sprite NSpeed;
	public Sprite FSpeed;
    public Sprite LockedSpeed;
    public Image SpeedBtnImage;
	public Text FastForwardBtnTxt;

    // Use this for initialization
    void Start()
    {
		ListOfEntrances = GameObject.FindGameObjectsWithTag("Entry");
        SkipADay = false;
        InfiniteHappiness = false;
		Timetoggle = 1;
		Time.timeScale = 1;
        RubbishSpam = true;
		unlockTime = unlocked = false;
		// The static copy lets other classes query the inspector toggle through CheatsIsOn without
		// holding a reference to this component.
		CheatOn = CheatsOn;
    }
    // Update is called once per frame
    void Update()
    {
        // Pausing or turning cheats off stops every key check below, including the
        // infinite-happiness refresh.
        if (GameController.IsGamePause() || !CheatOn)
            return;
        TimeCheater();
        MoneyCheats();
        ReputationCheat();
		EventTrigger();
        ToggleSpamRubbish();
        ToggleCafeQuestWait();
		UnlockedAllLockedItems();
		if (!GameController.end)
			CustomerInfiniteHappy();
        if (ShopStats.StatsofGame.IsOpen() && !GameController.end)
        {
            CreateCustomer();
            SpamRubbish();
            ChangeAllCustomerHappiness();
			ChooseEvent();
			CancelEvents();
        }
    }

	void UnlockedAllLockedItems(){
		// Comma clears every event lock at once. It also sets unlocked, which stays set, so the
		// expansion check below fires again each time expansion becomes disallowed.
		if (Input.GetKeyDown (KeyCode.Comma)) {
			unlocked = true;
			unlockTime = true;
			CafeEvents.LockedIT =
				CafeEvents.LockedPestControl =
				CafeEvents.LockedPlumber =
				CafeEvents.LockedPolice = false;
		}
		// Whenever expansion is disallowed while unlocked, it is reallowed at once: the order
		// counter resets to zero and the total target is multiplied by ExpansionScale, so the
		// target grows each time this fires.
		if (unlocked && !CafeEvents.ExpansionAllowed) {
			CafeEvents.OrderAmountToExpand = 0;
			CafeEvents.OrderTotalAmountToExpand = CafeEvents.OrderTotalAmountToExpand * CafeEvents.ExpansionScale;
			CafeEvents.ExpansionAllowed = true;
		}
	}

    void ToggleCafeQuestWait()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            CafeQuests.WaitForQuest = !CafeQuests.WaitForQuest;
        }
    }

	void CancelEvents(){
		if (!CafeEvents.EventTurnOn)
			return;
		// No event and the Thief event cannot be cancelled here. Shift+E clears any other event,
		// first destroying every Pest object when rodents are active.
		if (CafeEvents.eventnow == CafeEvents.Events.None ||  CafeEvents.eventnow == CafeEvents.Events.Thief )
			return;
		if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift)) {
			if (Input.GetKeyDown (KeyCode.E)) {
				if (CafeEvents.eventnow == CafeEvents.Events.RodentsInfestion) {
					GameObject[] pests = GameObject.FindGameObjectsWithTag ("Pest");
					for (int i = 0; i < pests.Length; i++)
						Destroy (pests [i].gameObject);
				}
				CafeEvents.eventnow = CafeEvents.Events.None;
			}
		}
	}

	void ChooseEvent(){
		if (!CafeEvents.EventTurnOn)
			return;
		if (CafeEvents.eventnow != CafeEvents.Events.None)
			return;
		// Event choice needs Shift held, so the unshifted digit keys stay free for the reputation
		// and happiness cheats.
		if (!Input.GetKey (KeyCode.LeftShift) && !Input.GetKey (KeyCode.RightShift))
			return;
		
		if (Input.GetKeyDown (KeyCode.Alpha1)) {
			CafeEvents.eventnow = CafeEvents.Events.Thief;
			GetComponent<CafeEvents> ().CreateThief ();
		} else  if (Input.GetKeyDown (KeyCode.Alpha2)) {
			CafeEvents.eventnow = CafeEvents.Events.Hackers;
		} else  if (Input.GetKeyDown (KeyCode.Alpha3)) {
			CafeEvents.eventnow = CafeEvents.Events.CloggedToilets;
		} else  if (Input.GetKeyDown (KeyCode.Alpha4)) {
			CafeEvents.eventnow = CafeEvents.Events.RodentsInfestion;
		} else  if (Input.GetKeyDown (KeyCode.Alpha5)) {
			// Low food is forced by setting stock to 5 before the event starts.
			CafeEvents.FoodStock = 5;
			CafeEvents.eventnow = CafeEvents.Events.LowFood;
		} else if (Input.GetKeyDown (KeyCode.Alpha6)) {
			CafeEvents.eventnow = CafeEvents.Events.WaterDown;
		} else  if (Input.GetKeyDown (KeyCode.Alpha7)) {
			CafeEvents.eventnow = CafeEvents.Events.PowerDown;
		} 
		// Starting an event by key also unlocks its matching responder if it was locked, then
		// refreshes the NPC notification panel.
		if (CafeEvents.eventnow != CafeEvents.Events.None) {
			if (CafeEvents.eventnow == CafeEvents.Events.Thief && CafeEvents.LockedPolice)
				CafeEvents.LockedPolice = false;
			else if (CafeEvents.eventnow == CafeEvents.Events.CloggedToilets && CafeEvents.LockedPlumber)
				CafeEvents.LockedPlumber = false;
			else if (CafeEvents.eventnow == CafeEvents.Events.RodentsInfestion && CafeEvents.LockedPestControl)
				CafeEvents.LockedPestControl = false;
			else if (CafeEvents.eventnow == CafeEvents.Events.Hackers && CafeEvents.LockedIT)
				CafeEvents.LockedIT = false;
			GameObject.Find ("NPCBG").GetComponent<NPCNotificationController>().UpdateEventInfo();
		}
	}

	void EventTrigger(){
		// Plain E toggles events on or off; with Shift held, the same key instead cancels the
		// current event in CancelEvents.
		if (Input.GetKeyDown (KeyCode.E) && !Input.GetKey (KeyCode.LeftShift) && !Input.GetKey (KeyCode.RightShift)) {  
			CafeEvents.EventTurnOn = !CafeEvents.EventTurnOn;
		}
		if (Input.GetKeyDown (KeyCode.V)) {  
			CafeEvents.auto = !CafeEvents.auto;
		}
	}

   void TimeCheater()
    {
        // T ends the day through ShopStats.SkipDay after clearing Closed, then sets the static
        // SkipADay flag. EndCurrentDay does the same without a key.
        if (Input.GetKeyDown(KeyCode.T))
        {
            ShopStats.Closed = false;
            GetComponent<ShopStats>().SkipDay();
            Cheats.SkipADay = true;
        }
    }

    public void EndCurrentDay()
    {
        ShopStats.Closed = false;
        GetComponent<ShopStats>().SkipDay();
        Cheats.SkipADay = true;
    }
    void MoneyCheats()
    {
        // With Shift held, M and N repeat every frame the key is down, adding or charging 1000 per
        // frame; without Shift they act once per press.
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (Input.GetKey(KeyCode.M))
            {
                GetComponent<ShopStats>().Profit(1000, null, 0);
            }
            else if (Input.GetKey(KeyCode.N))
            {
                 GetComponent<ShopStats>().Expenses(1000, false);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                GetComponent<ShopStats>().Profit(1000, null, 0);
            }
            else if (Input.GetKeyDown(KeyCode.N))
            {
                GetComponent<ShopStats>().Expenses(1000, false);
            }
        }
    }

    void CreateCustomer()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            bool found = false;
            while (!found)
            {
                // Picks random entrances until it finds one marked SpecialCreationPoint, then
                // sends one customer from it.
                int rand = Random.Range(0, ListOfEntrances.Length);
                if (ListOfEntrances[rand].GetComponent<CustomerFactory>().SpecialCreationPoint)
                {
                    ListOfEntrances[rand].GetComponent<CustomerFactory>().SendInCustomers(0);
                    break;
                }
            }
        }
    }
    void ReputationCheat()
    {
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
        {
            if (Input.GetKeyDown(KeyCode.Alpha8))
                ReputationController.cheat = !ReputationController.cheat;
            return;
        }

        // Key 7 sets reputation to 100. Key 6 drops it by 50, but not below 0, or not below 1
        // while ReputationController.cheat is on. Example: at 30 with that cheat on, 30 - 50 < 1,
        // so 29 is subtracted, leaving 1.
        if (Input.GetKeyDown(KeyCode.Alpha7))
            ShopStats.OverallInfo.Reputation = 100;
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            if (!ReputationController.cheat) 
                ShopStats.OverallInfo.Reputation -= (ShopStats.OverallInfo.Reputation - 50 < 0) ? ShopStats.OverallInfo.Reputation : 50;

            else
              ShopStats.OverallInfo.Reputation -=  (ShopStats.OverallInfo.Reputation - 50 < 1) ? ShopStats.OverallInfo.Reputation-1 : 50;
        }
    }
    void ChangeAllCustomerHappiness()
    {
        if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
            return;
        // Keys 8, 9 and 0 set every current customer's stats to 0, 50 or 100.
        if (Input.GetKeyDown(KeyCode.Alpha8))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < list.Length; i++)
                list[i].GetComponent<CustomerInformation>().SetStats(0);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha9))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < list.Length; i++)
                list[i].GetComponent<CustomerInformation>().SetStats(50);
        }
        else if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < list.Length; i++)
                list[i].GetComponent<CustomerInformation>().SetStats(100);
        }
    }
    void CustomerInfiniteHappy()
    {
        if ((Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
        {
            if (Input.GetKeyDown(KeyCode.Alpha0))
                InfiniteHappiness = !InfiniteHappiness;
        }
        // While the flag is on, every customer is pushed back to 100 each frame.
        if (InfiniteHappiness)
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < list.Length; i++)
                list[i].GetComponent<CustomerInformation>().SetStats(100);
        }
    }
    void ToggleSpamRubbish()
    {
        if (Input.GetKeyDown(KeyCode.X))
            RubbishSpam = !RubbishSpam;
    }
    void SpamRubbish()
    {
        if (Input.GetKeyDown(KeyCode.Z))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < list.Length; i++)
            {
                // Z sets both of each customer's RubbishGenerator timers, time and walkthrowtime,
                // to their end values.
                list[i].GetComponent<RubbishGenerator>().time = list[i].GetComponent<RubbishGenerator>().timeend;
                list[i].GetComponent<RubbishGenerator>().walkthrowtime = list[i].GetComponent<RubbishGenerator>().walkthrowend;
            }
        }
    }
    // Time Controller
    public void IncreaseTime()
    {
        // Each press steps the speed one level; UpdateTime turns the fourth level back into x1.
        Timetoggle = Timetoggle + 1;
        SpeedBtnImage.color = Color.white;
        UpdateTime();
    }

    /// <summary>
    /// Skips the update when the level is unchanged; passing 4 wraps to x1 just as IncreaseTime
    /// does.
    /// </summary>
    public void SetTime(int time)
    {
        if (Timetoggle != time)
        {
            Timetoggle = time;
            UpdateTime();
        }
    }

    /// <summary>
    /// Maps Timetoggle to the time scale, button sprite and label; values outside 1 to 4 change
    /// nothing.
    /// </summary>
    public void UpdateTime()
    {
        if (Timetoggle == 1)
        {
            Time.timeScale = 1;
            SpeedBtnImage.sprite = NSpeed;
            FastForwardBtnTxt.text = "x1";
        }
        else if (Timetoggle == 2)
        {
            Time.timeScale = 2;
            SpeedBtnImage.sprite = FSpeed;
            FastForwardBtnTxt.text = "x2";
        }
        else if (Timetoggle == 3)
        {
            Time.timeScale = 3;
            SpeedBtnImage.sprite = FSpeed;
            FastForwardBtnTxt.text = "x3";
        }
        else if (Timetoggle == 4)
        {
            // Level 4 stands for wrap-around: it shows x1 and stores 1, so repeated IncreaseTime
            // calls cycle 1, 2, 3, 1.
            Time.timeScale = 1;
            SpeedBtnImage.sprite = NSpeed;
            FastForwardBtnTxt.text = "x1";
            Timetoggle = 1;
        }
    }
    public void HighlightSpeedBtn()
    {
        SpeedBtnImage.color = Color.gray;
    }
    public void UnhighlightSpeedBtn()
    {
        SpeedBtnImage.color = Color.white;
    }

	public static bool CheatsIsOn(){
		return CheatOn;
	}
}
