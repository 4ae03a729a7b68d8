using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial state shared by the game's scripts, on the same object as TutorialQuests. The tutorial
/// runs in two parts: the step-by-step walkthrough (StepByStep, one step per TypeWriter quest
/// panel), then normal play with the tutorial quests open until SkipText.EndTutorial.
/// </summary>
public class CafeTutorialQuest : MonoBehaviour
{
    /// <summary>
    /// The walkthrough's steps in StepByStep's order; currtutorial holds the one in progress
    /// (0 before the first). The clock is held still at the end-of-day and build steps.
    /// </summary>
    public enum TutorialOrder
    {
        TutorialMove = 1,
        TutorialLookAround,
        TutorialSpawnCustomer,
        TutorialCustomerAtCom,
        TutorialSelectCustomer,
        TutorialCustomerAtDiningTable,
        TutorialCallWaiter,
        TutorialFinishedEating,
        TutorialBackAtCom,
        TutorialCustomerAtCubicle,
        TutorialUnlockJanitor,
        TutorialCustomerThrowTrash,
        TutorialCustomerLeft,
        TutorialFixCom,
        TutorialExplodeCom,
        TutorialSetTime,
        TutorialBuildBarista,
    }

    /// <summary>
    /// One quest slot. Quest starts as the slot's index and moves on to a follow-up when turned in
    /// (see TutorialQuests.AcceptQuest).
    /// </summary>
    public struct QuestInfo
    {
        public TutorialQuests.TypeOfQuest Quest;
        public bool Accepted, ObjectiveReached;
        public float Objective, ObjectiveComplete;
        public float RewardAmt;
        public int currtrash;
    }

    /// <summary>
    /// The tutorial is the mode that MainMenu.StartTutorial, SkipText and StepByStep turn on and
    /// SkipText.EndTutorial turns off: ShopStats.tutorial.
    /// </summary>
    public static bool Tutorial { get { return ShopStats.tutorial; } }
    public static bool NormalTutorialDone;
    public static bool BuildTutorialDone;
    public static bool TutorialQuestsOpen;
    /// <summary>
    /// Set by TutorialQuests once all 8 quests are turned in.
    /// </summary>
    public static bool TutorialQuestsDone;
    /// <summary>
    /// Set by NeedsStatusBar when a customer is hovered during step 9.
    /// </summary>
    public static bool havehovercustomer;
    /// <summary>
    /// Advanced by StepByStep.Unlock, once per step.
    /// </summary>
    public static int currtutorial;

    /// <summary>
    /// Rebuilt by TutorialQuests.Start with one slot per entry of ListOfTutorialQuests. Outside the
    /// tutorial it holds the five starting slots unaccepted, so the game's own checks on slots 0
    /// and 3 (serving, calling services) find nothing to count.
    /// </summary>
    public static QuestInfo[] ListofQuests = new QuestInfo[5];

    /// <summary>
    /// The quest entries of the quest panel, shown when the quests open, and their texts.
    /// </summary>
    public GameObject[] ListOfTutorialQuests;
    public Text[] ListofTutorialQuestText;

    /// <summary>
    /// Statics outlive scene loads, so each tutorial scene starts the walkthrough afresh.
    /// </summary>
    void Awake()
    {
        NormalTutorialDone = BuildTutorialDone = false;
        TutorialQuestsOpen = TutorialQuestsDone = false;
        havehovercustomer = false;
        currtutorial = 0;
        ListofQuests = new QuestInfo[5];
    }

    void Update()
    {
        // The walkthrough is over once the end-of-day step is reached and the text panel then
        // showing has been read: the cafe runs normally from here and the quests open.
        if (Tutorial && !NormalTutorialDone && currtutorial >= (int)TutorialOrder.TutorialSetTime
            && TypeWriter.storyCompleted && TypeWriter.questCompleted)
        {
            NormalTutorialDone = BuildTutorialDone = true;
            TutorialQuestsOpen = true;
            for (int i = 0; i < ListOfTutorialQuests.Length; ++i)
            {
                ListOfTutorialQuests[i].SetActive(true);
            }
        }
    }
}
