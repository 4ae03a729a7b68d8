/*
 * Drives day-based unlocks in the build UI every frame, reading the day count from
 * FinancialInformation: land and level expansions, two furniture tiers and three CCTV levels. Each
 * track keeps its next threshold in a static enum field whose underlying value is the unlock day,
 * and it steps to the next value once that day is reached, ending at None. Expansion buttons also
 * need enough Money, and UnlockNext charges the current LandPrice before stepping daystounlock and
 * LandPrice on together. Cheats.unlocked bypasses the day checks and suppresses the popups shown
 * through the UnlockedScreen object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UnlockBuildItems : MonoBehaviour
{
    public GameObject cctvController;
    /// <summary>
    /// The day of the next purchasable expansion; only UnlockNext moves it forward.
    /// </summary>
    public static DaysToExpansion daystounlock;
    /// <summary>
    /// The next expansion whose notice is pending. LockExpansionNotification advances it on its
    /// own, so notices follow the days even when purchases lag behind.
    /// </summary>
    public static DaysToExpansion currunlock;
    public static DaysToCCTVExpansion daystocctv;
    /// <summary>
    /// The price of the stage named by daystounlock; the two stay in step through UnlockNext.
    /// </summary>
    public static PriceToExpansion LandPrice;

    public static DaysToFurnituresUnlock daystofurniture;

    /// <summary>
    /// Prices pair by name with DaysToExpansion; for example, Land3 costs 5000 and opens from day
    /// 28.
    /// </summary>
    public enum PriceToExpansion
    {
        Land1 = 1000,
        Land2 = 2000,
        Land3 = 5000,
        Land4 = 10000,
        Lvl2 = 20000,
        Lvl3 = 50000,
        None = 0,
    }

    public enum DaysToExpansion
    {
        Land1 = 10,
        Land2 = 15,
        Land3 = 28,
        Land4 = 38,
        Lvl2 = 48,
        Lvl3 = 84,
        None = 0,
    }

    public enum DaysToCCTVExpansion
    {
        cctv1 = 41,
        cctv2 = 51,
        cctv3 = 87,
        None =0,
    }

    public enum DaysToFurnituresUnlock
    {
        Avg    = 3,
        Best  = 5,
        None   =0,
    }

    public Sprite lockeditem;
    public Sprite landimg;
    public Sprite lvlimg;
    public Sprite furniturebg;
    public Sprite[] FurnitureImgs;

    public GameObject LandBtn;
    public GameObject LvlBtn;
    public GameObject[] ListOfAvg;
    public GameObject[] ListOfBest;
    public GameObject[] ListOfAvgDetails;
    public GameObject[] ListOfBestDetails;
    public List<GameObject> newAvgImg;
    public List<GameObject> newBestImg;

    /// <summary>
    /// Holds one flag per expansion notice, index 0 for Land1 up to 5 for Lvl3, so each notice is
    /// shown once.
    /// </summary>
    private static bool[] unlocksmake;

    /// <summary>
    /// These fields are static, so every track restarts at its first threshold whenever this
    /// component wakes.
    /// </summary>
    void Awake()
    {
        daystounlock = DaysToExpansion.Land1;
        currunlock = DaysToExpansion.Land1;
        LandPrice = PriceToExpansion.Land1;
        daystofurniture = DaysToFurnituresUnlock.Avg;
        daystocctv = DaysToCCTVExpansion.cctv1;
        unlocksmake = new bool[6];
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // All three tracks are re-evaluated each frame, so the unlock state follows DayCount and
        // Money without any events.
        UpdateUnlockExpansion();
        UpdateUnlockFurniture();
        UpdateUnlockCCTV();
    }

    private void UpdateUnlockFurniture()
    {
        // The Avg tier opens at day 3 and Best at day 5. Each pass that meets the threshold
        // unlocks one tier and moves the stage on, so with cheats on, both tiers open over two
        // consecutive frames.
        if (FinancialInformation.FinancialInfo.DayCount >= (int)daystofurniture || Cheats.unlocked  )
        {
            if(daystofurniture == DaysToFurnituresUnlock.None)
            {
                return;
            }

            if (daystofurniture == DaysToFurnituresUnlock.Avg)
            {
                for(int i =0; i < ListOfAvg.Length; i++)
                {
                    // The new-item markers are switched on only if a button was still locked
                    // beforehand.
                    if(!ListOfAvg[i].GetComponent<Button>().interactable)
                    {
                        foreach(GameObject a in newAvgImg)
                        {
                            a.SetActive(true);
                        }
                       
                        ListOfAvg[i].GetComponent<Button>().interactable = true;
                    }

                    // The sprite, tint and details image are set on every button, not just the
                    // locked ones, so all of them show as available.
                    ListOfAvg[i].GetComponent<Image>().sprite = this.furniturebg;
                    ListOfAvg[i].transform.Find("RawImage").gameObject.GetComponent<RawImage>().color = Color.white;
                    ListOfAvgDetails[i].GetComponent<Details>().spriteStatsImg = ListOfAvgDetails[i].GetComponent<Details>().availableImg;
                    
                }
                // Advancing the stage here keeps this branch from running again on the next frame.
                daystofurniture = DaysToFurnituresUnlock.Best;
                if (!Cheats.unlocked)
                {
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Furniture Unlocked\n(Go to Build)");
                }
            }else
            {
                for(int i=0; i < ListOfBest.Length; i++)
                {
                    if (!ListOfBest[i].GetComponent<Button>().interactable)
                    {
                        ListOfBest[i].GetComponent<Button>().interactable = true;
                        foreach (GameObject a in newBestImg)
                        {
                            a.SetActive(true);
                        }
                    }

                    ListOfBest[i].GetComponent<Image>().sprite = this.furniturebg;
                    ListOfBest[i].transform.Find("RawImage").gameObject.GetComponent<RawImage>().color = Color.white;
                    ListOfBestDetails[i].GetComponent<Details>().spriteStatsImg = ListOfBestDetails[i].GetComponent<Details>().availableImg;
                }
                daystofurniture = DaysToFurnituresUnlock.None;
                if (!Cheats.unlocked)
                {
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Furniture Unlocked\n(Go to Build)");
                }
            }
        }
        else
        {
            // Below the threshold, locked tiers are held locked. At stage Avg both lists are
            // relocked; at stage Best neither list is changed here.
            if (daystofurniture == DaysToFurnituresUnlock.Avg)
            {
                for(int i =0; i < ListOfAvg.Length; i++)
                {
                    // Only interactable buttons are touched, so each one is relocked once rather
                    // than every frame.
                    if (ListOfAvg[i].GetComponent<Button>().interactable)
                    {
                        ListOfAvg[i].GetComponent<Button>().interactable = false;

                        ListOfAvg[i].GetComponent<Image>().sprite = this.lockeditem;
                        ListOfAvg[i].transform.Find("RawImage").gameObject.GetComponent<RawImage>().color = Color.clear;
                        ListOfAvgDetails[i].GetComponent<Details>().spriteStatsImg = lockeditem;
                    }
                }
            }

            if (daystofurniture != DaysToFurnituresUnlock.Best)
            {
                for(int i=0; i < ListOfBest.Length; i++)
                {
                    if (ListOfBest[i].GetComponent<Button>().interactable)
                    {
                        ListOfBest[i].GetComponent<Button>().interactable = false;

                        ListOfBest[i].GetComponent<Image>().sprite = this.lockeditem;
                        ListOfBest[i].transform.Find("RawImage").gameObject.GetComponent<RawImage>().color = Color.clear;
                        ListOfBestDetails[i].GetComponent<Details>().spriteStatsImg = lockeditem;
                    }
                }
                
            }
        }
    }

    private void UpdateUnlockCCTV()
    {
        // The CCTV levels open on days 41, 51 and 87, one level per pass, passing 1, 2 or 3 to
        // ShowSideUIBar.UnlockCCTV.
        if (FinancialInformation.FinancialInfo.DayCount >= (int)daystocctv || Cheats.unlocked)
        {
            // After level 3 the stage is None, and this return stops any further UnlockCCTV calls.
            if(daystocctv == DaysToCCTVExpansion.None)
            {
                return;
            }

            if(daystocctv == DaysToCCTVExpansion.cctv1)
            {
                cctvController.GetComponent<ShowSideUIBar>().UnlockCCTV(1);
                daystocctv = DaysToCCTVExpansion.cctv2;
                if (!Cheats.unlocked)
                {
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("CCTV Mode (Level 1) Unlocked\n");
                }
            }
            else if (daystocctv == DaysToCCTVExpansion.cctv2)
            {
                cctvController.GetComponent<ShowSideUIBar>().UnlockCCTV(2);
                daystocctv = DaysToCCTVExpansion.cctv3;
                if (!Cheats.unlocked)
                {
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("CCTV Mode (Level 2) Unlocked\n");
                }
            }
            else
            {
                cctvController.GetComponent<ShowSideUIBar>().UnlockCCTV(3);
                daystocctv = DaysToCCTVExpansion.None;
                if (!Cheats.unlocked)
                {
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("CCTV Mode (Level 3) Unlocked\n");
                }
            }
        } 
    }

    /// <summary>
    /// Shows one "expansion available" notice per stage once its day is reached; thresholds are
    /// the DaysToExpansion values, for example day 48 for Lvl2. Checked in descending order, only
    /// the stage currunlock names can fire.
    /// </summary>
    private void LockExpansionNotification()
    {
        // With cheats on, no expansion notices appear and currunlock does not advance.
        if (Cheats.unlocked) return;
        // For example, on day 30 with currunlock at Land3, the Lvl3, Lvl2 and Land4 day tests fail
        // and the Land3 branch fires, moving currunlock to Land4.
        if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Lvl3 && currunlock == DaysToExpansion.Lvl3 )
        {
            if (!unlocksmake[5])
            {
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
                unlocksmake[5] = true;
                currunlock = DaysToExpansion.None;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Lvl2 && currunlock == DaysToExpansion.Lvl2)
        {
            if (!unlocksmake[4])
            {
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
                unlocksmake[4] = true;
                currunlock = DaysToExpansion.Lvl3;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Land4 && currunlock == DaysToExpansion.Land4)
        {
            if (!unlocksmake[3])
            {
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
                unlocksmake[3] = true;
                currunlock = DaysToExpansion.Lvl2;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Land3 && currunlock == DaysToExpansion.Land3)
        {
            if (!unlocksmake[2])
            {
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
                unlocksmake[2] = true;
                currunlock = DaysToExpansion.Land4;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Land2 && currunlock == DaysToExpansion.Land2)
        {
            if (!unlocksmake[1])
            {
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
                unlocksmake[1] = true;
                currunlock = DaysToExpansion.Land3;
            }
        }
        else if (FinancialInformation.FinancialInfo.DayCount >= (int)DaysToExpansion.Land1 && currunlock == DaysToExpansion.Land1 && !unlocksmake[0])
        {
            GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("New Cafe Expansion Available\n(Under Build Mode)");
            unlocksmake[0] = true;
            currunlock = DaysToExpansion.Land2;
        }
    }

    private void UpdateUnlockExpansion()
    {
        LockExpansionNotification();
        // && binds tighter than ||, so this reads as (day reached and stage not None) or cheats;
        // with cheats on, this branch runs even when daystounlock is None.
        if (FinancialInformation.FinancialInfo.DayCount >= (int)daystounlock && daystounlock != DaysToExpansion.None || Cheats.unlocked)
        {
            // Only one button is handled per frame: LandBtn while it is shown, otherwise LvlBtn.
            if (LandBtn.activeSelf)
            {
                // A locked button is enabled only if Money covers LandPrice, and it gets its
                // sprite and colour-tint transition back either way. An enabled button is disabled
                // again if Money drops below the price. For example, with LandPrice 2000 and Money
                // 1500, the button shows the land sprite but stays disabled.
                if (!LandBtn.GetComponent<Button>().interactable)
                {

                    if ((int)LandPrice <= ShopStats.OverallInfo.Money)
                    {
                        LandBtn.GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        LandBtn.GetComponent<Button>().interactable = false;
                    }


                    LandBtn.GetComponent<Button>().transition = Selectable.Transition.ColorTint;
                    LandBtn.GetComponent<Image>().sprite = this.landimg;
                }
                else if ((int)LandPrice > ShopStats.OverallInfo.Money)
                {
                    LandBtn.GetComponent<Button>().interactable = false;
                }

            }
            else if (LvlBtn.activeSelf)
            {
                if (!LvlBtn.GetComponent<Button>().interactable)
                {
                    // The level button is also priced from LandPrice, which holds the Lvl2 or Lvl3
                    // price at those stages.
                    if ((int)LandPrice <= ShopStats.OverallInfo.Money)
                    {
                        LvlBtn.GetComponent<Button>().interactable = true;
                    }
                    else
                    {
                        LvlBtn.GetComponent<Button>().interactable = false;
                    }

                    LvlBtn.GetComponent<Button>().transition = Selectable.Transition.ColorTint;


                    LvlBtn.GetComponent<Image>().sprite = this.lvlimg;
                }
                else if ((int)LandPrice > ShopStats.OverallInfo.Money)
                {
                    LvlBtn.GetComponent<Button>().interactable = false;
                }

            }
        }
        else
        {
            // Before the day is reached, the visible button gets the locked sprite and no
            // transition. Because interactable is checked first, this happens once.
            if (LandBtn.activeSelf)
            {
                if (LandBtn.GetComponent<Button>().interactable)
                {
                    LandBtn.GetComponent<Button>().interactable = false;
                    LandBtn.GetComponent<Button>().transition = Selectable.Transition.None;
                    LandBtn.GetComponent<Image>().sprite = this.lockeditem;
                }
            }
            else if (LvlBtn.activeSelf)
            {
                if (LvlBtn.GetComponent<Button>().interactable)
                {
                    LvlBtn.GetComponent<Button>().interactable = false;
                    LvlBtn.GetComponent<Button>().transition = Selectable.Transition.None;
                    LvlBtn.GetComponent<Image>().sprite = this.lockeditem;
                }
            }

            // Once daystounlock reaches None, a hidden LvlBtn is made visible and kept in its
            // locked state.
            if(daystounlock == DaysToExpansion.None && !LvlBtn.activeSelf)
            {
                if (LvlBtn.GetComponent<Button>().interactable)
                {
                    LvlBtn.GetComponent<Button>().interactable = false;
                    LvlBtn.GetComponent<Button>().transition = Selectable.Transition.None;
                    LvlBtn.GetComponent<Image>().sprite = this.lockeditem;
                }
                LvlBtn.SetActive(true);
            }
        }
        
    }

    /// <summary>
    /// Each call charges the current LandPrice through ShopStats.Expenses and only then moves
    /// LandPrice on; reversing that order would charge the next stage's price. For example, at
    /// Land1 it charges 1000, then daystounlock becomes Land2 (day 15) and LandPrice becomes 2000.
    /// </summary>
    public void UnlockNext()
    {
        if(daystounlock == DaysToExpansion.Land1)
        {
            daystounlock = DaysToExpansion.Land2;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice,true);
            LandPrice = PriceToExpansion.Land2;
        }else if (daystounlock == DaysToExpansion.Land2)
        {
            
            daystounlock = DaysToExpansion.Land3;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice, true);
            LandPrice = PriceToExpansion.Land3;
        }else if (daystounlock == DaysToExpansion.Land3)
        {
             daystounlock = DaysToExpansion.Land4;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice, true);
            LandPrice = PriceToExpansion.Land4;
        }else if (daystounlock == DaysToExpansion.Land4)
        {
             daystounlock = DaysToExpansion.Lvl2;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice, true);
            LandPrice = PriceToExpansion.Lvl2;
        }else if (daystounlock == DaysToExpansion.Lvl2)
        {
             daystounlock = DaysToExpansion.Lvl3;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice, true);
            LandPrice = PriceToExpansion.Lvl3;
        }else
        {
            daystounlock = DaysToExpansion.None;
            gameObject.GetComponent<ShopStats>().Expenses((int)LandPrice, true);
            LandPrice = PriceToExpansion.None;
        }
        // The per-day financial info panel is hidden after every purchase.
        gameObject.GetComponent<FinancialInfoPerDay>().HideInfo();   
    }

    public void ExpansionInfo()
    {
        // Shows the days left, the amount required, or the cost, in that order of checks. For
        // example, on day 7 with daystounlock at Land1 (10), it reports "Unlock in another 3
        // Days."
        if (FinancialInformation.FinancialInfo.DayCount < (int)daystounlock && !Cheats.unlocked)
        {
            gameObject.GetComponent<HelpController>().ShowInfo("Unlock in another " + ((int)daystounlock-FinancialInformation.FinancialInfo.DayCount).ToString() + " Days.");
        }
        else if ((int)LandPrice > ShopStats.OverallInfo.Money)
        {
            // Format "C" renders the price as currency for the current culture.
            gameObject.GetComponent<HelpController>().ShowInfo("REQUIRES "+ ((double)(int)LandPrice).ToString("C"));
        }
        else
        {
            gameObject.GetComponent<HelpController>().ShowInfo("COST: " + ((double)(int)LandPrice).ToString("C"));
        }
        
    }

    public void AvgFurnitureInfo()
    {
        // Only the waiting message exists here; from day 3 on, or with cheats, nothing is shown.
        if (FinancialInformation.FinancialInfo.DayCount < (int)DaysToFurnituresUnlock.Avg && !Cheats.unlocked)
        {
            gameObject.GetComponent<HelpController>().ShowInfo("Unlock in another " + ((int)DaysToFurnituresUnlock.Avg - FinancialInformation.FinancialInfo.DayCount).ToString() + " Days.");
        }
    }

    public void BestFurnitureInfo()
    {
        // This works the same way as the Avg tier but against day 5; for example, on day 2 it
        // reports 3 days left.
        if (FinancialInformation.FinancialInfo.DayCount < (int)DaysToFurnituresUnlock.Best && !Cheats.unlocked)
        {
            gameObject.GetComponent<HelpController>().ShowInfo("Unlock in another " + ((int)DaysToFurnituresUnlock.Best - FinancialInformation.FinancialInfo.DayCount).ToString() + " Days.");
        }
    }


}
