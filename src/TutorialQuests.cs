/*
 * Runs the tutorial quest board. It builds the shared CafeTutorialQuest.ListofQuests array,
 * advances each slot's progress every frame and drives the accept buttons and quest texts. Each
 * slot starts with the TypeOfQuest equal to its index. A first click on the slot's button accepts
 * the quest; a click after the objective is met completes it, which either swaps in a follow-up
 * quest or marks the slot NONE. Update reads scene tags, Tech.m_noOfFix and CafeEvents food stock
 * to move Objective, and UpdateQuestProgress latches ObjectiveReached and pays the reward once per
 * quest. Static fields are reset in Awake, and Initialize runs in Start before any Update reads
 * the list.
 */
using UnityEngine;
using UnityEngine.UI;
public class TutorialQuests : MonoBehaviour
{
    /// <summary>
    /// Target Objective value for each quest. Members may share a value: HungryCustomers and
    /// UrgentCustomers are both 5, and Initialize also reads FixComputers' 5 as the target for the
    /// first two quest types.
    /// </summary>
    public enum ObjectiveOfQuest
    {
        HungryCustomers = 5,
        UrgentCustomers = 5,
        DirtySurroundings = 10,
        Events = 4,
        BuyFurniture = 3,
        ReplenishFood = 100,
        FixComputers = 5,
        HireWorkers = 3,
    }
    /// <summary>
    /// Money passed to ShopStats.Profit when a quest's objective is reached, after being cast to
    /// float into RewardAmt and shown in currency format.
    /// </summary>
    public enum RewardAmount
    {
        HungryCustomers = 200,
        UrgentCustomers = 200,
        DirtySurroundings = 500,
        Events = 1000,
        BuyFurniture = 1000,
        ReplenishFood = 1000,
        FixComputers = 1000,
        HireWorkers = 1000,
    }
    /// <summary>
    /// Initialize casts each slot index to this type, so a slot's starting quest matches its
    /// position. NONE marks a slot whose quest chain has ended, and UpdateQuestTxt and
    /// UpdateAcceptBtn treat it as finished.
    /// </summary>
    public enum TypeOfQuest
    {
        HungryCustomers =0,
        UrgentCustomers =1,
        DirtySurroundings =2,
        Events =3,
        BuyFurniture =4,
        ReplenishFood =5,
        FixComputers =6,
        HireWorkers =7,
        NONE =8,
    };
    /// <summary>
    /// Both arrays are sized to the quest list in Initialize, with every CompletedQuests entry
    /// false and every Completion entry true.
    /// </summary>
    public static bool[] CompletedQuests;
    public static bool[] Completion;
    public GameObject[] CancelBtns;
    public GameObject[] AcceptBtns;
    /// <summary>
    /// Read in this class only to build the BuyFurniture progress text; Awake clears them along
    /// with the hire flags.
    /// </summary>
    public static bool compbuy;
    public static bool toiletbuy;
    public static bool diningbuy;
    /// <summary>
    /// Set in Update the first time a second object with the matching worker tag exists, so each
    /// worker type adds at most one to the HireWorkers objective.
    /// </summary>
    public static bool hiretech;
    public static bool hirecleaner;
    public static bool hirewaiter;
    /// <summary>
    /// Counts completion clicks in AcceptQuest, not objectives reached; CheckIfAllTutorialIsDone
    /// compares it with 8.
    /// </summary>
    public static int QuestCompleted;
    public Text QuestInfo;
    public GameObject CompleteQuest;
    /// <summary>
    /// Tech.m_noOfFix at the moment FixComputers was accepted, subtracted later so that only fixes
    /// made after acceptance count.
    /// </summary>
    public static int InitialNumberOfFixs;
    public GameObject ShopInfo;
    /// <summary>
    /// Static fields outlive a scene reload, so they are cleared here before Start or Update of
    /// this component reads them.
    /// </summary>
    void Awake()
    {
        diningbuy = toiletbuy = compbuy = false;
        hirewaiter = hirecleaner = hiretech = false;
        QuestCompleted = 0;
        InitialNumberOfFixs = 0;
    }
    void Start()
    {
        // Cancel buttons are disabled here, and nothing in this class enables them again.
        // Initialize then builds the list before the first Update indexes it.
        DisableCancelBtn();
        Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        // The buttons and texts refresh before this frame's polling below, so changes made by the
        // tag, fix and stock checks appear on the next frame.
        CheckIfAllTutorialIsDone();
        UpdateAcceptBtn();
        UpdateQuestProgress();
        // Slot 2 holds FixComputers only after its DirtySurroundings quest is completed. The
        // objective is recomputed from the global fix count each frame: 7 fixes at acceptance and
        // 12 now gives 5, which reaches the target of 5.
        if (CafeTutorialQuest.ListofQuests[2].Quest == TypeOfQuest.FixComputers && CafeTutorialQuest.ListofQuests[2].Accepted
            && !CafeTutorialQuest.ListofQuests[2].ObjectiveReached)
        {
            CafeTutorialQuest.ListofQuests[2].Objective = Tech.m_noOfFix - InitialNumberOfFixs;
        }
        // Slot 2 starts as DirtySurroundings: each drop in the number of trash objects since the
        // last frame counts as cleaned, from the count taken when the list was built.
        if (CafeTutorialQuest.ListofQuests[2].Quest == TypeOfQuest.DirtySurroundings && !CafeTutorialQuest.ListofQuests[2].ObjectiveReached)
        {
            int trash = GameObject.FindGameObjectsWithTag("Trash").Length;
            // Drops are added only while the quest is accepted, but the stored count is refreshed
            // every frame, so trash cleared before acceptance is never counted. A stored 6 with 4
            // now adds 2, while new trash only raises the stored count.
            if (CafeTutorialQuest.ListofQuests[2].Accepted && trash < CafeTutorialQuest.ListofQuests[2].currtrash)
                CafeTutorialQuest.ListofQuests[2].Objective += CafeTutorialQuest.ListofQuests[2].currtrash - trash;
            CafeTutorialQuest.ListofQuests[2].currtrash = trash;
        }
        // Slot 4 starts as BuyFurniture and becomes HireWorkers after completion. Each check needs
        // more than one tagged object, so a single worker already in the scene does not count, and
        // the flags keep any type from adding twice.
        if (CafeTutorialQuest.ListofQuests[4].Quest == TypeOfQuest.HireWorkers && CafeTutorialQuest.ListofQuests[4].Accepted
            && !CafeTutorialQuest.ListofQuests[4].ObjectiveReached)
        {
            if (GameObject.FindGameObjectsWithTag("Technician").Length > 1 && !hiretech)
            {
                hiretech = true;
                CafeTutorialQuest.ListofQuests[4].Objective += 1;
            }
            if (GameObject.FindGameObjectsWithTag("Cleaner").Length > 1 && !hirecleaner)
            {
                hirecleaner = true;
                CafeTutorialQuest.ListofQuests[4].Objective += 1;
            }
            if (GameObject.FindGameObjectsWithTag("Waiter").Length > 1 && !hirewaiter)
            {
                hirewaiter = true;
                CafeTutorialQuest.ListofQuests[4].Objective += 1;
            }
        }
        // Slot 0 turns from HungryCustomers into ReplenishFood on completion. When stock exactly
        // equals the maximum, Objective jumps to its target of 100, and the next frame's
        // UpdateQuestProgress, which runs earlier in Update, marks it reached.
        if (CafeTutorialQuest.ListofQuests[0].Quest == TypeOfQuest.ReplenishFood && CafeTutorialQuest.ListofQuests[0].Accepted
            && !CafeTutorialQuest.ListofQuests[0].ObjectiveReached)
        {
            if (CafeEvents.FoodStock == CafeEvents.MaxFoodStock)
                CafeTutorialQuest.ListofQuests[0].Objective = CafeTutorialQuest.ListofQuests[0].ObjectiveComplete;
        }
    }
    /// <summary>
    /// Sizes the list from the sibling CafeTutorialQuest component's ListOfTutorialQuests and fills
    /// each slot with its starting quest, zero progress, and the target and reward chosen below.
    /// </summary>
    void Initialize()
    {
        //Initialize CafeTutorialQuests
        CafeTutorialQuest.ListofQuests = new CafeTutorialQuest.QuestInfo[this.GetComponent<CafeTutorialQuest>().ListOfTutorialQuests.Length];
        for (int i = 0; i < CafeTutorialQuest.ListofQuests.Length; ++i)
        {
            CafeTutorialQuest.ListofQuests[i].Quest = (TypeOfQuest)i;
            CafeTutorialQuest.ListofQuests[i].ObjectiveReached = false;
            CafeTutorialQuest.ListofQuests[i].Accepted = false;
            CafeTutorialQuest.ListofQuests[i].Objective = 0;
            // HungryCustomers and UrgentCustomers (values below 2) share the target 5 with
            // FixComputers. The first two get the 200 reward and FixComputers gets 1000. A type
            // with no branch here keeps the default zero target and reward.
            if ((int)CafeTutorialQuest.ListofQuests[i].Quest < 2 || CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.FixComputers)
            {
                if ((int)CafeTutorialQuest.ListofQuests[i].Quest < 2)
                    CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.UrgentCustomers;
                else
                    CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.FixComputers;
                CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.FixComputers;
            }
            else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.DirtySurroundings)
            {
                CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.DirtySurroundings;
                CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.DirtySurroundings;
            }
            else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.Events)
            {
                CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.Events;
                CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.Events;
            }
            else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.BuyFurniture)
            {
                CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.BuyFurniture;
                CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.BuyFurniture;
            }
            else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.HireWorkers)
            {
                CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.HireWorkers;
                CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.HireWorkers;
            }
            // Every slot stores the current trash count as the baseline for the DirtySurroundings
            // check in Update.
            CafeTutorialQuest.ListofQuests[i].currtrash = GameObject.FindGameObjectsWithTag("Trash").Length;
        }
        CompletedQuests = new bool[CafeTutorialQuest.ListofQuests.Length];
        Completion = new bool[CafeTutorialQuest.ListofQuests.Length];
        for(int i = 0; i < CompletedQuests.Length; ++i)
        {
            CompletedQuests[i] = false;
            Completion[i] = true;
        }
        // Sets the button labels immediately so they are correct before the first Update.
        UpdateAcceptBtn();
    }
    void UpdateQuestsProgression()
    {
    }
    void UpdateCurrentQuest(int index)
    {
        switch (CafeTutorialQuest.ListofQuests[index].Quest)
        {
            case TypeOfQuest.HungryCustomers:
                break;
            case TypeOfQuest.UrgentCustomers:
                break;
            case TypeOfQuest.DirtySurroundings:
                break;
            case TypeOfQuest.Events:
                break;
            case TypeOfQuest.BuyFurniture:
                break;
        }

    }
    /// <summary>
    /// Refreshes each slot's text, then latches ObjectiveReached on the first frame Objective meets
    /// its target, so ShowCompletedQuest and its reward run once per quest. The latch is cleared
    /// only when AcceptQuest swaps in a follow-up quest.
    /// </summary>
    void UpdateQuestProgress()
    {
        //Update the quest's Progression, so that players know how much more till quest complete
        for(int i =0; i<CafeTutorialQuest.ListofQuests.Length; ++i)
        { 
            UpdateQuestTxt(i);
            if (CafeTutorialQuest.ListofQuests[i].Objective >= CafeTutorialQuest.ListofQuests[i].ObjectiveComplete)
            {
                if (!CafeTutorialQuest.ListofQuests[i].ObjectiveReached)
                {
                    CafeTutorialQuest.ListofQuests[i].ObjectiveReached = true;
                    ShowCompletedQuest(i);
                }
            }
        }
    }
    void CheckIfAllTutorialIsDone()
    {
        // QuestCompleted rises once per completion click. With five slots, the five first quests
        // plus the three follow-ups set in AcceptQuest make eight. The flag is set here and not
        // cleared in this class.
        if (QuestCompleted == 8)
        {
            if (!CafeTutorialQuest.TutorialQuestsDone)
            {
                CafeTutorialQuest.TutorialQuestsDone = true;
            }
        }
    }
    /// <summary>
    /// Indexes ListofQuests by button position, so the list must have at least as many slots as
    /// AcceptBtns. A quest not yet accepted shows ACCEPT and is clickable; a running quest shows
    /// the in-progress label and is disabled; a reached quest shows DONE and is clickable, except
    /// in a NONE slot, where the button is disabled so the finished chain cannot be completed
    /// again.
    /// </summary>
    void UpdateAcceptBtn()
    {
        //Update AcceptBtn whether to disable or enable btn (Also update the text)
        for (int i = 0; i < AcceptBtns.Length; ++i)
        { 
            if (CafeTutorialQuest.ListofQuests[i].Accepted)
            {
                if (CafeTutorialQuest.ListofQuests[i].ObjectiveReached)
                {
                    //DONE
                    ((AcceptBtns[i].transform.Find("Text")).gameObject.GetComponent<Text>()).text = "DONE";
                    if(!AcceptBtns[i].GetComponent<Button>().interactable && CafeTutorialQuest.ListofQuests[i].Quest != TypeOfQuest.NONE)
                        AcceptBtns[i].GetComponent<Button>().interactable = true;
                    else if(AcceptBtns[i].GetComponent<Button>().interactable && CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.NONE)
                        AcceptBtns[i].GetComponent<Button>().interactable = false;
                }
                else
                {
                    //IN PROGRESS
                    ((AcceptBtns[i].transform.Find("Text")).gameObject.GetComponent<Text>()).text = "IN\nPROGESS";
                    if (AcceptBtns[i].GetComponent<Button>().interactable)
                        AcceptBtns[i].GetComponent<Button>().interactable = false;
                }
            }
            else
            {
                //SET TO ACCEPT
                ((AcceptBtns[i].transform.Find("Text")).gameObject.GetComponent<Text>()).text = "ACCEPT";
                if (!AcceptBtns[i].GetComponent<Button>().interactable)
                    AcceptBtns[i].GetComponent<Button>().interactable = true;
            }
        }
    }
    void DisableCancelBtn()
    {
        for (int i = 0; i < CancelBtns.Length; ++i)
        {
            CancelBtns[i].GetComponent<Button>().interactable = false;
        }
    }
    /// <summary>
    /// Handles both clicks on a slot's button, found by matching btn against AcceptBtns. The first
    /// click accepts the quest; a later click after the objective is reached completes it. A click
    /// while the quest is in progress matches neither branch and does nothing.
    /// </summary>
    public void AcceptQuest(GameObject btn) //pass the specific button gameobject over.
    {
        for (int i = 0; i < AcceptBtns.Length; ++i)
        {
            if (AcceptBtns[i].gameObject == btn && !CafeTutorialQuest.ListofQuests[i].Accepted)
            {
                if(CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.FixComputers)
                {
                    // Only the fix count at the moment of acceptance matters; Update and
                    // UpdateQuestTxt subtract it from the running total.
                    InitialNumberOfFixs = Tech.m_noOfFix;
                }
                CafeTutorialQuest.ListofQuests[i].Accepted = true;
                return; //break out from loop
            }
            //COMPLETE
            else if (AcceptBtns[i].gameObject == btn && CafeTutorialQuest.ListofQuests[i].Accepted && CafeTutorialQuest.ListofQuests[i].ObjectiveReached)
            {
                //reset quest for cafequests
                if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.HungryCustomers)
                {
                    // Completing HungryCustomers hands the slot to ReplenishFood. Accepted and
                    // ObjectiveReached go back to false, so the button reads ACCEPT again and the
                    // new quest can latch its own completion.
                    CafeTutorialQuest.ListofQuests[i].Accepted = false;
                    CafeTutorialQuest.ListofQuests[i].Objective = 0;
                    CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.ReplenishFood; //100%
                    CafeTutorialQuest.ListofQuests[i].ObjectiveReached = false;
                    CafeTutorialQuest.ListofQuests[i].Quest = TypeOfQuest.ReplenishFood;
                    CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.ReplenishFood;

                }
                else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.BuyFurniture)
                {
                    // BuyFurniture is followed by HireWorkers with target 3. The hire flags are
                    // still false at this point, since Update sets them only while HireWorkers is
                    // accepted.
                    CafeTutorialQuest.ListofQuests[i].Accepted = false;
                    CafeTutorialQuest.ListofQuests[i].Objective = 0;
                    CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.HireWorkers;
                    CafeTutorialQuest.ListofQuests[i].ObjectiveReached = false;
                    CafeTutorialQuest.ListofQuests[i].Quest = TypeOfQuest.HireWorkers;
                    CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.HireWorkers;
                }
                else if (CafeTutorialQuest.ListofQuests[i].Quest == TypeOfQuest.DirtySurroundings)
                {
                    // DirtySurroundings is followed by FixComputers, whose fix baseline is taken
                    // later, when the new quest is accepted.
                    CafeTutorialQuest.ListofQuests[i].Accepted = false;
                    CafeTutorialQuest.ListofQuests[i].Objective = 0;
                    CafeTutorialQuest.ListofQuests[i].ObjectiveComplete = (float)ObjectiveOfQuest.FixComputers;
                    CafeTutorialQuest.ListofQuests[i].ObjectiveReached = false;
                    CafeTutorialQuest.ListofQuests[i].Quest = TypeOfQuest.FixComputers;
                    CafeTutorialQuest.ListofQuests[i].RewardAmt = (float)RewardAmount.FixComputers;
                }
                else
                {
                    // Any other quest ends the slot. Quest becomes NONE while Accepted and
                    // ObjectiveReached stay true, so the button shows DONE but is disabled and the
                    // text reads Quest Complete!
                    CafeTutorialQuest.ListofQuests[i].Quest = TypeOfQuest.NONE;
                }
                // Counted once per completing click, in the follow-up branches and the NONE branch
                // alike.
                QuestCompleted ++;
            }
        }
    }
    /// <summary>
    /// Called once per reached objective from UpdateQuestProgress. It sets the completion panel to
    /// full scale, zeroes the shared CafeQuests.FadeTime and builds the message.
    /// </summary>
    void ShowCompletedQuest(int index)
    {
        CompleteQuest.transform.localScale = Vector3.one;
        CafeQuests.FadeTime = 0;

        QuestInfo.text = "Quest Complete!\n";
        switch (CafeTutorialQuest.ListofQuests[index].Quest)
        {
            case TypeOfQuest.UrgentCustomers:
                QuestInfo.text += "Have 5 Customers use the Toilet!";
                break;
            case TypeOfQuest.BuyFurniture:
                QuestInfo.text += "Buy 3 Types of each Furniture!";
                break;
            case TypeOfQuest.DirtySurroundings:
                QuestInfo.text += "Clean 10 Trash!";
                break;
            case TypeOfQuest.HungryCustomers:
                QuestInfo.text += "Serve 5 Customers!";
                break;
            case TypeOfQuest.Events:
                QuestInfo.text += "Unlocked and Complete all Events!";
                break;
            case TypeOfQuest.ReplenishFood:
                QuestInfo.text += "Replenish Food Stock to 100%!";
                break;
            case TypeOfQuest.HireWorkers:
                QuestInfo.text += "Hire 3 Types of Workers!";
                break;
            case TypeOfQuest.FixComputers:
                QuestInfo.text += "Fix 5 Computers!";
                break;
            default:
                break;
        }
        QuestInfo.text += " (Reward: ";
        // The reward is paid here, when the objective is reached, not when the player later clicks
        // DONE. ToString("C") formats it in the current culture's currency.
        QuestInfo.text += CafeTutorialQuest.ListofQuests[index].RewardAmt.ToString("C");
        //ADD MONEY
        GameObject.Find("ShopInfo").GetComponent<ShopStats>().Profit(CafeTutorialQuest.ListofQuests[index].RewardAmt, null, 0f);
        QuestInfo.text += ")";
        // QuestCompleted grows only on the later DONE click, so the +1 counts the quest just
        // reached; with 2 earlier completions the message shows 5 left.
        QuestInfo.text += " Tutorial Quests Left: " + (8 - (QuestCompleted + 1));
    }
    /// <summary>
    /// Rewrites the slot's text every frame through the sibling CafeTutorialQuest's
    /// ListofTutorialQuestText, adding a progress count once the quest is accepted. The targets
    /// inside the strings are fixed text, separate from the enums. The FixComputers count is
    /// computed from Tech.m_noOfFix directly rather than from Objective, and a NONE slot falls to
    /// the default text.
    /// </summary>
    void UpdateQuestTxt(int index)
    {
        switch (CafeTutorialQuest.ListofQuests[index].Quest)
        {
            case TypeOfQuest.HungryCustomers:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Hungry Customers!(Click on Table to call Waiter)\nServe " + CafeTutorialQuest.ListofQuests[index].Objective.ToString() + "/5 Hungry Customers.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Hungry Customers!(Click on Table to call Waiter)\nServe 5 Hungry Customers.";
                }
                break;
            case TypeOfQuest.UrgentCustomers:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Urgent Customers!\nHave " + CafeTutorialQuest.ListofQuests[index].Objective.ToString() + "/5 Customers use the toilet.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Urgent Customers!\nHave 5 Customers use the toilet.";
                }
                break;
            case TypeOfQuest.DirtySurroundings:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Dirty Surroundings!(Click on Trash to call Cleaner)\nTrash affects Customers' Happiness. Clean " + CafeTutorialQuest.ListofQuests[index].Objective.ToString() + "/10 Trash.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Dirty Surroundings!(Click on Trash to call Cleaner)\nTrash affects Customers' Happiness. Clean 10 Trash.";
                }
                break;
            case TypeOfQuest.Events:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Events!(Hint: Go to Menu -> Services)\n" + CafeTutorialQuest.ListofQuests[index].Objective.ToString() + "/4 Events Unlocked & Completed.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Events!(Hint: Go to Menu -> Services)\nUnlock and Complete all types of events.";
                }
                break;
            case TypeOfQuest.BuyFurniture:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Buy Furniture!(Hint: Go to Build when Day Ends)\nComputer Set: " + (compbuy ? "1" : "0") + "/1 , " +
                    "Dining Set: " + (diningbuy ? "1" : "0") + "/1, " +
                    "Toilet: " + (toiletbuy ? "1" : "0") + "/1";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Buy Furniture!(Hint: Go to Build when Day Ends)\n1 Computer Set, 1 Dining Set, 1 Toilet.";
                }
                break;
            case TypeOfQuest.ReplenishFood:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Replenish Food Stock!(Hint: Go to Menu -> Services)" +
                    "\n" + "Replenish 100% of the food stock by calling Delivery Man.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Replenish Food Stock!(Hint: Go to Menu -> Services)\n" +
                        "Replenish 100% of the food stock by calling Delivery Man.";
                }
                break;
            case TypeOfQuest.HireWorkers:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                      (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Hire Workers!(Hint: Go to Build -> Workers)\n" + (hiretech ? "1" : "0") + "/1 Technician, " + (hirecleaner ? "1" : "0") + "/1 Cleaner, " + (hirewaiter ? "1" : "0") + "/1 Waiter.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Hire Workers!(Hint: Go to Build -> Workers)\n1 Technician, 1 Cleaner, 1 Waiter.";
                }
                break;
            case TypeOfQuest.FixComputers:
                if (CafeTutorialQuest.ListofQuests[index].Accepted)
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Fix 5 Computers!(Hint: Click on Computer to fix it.)\n" + (Tech.m_noOfFix - InitialNumberOfFixs).ToString() + "/5 Computers.";
                }
                else
                {
                    (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Fix 5 Computers!(Hint: Click on Computer to fix it.)\n";
                }
                break;
            default:
                (this.GetComponent<CafeTutorialQuest>().ListofTutorialQuestText[index]).text = "Quest Complete!";
                break;
        }
    }
    /// <summary>
    /// Finds the slot of btn among AcceptBtns and shows that quest's help text. An unmatched button
    /// leaves index at 0, and a NONE slot matches no case, so nothing is shown.
    /// </summary>
    public void UpdateInfo(GameObject btn)
    {
        int index = 0;
        for (int i = 0; i < AcceptBtns.Length; ++i)
        {
            if(AcceptBtns[i].gameObject == btn)
            {
                index = i;
                break;
            }
        }
        switch (CafeTutorialQuest.ListofQuests[index].Quest)
        {
            case TypeOfQuest.FixComputers:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: When a computer has white smoke,\nit indicates that the computer is spoiling soon!\nWhen a computer is emitting black smoke,\nit indicates that the computer is spoiled.\nYou can only fix spoilt computers after the day ends.\nHence, make sure you click on the computers to call technician over to fix them!");
                break;
            case TypeOfQuest.DirtySurroundings:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: Customers will throw rubbish around.\nRemember to keep the place clean,\n it will affect their happiness.\nFurthermore, it will affect the reputation of the cafe!\nClick on trash to call cleaner over to clean it.");
                break;
            case TypeOfQuest.Events:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: There will be events happening in your cafe! Look out for them!\nClick into MENU under SERVICES when it happens!\nUnlock and complete all events.");
                break;
            case TypeOfQuest.HireWorkers:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: Hire more workers to help you manage your cafe.\nHire them in Build Mode when the day ends.");
                break;
            case TypeOfQuest.ReplenishFood:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: Your cafe stock will run low!\nReplenish your food stock to ensure that\nthere is enough food to serve them.\nClick into MENU under SERVICES to call Delivery to order them.");
                break;
            case TypeOfQuest.UrgentCustomers:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: Customer is Urgent!\nRemember to have enough cubicles for them.");
                break;
            case TypeOfQuest.BuyFurniture:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: After the day ends,\nenter BUILD mode to decorate your cafe.");
                break;
            case TypeOfQuest.HungryCustomers:
                ShopInfo.GetComponent<HelpController>().ShowInfo("Info: Customer is Hungry!\nClick on the table to serve them.");
                break;

        }
    }
}
