/*
 * Builds tooltip text for HUD buttons and panels and passes it to the HelpController on the same
 * GameObject. Most public methods send a fixed string. The service, food-order and event methods
 * instead read static CafeEvents and NPCFactory flags and look up NPCs by tag to describe the
 * current state, and AwardInfo names a rank by matching an image's sprite. When a case has no
 * matching branch, ShowInfo is not called at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelp : MonoBehaviour {

    /// <summary>
    /// AwardInfo compares these rank sprites by reference, trying them in order from Unranked to
    /// Diamond.
    /// </summary>
    public Sprite Unranked;
    public Sprite Bronze;
    public Sprite Sliver;
    public Sprite Gold;
    public Sprite Platinum;
    public Sprite Diamond;

    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Every method below goes through here, so a HelpController must be on this GameObject.
    /// </summary>
    void ShowInfo(string txt)
    {
        GetComponent<HelpController>().ShowInfo(txt);
    }

    public void SaveOption()
    {
        ShowInfo("Save Game.");
    }

    public void LoadOption()
    {
        ShowInfo("Load Game.");
    }

    public void ManagementOption()
    {
        ShowInfo("Manage.");
    }

    public void QuitOption()
    {
        ShowInfo("Quit Game");
    }

    public void MoneyInfo()
    {
        ShowInfo("Cash Money.");
    }

    public void TimeInfo()
    {
        // The closing time in this text is fixed and is not read from game state.
        ShowInfo("Cafe Closes At 6pm.");
    }

    public void ReputationInformation()
    {
        ShowInfo("Reputation Of Cafe.\nDepends On Customers' Happiness.\n(Affects Popularity).");
    }

    public void SeasonInfo()
    {
        ShowInfo("Current Season.");
    }

    public void DateInfo()
    {
        ShowInfo("Current Season and Year.");
    }
    
    public void CustomerInfo()
    {
        ShowInfo("Current No. \nof Customers \nin Cafe.");
    }

    public void TrashInfo()
    {
        // GetPercentageAffecting is divided by 100 and negated, and P1 then formats it as a
        // percent with one decimal. For example, a return of 12.5 becomes -0.125 and shows as
        // about -12.5%, with spacing that follows the current culture.
        ShowInfo("Total Number of Trash.(Current:" + (-(RubbishGenerator.GetPercentageAffecting() / 100f)).ToString("P1") +")\n (Affects Customer's Happiness)");
    }

    public void CallPoliceManBtnInfo()
    {
        // The checks run in order: whether the service is locked, then whether a thief event is
        // running with the police already called, then where the policeman is. Any other state
        // shows the plain call prompt.
        if (CafeEvents.LockedPolice)
        {
            ShowInfo("Unlock in Event.");
        }
        else
        {
            if (CafeEvents.eventnow == CafeEvents.Events.Thief && CafeEvents.PoliceCalled)
            {
                // With no object tagged Police yet, the policeman is still on the way; once he is
                // present, leave and win choose between arrived, failed and done.
                if (GameObject.FindGameObjectWithTag("Police"))
                {
                    if (GameObject.FindGameObjectWithTag("Police").GetComponent<PoliceAI>().leave)
                    {
                        if (GameObject.FindGameObjectWithTag("Police").GetComponent<PoliceAI>().win)
                        {
                            ShowInfo("All Done!\nThe Policeman is leaving.");
                        }
                        else
                        {
                            ShowInfo("The Policeman is unable\nto catch the thief");
                        }
                    }
                    else
                    {
                        ShowInfo("The Policeman has arrived.");
                    }
                }
                else
                {
                    ShowInfo("The Policeman is arriving soon.");
                }
            }
            else
            {
                ShowInfo("Call Police Service.");
            }
        }
    }

    public void CallPestControlBtnInfo()
    {
        if (CafeEvents.LockedPestControl)
        {
            // Returning here means the bare block below runs only for an unlocked service, and the
            // IT and plumber methods follow the same shape.
            ShowInfo("Unlock In Event."); return;
        }
        {
            if (CafeEvents.eventnow == CafeEvents.Events.RodentsInfestion && CafeEvents.PestControlCalled)
            {
                if (GameObject.FindGameObjectWithTag("PestControl"))
                {

                    // Pest control only distinguishes arriving, arrived and leaving, with no
                    // success check like the police one.
                    if (GameObject.FindGameObjectWithTag("PestControl").GetComponent<PestControlAI>().leave)
                    {
                        ShowInfo("All Done!\nThe Pest Control is leaving.");
                    }
                    else
                    {
                        ShowInfo("The Pest Control has arrived.");
                    }
                }
                else
                {
                    ShowInfo("The Pest Control is arriving soon.");
                }
            }
            else
            {
                ShowInfo("Call Pest Control Service.");
            }
                
        }
    }

    public void CallITBtnInfo()
    {
        if (CafeEvents.LockedIT)
        {
            ShowInfo("Unlock In Event."); return;
        }
        {
            if (CafeEvents.eventnow == CafeEvents.Events.Hackers && CafeEvents.ITCalled)
            {
                if (GameObject.FindGameObjectWithTag("IT"))
                {
                    // The IT expert counts as leaving once getpay is set, rather than through a
                    // leave flag.
                    if (GameObject.FindGameObjectWithTag("IT").GetComponent<ITAI>().getpay)
                    {
                        ShowInfo("The IT Expert is leaving.");
                    }
                    else
                    {
                        ShowInfo("The IT Expert is here.");
                    }
                }
                else
                {
                    ShowInfo("The IT Expert is arriving soon.");
                }
            }
            else
            {
                ShowInfo("Call IT Service.");
            }
        }
    }

    public void CallPlumberBtnInfo()
    {
        if (CafeEvents.LockedPlumber)
        {
            ShowInfo("Unlock In Event."); return;
        }
        {
            if (CafeEvents.eventnow == CafeEvents.Events.CloggedToilets && CafeEvents.PlumberCalled)
            {
                if (GameObject.FindGameObjectWithTag("Plumber"))
                {
                    // As with IT, getpay marks the plumber as leaving.
                    if (GameObject.FindGameObjectWithTag("Plumber").GetComponent<PlumberAI>().getpay)
                    {
                        ShowInfo("The Plumber is leaving.");
                    }
                    else
                    {
                        ShowInfo("The Plumber is here.");
                    }
                }
                else
                {
                    ShowInfo("The Plumber is arriving soon.");
                }
            }
            else
            {
                ShowInfo("Call Plumber Service.");
            }
        }
    }

    public void OrderFoodBtnInfo()
    {
        // Before an order, the stock level is shown as a label; after ordering, the delivery man's
        // progress is shown instead.
        if (!CafeEvents.Ordered)
        {
            string stock = string.Empty;
            // The label bands are: events off gives INF; 0 is Empty; anything else below 10 is
            // Very Low; then Low below 40, Med below 60, High below 80, and MAX from 80 up. For
            // example, a stock of 45 falls through to Med.
            if (!CafeEvents.EventTurnOn)
            {
                stock = "INF";
            }
            else if (CafeEvents.FoodStock == 0)
            {
                stock = "Empty";
            }
            else if (CafeEvents.FoodStock < 10)
            {
                stock = "Very Low";
            }
            else if (CafeEvents.FoodStock < 40)
            {
                stock = "Low";
            }
            else if (CafeEvents.FoodStock < 60)
            {
                stock = "Med";
            }
            else if (CafeEvents.FoodStock < 80)
            {
                stock = "High";
            }
            else
            {
                stock = "MAX";
            }
            ShowInfo("Order Food Stock.\n(Current: " + stock + ")");
        }
        else
        {
            // DeliveryManHere decides arrival, so when it is set but no DeliveryMan-tagged object
            // is found, the arrived message is still shown.
            if (NPCFactory.DeliveryManHere)
            {

                if (GameObject.FindGameObjectWithTag("DeliveryMan"))
                {
                    if (GameObject.FindGameObjectWithTag("DeliveryMan").GetComponent<DeliveryManAI>().getpay)
                    {
                        ShowInfo("The Delivery Man\nis leaving.");
                    }
                    else
                    {
                        ShowInfo("The Delivery Man\nhas arrived.");
                    }
                }
                else
                {
                    ShowInfo("The Delivery Man\nhas arrived.");
                }
            }
            else
            {
                ShowInfo("The Delivery Man\nwill arrive soon.");
            }
        }
    }

    public void PauseGameInfo()
    {
        ShowInfo("Pause Game.");
    }
    public void SaveGameInfo()
    {
        ShowInfo("Save Game");
    }

    public void FastForwardInformation()
    {
        ShowInfo("Fast Forward Gameplay.\nSpeed: x1 to x3.Click to toggle time.");
    }

    public void SkipDay()
    {
        ShowInfo("End Day.");
    }

    public void MoreInfo()
    {
        ShowInfo("More Information on current status.");
    }

    public void TotalWaitingCustomer()
    {
        ShowInfo("No. of Customers waiting to be served.");
    }

    public void TotalSpoiltComps()
    {
        ShowInfo("Computers that are spoilt.");
    }

    public void TotalSpoilingComps()
    {
        ShowInfo("Computers that are spoiling.");
    }

    public void CurrentEventState()
    {
        // Only the listed events produce text; for any other value, such as None, ShowInfo is not
        // called.
        switch (CafeEvents.eventnow)
        {
            case CafeEvents.Events.Thief:
                // When there is no Thief-tagged object, or stolen is not yet set, the thief is
                // reported as coming; after stealing, lead chooses caught over running away.
                if (GameObject.FindGameObjectWithTag("Thief"))
                {
                    if (!GameObject.FindGameObjectWithTag("Thief").GetComponent<ThiefAI>().stolen)
                    {
                        ShowInfo("Thief Coming!");
                    }
                    else if (GameObject.FindGameObjectWithTag("Thief").GetComponent<ThiefAI>().lead)
                    {
                        ShowInfo("The Thief is caught!");
                    }
                    else
                    {
                        ShowInfo("The Thief is running away!");
                    }
                }
                else
                {
                    ShowInfo("Thief Coming!");
                }
                break;
            case CafeEvents.Events.LowFood:
                // LowFood shows a separate message when stock is exactly 0.
                if (CafeEvents.FoodStock == 0)
                {
                    ShowInfo("No Food Stock.");
                }
                else
                {
                    ShowInfo("Low Food Stock.");
                }
                break;
            case CafeEvents.Events.Hackers:
                ShowInfo("Hackers Invasion.");
                break;
            case CafeEvents.Events.PowerDown:
                ShowInfo("No Power.");
                break;
            case CafeEvents.Events.WaterDown:
                ShowInfo("No Water.");
                break;
            case CafeEvents.Events.CloggedToilets:
                ShowInfo("Toilet clogged.");
                break;
            case CafeEvents.Events.RodentsInfestion:
                ShowInfo("Rodent Infestion.");
                break;
        }
    }

    public void CurrentSpecialEventState()
    {
        // specialeventnow uses the same Events enum. None shows progress toward the Famous event,
        // for example 3/10 happy customers, and Famous shows the crowd message.
        switch (CafeEvents.specialeventnow)
        {
            case CafeEvents.Events.None:
                ShowInfo("Special Event: (Requires "+ CafeEvents.FamousTotal.ToString() +"/"+ CafeEvents.FamousRequiredTotal.ToString() +" Happy Customers)"); break;
            case CafeEvents.Events.Famous:
                ShowInfo("Many People heard about your cafe.\nThey are flocking in."); break;
        }
    }

    /// <summary>
    /// Current and maximum stock are shown as raw numbers, for example 35/100.
    /// </summary>
    public void FoodStockUIInfo()
    {
        ShowInfo("No. of Food Stock : "+ CafeEvents.FoodStock.ToString() +"/"+ CafeEvents.MaxFoodStock.ToString());
    }

    public void MoreOptionsBtnInfo()
    {
        ShowInfo("More Options.");
    }

    public void CallOptionBtnInfo()
    {
        ShowInfo("Services.");
    }

    public void UpgradeFoodStorage()
    {
        // Until expansion is allowed, the tooltip shows the stock ordered so far against the
        // target, such as 120/200.
        if (CafeEvents.ExpansionAllowed)
        {
            ShowInfo("Expand Food Storage.");
        }
        else
        {
            ShowInfo("Unlock Requirement:\n"+ CafeEvents.OrderAmountToExpand.ToString() +"/"+ CafeEvents.OrderTotalAmountToExpand.ToString() +" Of Stock Ordered.");
        }
    }

    public void QuestBtnInfo()
    {
        ShowInfo("Quests.");
    }

    public void AchievementInfo()
    {
        ShowInfo("Achievements.");
    }

    /// <summary>
    /// obj must carry an Image. Its sprite is tested against the six rank fields by reference and
    /// the first match wins, so if two fields hold the same sprite, the earlier label is shown. An
    /// unmatched sprite shows nothing.
    /// </summary>
    public void AwardInfo(GameObject obj)
    {
        if (obj.GetComponent<Image>().sprite == Unranked)
        {
            ShowInfo("Unranked.");
        }
        else if (obj.GetComponent<Image>().sprite == Bronze)
        {
            ShowInfo("Bronze.");
        }
        else if (obj.GetComponent<Image>().sprite == Sliver)
        {
            ShowInfo("Sliver.");
        }
        else if (obj.GetComponent<Image>().sprite == Gold)
        {
            ShowInfo("Gold.");
        }
        else if (obj.GetComponent<Image>().sprite == Platinum)
        {
            ShowInfo("Platinum.");
        }
        else if (obj.GetComponent<Image>().sprite == Diamond)
        {
            ShowInfo("Diamond.");
        }
    }
}
