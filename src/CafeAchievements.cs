/*
 * Tracks a fixed set of cafe achievements, each with a running count, a target and a trophy tier,
 * and keeps a panel of UI rows in step with them. Start builds one entry per row with its starting
 * target, then every frame UpdateList either refreshes an entry's count and redraws its bar or,
 * once the count reaches the target, pays a reward, raises the target, advances the trophy and
 * spawns a rank-up popup. Entry i and row i of AchievementListUI describe the same achievement,
 * whose type is the enum value i. The entry array and the blink flag are public static, so they
 * are shared across instances and visible to other classes.
 */
using UnityEngine;
using UnityEngine.UI;

public class CafeAchievements : MonoBehaviour
{
    /// <summary>
    /// One sprite per Trophy value; Unranked is put on every row when the list is built, the others
    /// when a row reaches that tier.
    /// </summary>
    public Sprite Unranked, Bronze, Sliver, Gold, Platinum, Diamond;
    /// <summary>
    /// Template that AchievementEffect clones for each rank-up popup; clones go under the
    /// template's own parent.
    /// </summary>
    public GameObject RankUpgradeUI;
    /// <summary>
    /// Cleared in Start and set true on every completed tier; nothing in this class clears it after
    /// that.
    /// </summary>
    public static bool AchievementBlink;
    /// <summary>
    /// Sized to END, so it has one slot per real achievement type, indexed by the type's integer
    /// value.
    /// </summary>
    public static Achievements[] AchievementList;
    public enum TypeOfAchievement
    {
        TotalMoney,
        MoneyAccumulated,
        TotalVisited,
        HappyCustomer,
        AdultCustomer,
        TeenCustomer,
        SeniorCustomer,
        FoodServed,
        Events,
        SpecialEvents,
        TrashCleaned,
        FoodOrdered,
        FoodStockExpanded,
        DaysPlayed,
        QuestComplete,
        HiredWorkers,
        HiredCleaners,
        HiredTechs,
        HiredWaiters,
        /// <summary>
        /// Not an achievement; its integer value is the count of the types above it and sizes
        /// AchievementList.
        /// </summary>
        END
    }
    public enum Trophy
    {
        Unranked,
        Bronze,
        Sliver,
        Gold,
        Platinum,
        Diamond
    }
    /// <summary>
    /// Now holds the last external total seen for delta-tracked types (trash and hires), and
    /// ScaleIncrease is how Objective grows after each completed tier.
    /// </summary>
    public struct Achievements
    {
        public Trophy Award;
        public TypeOfAchievement AchievementType;
        public float ScaleIncrease, Current, Now, Objective;
    }

    /// <summary>
    /// Rows are matched to entries by position, so this array must not be longer than
    /// TypeOfAchievement.END; each row needs "Trophy", "InfoText", "BarInfoText" and
    /// "QuestInnerBar" children.
    /// </summary>
    public GameObject[] AchievementListUI;

    void Start()
    {
        // In the tutorial, AchievementList is never built. Update returns early under the same
        // flag, and while it is still unbuilt (the tutorial ending before "Level1" loads).
        if (ShopStats.tutorial)
            return;

        AchievementList = new Achievements[(int)TypeOfAchievement.END];

        // Moves the lower-left corner of the rows' shared parent 1520 units below its anchors and
        // pins its upper-right corner to them.
        AchievementListUI[0].transform.parent.GetComponent<RectTransform>().offsetMin = new Vector2(0, -1520);
        AchievementListUI[0].transform.parent.GetComponent<RectTransform>().offsetMax = Vector2.zero;

        // CreateList writes into AchievementList, so the array must be allocated first.
        CreateList();

        AchievementBlink = false;
    }

    void Update()
    {
        if(ShopStats.tutorial || AchievementList == null)
            return;

        UpdateList();
    }

    private void AchievementEffect(Trophy type)
    {
        // Each completion makes a new copy; copies are never destroyed here, and a copy made for
        // Unranked keeps the template's sprite because no case matches it.
        GameObject rankUP = Instantiate(RankUpgradeUI, RankUpgradeUI.transform.parent.transform);
        switch (type)
        {
            case Trophy.Bronze:
                rankUP.GetComponent<Image>().sprite = Bronze;
                break;
            case Trophy.Sliver:
                rankUP.GetComponent<Image>().sprite = Sliver;
                break;
            case Trophy.Gold:
                rankUP.GetComponent<Image>().sprite = Gold;
                break;
            case Trophy.Platinum:
                rankUP.GetComponent<Image>().sprite = Platinum;
                break;
            case Trophy.Diamond:
                rankUP.GetComponent<Image>().sprite = Diamond;
                break;
        }
        rankUP.SetActive(true);
    }

    private void UpdateList()
    {
        for (int i = 0; i < AchievementListUI.Length; i++)
        {
            // A completed entry skips the count refresh for this frame, so a count that still
            // meets the raised target, as TotalMoney's can, completes again on the next frame.
            if (AchievementList[i].Current >= AchievementList[i].Objective)
            {
                // This must run before UpdateAchievement, because it reads the row's text and
                // Objective before the target is raised and the text rewritten; the reward is
                // therefore based on the tier just finished.
                ShowInfoOnAchievement(i);
                UpdateAchievement(i);
                // Runs after UpdateAchievement, so Award is already the new tier, e.g. Bronze on
                // the first completion.
                AchievementEffect(AchievementList[i].Award);
                AchievementBlink = true;
            }
            else
            {
                UpdateAllInfo(i);
                UpdateProgressBar(i);
            }
        }
    }

    void UpdateAllInfo(int index)
    {
        // Only DaysPlayed, TrashCleaned, TotalMoney and the four hire types are refreshed here;
        // the counts of every other type are left as they are.
        if (AchievementList[index].AchievementType == TypeOfAchievement.DaysPlayed)
            AchievementList[index].Current = FinancialInformation.FinancialInfo.DayCount;
        else if (AchievementList[index].AchievementType == TypeOfAchievement.TrashCleaned)
        {
            // Counts trash removed: when the trash count falls, the drop is added. With Now 5 and
            // 3 trash objects left, Current grows by 2 and Now becomes 3; when new trash appears,
            // Now only follows the higher count.
            if (AchievementList[index].Now > GameObject.FindGameObjectsWithTag("Trash").Length)
            {
                AchievementList[index].Current += (AchievementList[index].Now - GameObject.FindGameObjectsWithTag("Trash").Length);
                AchievementList[index].Now = GameObject.FindGameObjectsWithTag("Trash").Length;
            }
            else
            {
                AchievementList[index].Now = GameObject.FindGameObjectsWithTag("Trash").Length;
            }
        }
        else if (AchievementList[index].AchievementType == TypeOfAchievement.TotalMoney)
            AchievementList[index].Current = (float)System.Math.Round(ShopStats.OverallInfo.Money, 2);
        else if (AchievementList[index].AchievementType == TypeOfAchievement.HiredWorkers)
        {
            // Counts new hires only: with Now 3 and TotalEmployees 4, Current grows by 1; when the
            // total falls, Now follows it down without changing Current, so a later rehire counts
            // again.
            if (AchievementList[index].Now < EmployeesStats.TotalEmployees)
            {
                AchievementList[index].Current += (EmployeesStats.TotalEmployees - AchievementList[index].Now);
                AchievementList[index].Now = EmployeesStats.TotalEmployees;
            }
            else
            {
                AchievementList[index].Now = EmployeesStats.TotalEmployees;
            }
        }
        else if (AchievementList[index].AchievementType == TypeOfAchievement.HiredCleaners)
        {
            if (AchievementList[index].Now < EmployeesStats.CleanerTotal)
            {
                AchievementList[index].Current += (EmployeesStats.CleanerTotal - AchievementList[index].Now);
                AchievementList[index].Now = EmployeesStats.CleanerTotal;
            }
            else
            {
                AchievementList[index].Now = EmployeesStats.CleanerTotal;
            }
        }
        else if (AchievementList[index].AchievementType == TypeOfAchievement.HiredTechs)
        {
            if (AchievementList[index].Now < EmployeesStats.TechnicianTotal)
            {
                AchievementList[index].Current += (EmployeesStats.TechnicianTotal - AchievementList[index].Now);
                AchievementList[index].Now = EmployeesStats.TechnicianTotal;
            }
            else
            {
                AchievementList[index].Now = EmployeesStats.TechnicianTotal;
            }
        }
        else if (AchievementList[index].AchievementType == TypeOfAchievement.HiredWaiters)
        {
            if (AchievementList[index].Now < EmployeesStats.WaiterTotal)
            {
                AchievementList[index].Current += (EmployeesStats.WaiterTotal - AchievementList[index].Now);
                AchievementList[index].Now = EmployeesStats.WaiterTotal;
            }
            else
            {
                AchievementList[index].Now = EmployeesStats.WaiterTotal;
            }
        }
    }

    void UpdateAchievement(int index)
    {
        // FoodStockExpanded grows by adding ScaleIncrease (18, 28, 38 ...); every other type
        // multiplies, e.g. DaysPlayed 10 to 180 with factor 18, HiredWorkers 5 to 10 with factor
        // 2.
        if (AchievementList[index].AchievementType == TypeOfAchievement.FoodStockExpanded)
            AchievementList[index].Objective += AchievementList[index].ScaleIncrease;
        else
            AchievementList[index].Objective *= AchievementList[index].ScaleIncrease;
            
        // TotalMoney keeps its Current because it is reread from the shop's money every frame;
        // other counts restart from zero toward the new target, though DaysPlayed is reset from
        // the day count again on the next refresh.
        if (AchievementList[index].AchievementType != TypeOfAchievement.TotalMoney)
            AchievementList[index].Current = 0;

        // The bar and text are redrawn before UpdateTrophy, and they do not depend on the trophy.
        UpdateProgressBar(index);
        UpdateProgressText(index);
        UpdateTrophy(index);
    }

    void UpdateProgressBar(int index)
    {
        // The ratio is clamped to 0..1, so overshoot shows as full: Current 150 against Objective
        // 100 gives 1.5, drawn as 100%.
        float ActPercent = (AchievementList[index].Current / AchievementList[index].Objective);
        
        if(ActPercent < 0)
            ActPercent = 0;
        else if(ActPercent > 1)
            ActPercent = 1;

        // The cast truncates, so 0.999 shows as 99% and only a reached target shows 100%.
        AchievementListUI[index].transform.Find("BarInfoText").GetComponent<Text>().text = ((int)(ActPercent * 100)) + "%";
        // Only the x scale changes, so the inner bar shrinks horizontally toward its pivot.
        AchievementListUI[index].transform.Find("QuestInnerBar").transform.localScale = new Vector3(ActPercent, 1, 1);
    }

    void UpdateTrophy(int index)
    {
        // Award stops at Diamond; later completions still raise the target and pay out, but the
        // sprite stays Diamond.
        if(AchievementList[index].Award < Trophy.Diamond)
            AchievementList[index].Award++;

        switch (AchievementList[index].Award)
        {
            case Trophy.Bronze:
                AchievementListUI[index].transform.Find("Trophy").GetComponent<Image>().sprite = Bronze;
                break;
            case Trophy.Sliver:
                AchievementListUI[index].transform.Find("Trophy").GetComponent<Image>().sprite = Sliver;
                break;
            case Trophy.Gold:
                AchievementListUI[index].transform.Find("Trophy").GetComponent<Image>().sprite = Gold;
                break;
            case Trophy.Platinum:
                AchievementListUI[index].transform.Find("Trophy").GetComponent<Image>().sprite = Platinum;
                break;
            case Trophy.Diamond:
                AchievementListUI[index].transform.Find("Trophy").GetComponent<Image>().sprite = Diamond;
                break;
        }
    }

    void CreateList()
    {
        // Walks the rows, not END, so only achievement types that have a row are set up.
        for (int i = 0; i < AchievementListUI.Length; i++)
        {
            AchievementList[i].Award = Trophy.Unranked;
            AchievementList[i].AchievementType = (TypeOfAchievement)i;
            // Default growth factor; the hire types override it with 2 below.
            AchievementList[i].ScaleIncrease = (AchievementList[i].AchievementType == TypeOfAchievement.FoodStockExpanded) ? 10 : 18;
            AchievementList[i].Current = 0;
            // Starts from the trash already present, so only trash removed after setup counts.
            if (AchievementList[i].AchievementType == TypeOfAchievement.TrashCleaned)
                AchievementList[i].Now = GameObject.FindGameObjectsWithTag("Trash").Length;
            
            // Both money targets scale with the money held at setup: 200 gives a TotalMoney target
            // of 2000 and a MoneyAccumulated target of 100.
            if (AchievementList[i].AchievementType == TypeOfAchievement.TotalMoney)
                AchievementList[i].Objective = (float)(ShopStats.OverallInfo.Money) * 10;
            else if(AchievementList[i].AchievementType == TypeOfAchievement.DaysPlayed || AchievementList[i].AchievementType == TypeOfAchievement.QuestComplete)
                AchievementList[i].Objective = 10;
            else if(AchievementList[i].AchievementType == TypeOfAchievement.AdultCustomer || 
                    AchievementList[i].AchievementType == TypeOfAchievement.TeenCustomer || 
                    AchievementList[i].AchievementType == TypeOfAchievement.SeniorCustomer || 
                    AchievementList[i].AchievementType == TypeOfAchievement.TotalVisited || 
                    AchievementList[i].AchievementType == TypeOfAchievement.TrashCleaned || 
                    AchievementList[i].AchievementType == TypeOfAchievement.HappyCustomer)
                AchievementList[i].Objective = 100;
            else if(AchievementList[i].AchievementType == TypeOfAchievement.FoodOrdered || 
                    AchievementList[i].AchievementType == TypeOfAchievement.FoodServed ||
                    AchievementList[i].AchievementType == TypeOfAchievement.FoodStockExpanded)
                AchievementList[i].Objective = (AchievementList[i].AchievementType == TypeOfAchievement.FoodStockExpanded)?18:100;
            else if(AchievementList[i].AchievementType == TypeOfAchievement.Events || 
                    AchievementList[i].AchievementType == TypeOfAchievement.SpecialEvents)
                AchievementList[i].Objective = 10;
            else if (AchievementList[i].AchievementType == TypeOfAchievement.MoneyAccumulated)
                AchievementList[i].Objective = (float)(ShopStats.OverallInfo.Money) / 2;
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredWorkers)
            {
                AchievementList[i].Objective = 5;
                AchievementList[i].ScaleIncrease = 2f;
                // Starts Now at 3, so the first 3 employees on the books are not counted as hires;
                // each specific role below starts from 1.
                AchievementList[i].Now = 3f;
            }
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredCleaners)
            {
                AchievementList[i].Objective = 1;
                AchievementList[i].ScaleIncrease = 2f;
                AchievementList[i].Now = 1f;
                
            }
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredTechs)
            {
                AchievementList[i].Objective = 1;
                AchievementList[i].ScaleIncrease = 2f;
                AchievementList[i].Now = 1f;
            }
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredWaiters)
            {
                AchievementList[i].Objective = 1;
                AchievementList[i].ScaleIncrease = 2f;
                AchievementList[i].Now = 1f;
            }

            // The row's bar and text are drawn straight from the new entry, so they are correct
            // before the first Update.
            AchievementListUI[i].transform.Find("Trophy").GetComponent<Image>().sprite = Unranked;
            UpdateProgressBar(i);
            UpdateProgressText(i);
        }
    }

    /// <summary>
    /// Builds the sentence as a verb, the target and a noun, e.g. "Hire 2 Waiter/s." or "Get 100
    /// Teen Customers' Visits."; types with no verb of their own keep "Get ".
    /// </summary>
    private void UpdateProgressText(int i) // Update progress text depending on objective typee
    {
        string InfoText = "Get ";

        if (AchievementList[i].AchievementType == TypeOfAchievement.TotalMoney || AchievementList[i].AchievementType == TypeOfAchievement.MoneyAccumulated)
        {
            if (AchievementList[i].AchievementType == TypeOfAchievement.MoneyAccumulated)
                InfoText = "Earn ";

            // "C" formats with the current culture's currency symbol and decimals, and money
            // sentences end without the trailing period.
            InfoText += AchievementList[i].Objective.ToString("C");
        }
        else
        {
            if (AchievementList[i].AchievementType == TypeOfAchievement.DaysPlayed)
                InfoText = "Play for ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.TrashCleaned)
                InfoText = "Clean ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.SpecialEvents)
                InfoText = "Have ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.Events)
                InfoText = "Have ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodOrdered)
                InfoText = "Order ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodStockExpanded)
                InfoText = "Expand ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodServed)
                InfoText = "Serve ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.QuestComplete)
                InfoText = "Finish ";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredWorkers || 
                     AchievementList[i].AchievementType == TypeOfAchievement.HiredCleaners || 
                     AchievementList[i].AchievementType == TypeOfAchievement.HiredTechs || 
                     AchievementList[i].AchievementType == TypeOfAchievement.HiredWaiters)
                InfoText = "Hire ";

            // The target is truncated to a whole number here, unlike the money targets above.
            InfoText += ((int)(AchievementList[i].Objective)).ToString();

            if (AchievementList[i].AchievementType == TypeOfAchievement.SpecialEvents)
                InfoText += " Special Events";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.Events)
                InfoText += " Events";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.TotalVisited || 
                     AchievementList[i].AchievementType == TypeOfAchievement.TeenCustomer || 
                     AchievementList[i].AchievementType == TypeOfAchievement.AdultCustomer ||
                     AchievementList[i].AchievementType == TypeOfAchievement.SeniorCustomer)
            {
                if (AchievementList[i].AchievementType == TypeOfAchievement.TeenCustomer)
                    InfoText += " Teen";
                else if (AchievementList[i].AchievementType == TypeOfAchievement.AdultCustomer)
                    InfoText += " Adult";
                else if (AchievementList[i].AchievementType == TypeOfAchievement.SeniorCustomer)
                    InfoText += " Senior";
                // All four visit types share this ending; TotalVisited adds no age word, giving
                // "Get 100 Customers' Visits."
                InfoText +=" Customers' Visits";
            }
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HappyCustomer)
                InfoText += " Happy Customers";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.TrashCleaned)
                InfoText += " Trash";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.DaysPlayed)
                InfoText += " Days";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodOrdered)
                InfoText += " Food Stock";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodStockExpanded)
                InfoText += " Times for Food Stock";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.FoodServed)
                InfoText += " Food";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.QuestComplete)
                InfoText += " Quests";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredWorkers)
                InfoText += " Staff";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredCleaners)
                InfoText += " Janior/s";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredTechs)
                InfoText += " Technician/s";
            else if (AchievementList[i].AchievementType == TypeOfAchievement.HiredWaiters)
                InfoText += " Waiter/s";
                
            // Added for every non-money type, including any type that matched no noun above.
            InfoText += ".";
        }

        AchievementListUI[i].transform.Find("InfoText").GetComponent<Text>().text = InfoText;
    }

    void ShowInfoOnAchievement(int index)
    {
        // Passes the row's current text, which still states the target just reached.
        GetComponent<CafeQuests>().ShowCompletedAchievement(AchievementListUI[index].transform.Find("InfoText").GetComponent<Text>().text);
        // The payout is 1.5 times the finished target, e.g. 150 for a target of 100.
        float AmountEarned = AchievementList[index].Objective * 1.5f;
        GetComponent<ShopStats>().Profit(AmountEarned, null, 0f);
        // Every completion sets Reputation to 100 rather than adding to it.
        ShopStats.OverallInfo.Reputation = 100d;
    }
}
