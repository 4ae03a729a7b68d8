/*
 * Runs the maintenance page where spoilt computers of three grades (Poor, Average, Best) are
 * replaced. Toggle opens or shuts the page and hides the day and build buttons while it is open.
 * Prices come from FurnitureInfo.Price and the player's money. GetSum counts how many units of a
 * grade the player can afford and stores that count in maxcomp, which the Replace-max handlers
 * pass to ShopStats.ReplaceList. After each replacement, the labels and the Replace All button are
 * recomputed from the new counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaintanceController : MonoBehaviour {

    public Button StartDay, BuildMode;
    public Text txt, stats;
    /// <summary>
    /// Static so that MaintainScreen can report, without an instance, whether the page is open; it
    /// is true while the page is open.
    /// </summary>
    public static bool hide;
    public Text ShowInfo, Pinfo, Ainfo, Binfo, ReplaceAllTxt;
    public GameObject MaintancePage;
    public Button PR, PRA, AR, ARA, BR, BRA, ReplaceAll;
    public Text PRT, PRAT, ART, ARAT, BRT, BRAT;
    public Button Maintainance;
    /// <summary>
    /// Affordable count per grade, indexed by ShopStats.ReplaceCompType cast to int and written by
    /// GetSum.
    /// </summary>
    public int [] maxcomp;

	// Use this for initialization
	void Start () {
        hide = false;
        maxcomp = new int[3];
        Maintainance.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        if(!ShopStats.tutorial)
        {
            if(!Maintainance.gameObject.activeSelf && FinancialInformation.FinancialInfo.DayCount > 0)
            {
                // && binds tighter than ||, so the button appears outside the tutorial, or inside
                // it once the build tutorial is done.
                if(CafeTutorialQuest.Tutorial == false || CafeTutorialQuest.BuildTutorialDone && CafeTutorialQuest.Tutorial == true)
                    Maintainance.gameObject.SetActive(true);
            }
            UpdateMaintance();
        }
    }

    public void Toggle()
    {
        // Setup reads hide before the flip below, so it works from the state being left. When the
        // page opens, hide is still false, so the day and build buttons get disabled.
        Setup();

        if (!hide)
        {
            UpdatePrice();
            txt.text = string.Empty;
            stats.enabled = false;
            GetComponent<ShopStats>().GetSpoiltComps();
            // CancelUpdateReplaceAllCost runs GetTotalCost, which refreshes maxcomp for all grades
            // before any Replace-max button can be pressed.
            GetComponent<MaintanceController>().CancelUpdateReplaceAllCost();
            GetComponent<FinancialInformation>().HideAllStats();
            GetComponent<HelpController>().HideInfo();
        }
        else
        {
            txt.text = string.Empty;
            stats.enabled = true;
            GetComponent<FinancialInformation>().GetBackStatistics();
        }

        hide = !hide;
    }

    void Setup()
    {
        StartDay.enabled = hide;
        StartDay.transform.GetChild(0).GetComponent<Text>().enabled = hide;
        StartDay.GetComponent<Image>().enabled = hide;

        BuildMode.enabled = hide;
        BuildMode.transform.GetChild(0).GetComponent<Text>().enabled = hide;
        BuildMode.GetComponent<Image>().enabled = hide;

        MaintancePage.SetActive(!hide);
    }

    public static bool MaintainScreen()
    {
        return hide;
    }

    void UpdateMaintance()
    {
        // These labels are refreshed every frame outside the tutorial, even while the page is
        // closed.
        Pinfo.text = ShopStats.PC + " Spoilt";
        Ainfo.text = ShopStats.AC + " Spoilt";
        Binfo.text = ShopStats.BC + " Spoilt";
        
    }

    public void ReplacePC()
    {
        GetComponent<ShopStats>().ReplaceComp(ShopStats.ReplaceCompType.Poor);
        UpdatePCPrice();
        CancelUpdateReplaceAllCost();
    }
    public void ReplaceMaxPC()
    {
        // Replaces the count left by the last GetSum for this grade, not the total number spoilt.
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Poor, maxcomp[(int)ShopStats.ReplaceCompType.Poor]);
        UpdateMaxPCPrice();
        CancelUpdateReplaceAllCost();
    }

    public void ReplaceAC()
    {
        GetComponent<ShopStats>().ReplaceComp(ShopStats.ReplaceCompType.Average);
        UpdateACPrice();
        CancelUpdateReplaceAllCost();
    }
    public void ReplaceMaxAC()
    {
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Average, maxcomp[(int)ShopStats.ReplaceCompType.Average]);
        UpdateMaxACPrice();
        CancelUpdateReplaceAllCost();
    }

    public void ReplaceBC()
    {
        GetComponent<ShopStats>().ReplaceComp(ShopStats.ReplaceCompType.Best);
        UpdateBCPrice();
        CancelUpdateReplaceAllCost();
    }
    public void ReplaceMaxBC()
    {
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Best, maxcomp[(int)ShopStats.ReplaceCompType.Best]);
        UpdateMaxBCPrice();
        CancelUpdateReplaceAllCost();
    }

    public void UpdatePrice()
    {
        UpdateText(PR, PRA, PRT, PRAT, FurnitureInfo.Price.Poor, ShopStats.PC, ShopStats.ReplaceCompType.Poor);
        UpdateText(AR, ARA, ART, ARAT, FurnitureInfo.Price.Average, ShopStats.AC, ShopStats.ReplaceCompType.Average);
        UpdateText(BR, BRA, BRT, BRAT, FurnitureInfo.Price.Best, ShopStats.BC, ShopStats.ReplaceCompType.Best);
    }

    void UpdateTextAndColor(Text txt, int total, FurnitureInfo.Price price, Button btn)
    {
        if (!btn.enabled)
            return;

        // When nothing of this grade is left, every button falls back to its default "1"/"All"
        // label and enabled state.
        if(total == 0)
        {
            UpdatePrice();
            return;
        }

        // C0 formats the price as currency with no decimals.
        txt.text = total > 0 ? ((int)price).ToString("C0") : "$0";
        txt.color = total > 0 ? Color.red : Color.black;
    }

    void UpdateMaxTextAndColor(Text txt, int total, FurnitureInfo.Price price, ShopStats.ReplaceCompType type, Button btn)
    {
        if (!btn.enabled)
            return;

        // Replace-max is offered only for two or more units, so one or none falls back to the
        // default labels.
        if(total <= 1)
        {
            UpdatePrice();
            return;
        }

        // Calling GetSum here also rewrites maxcomp for this grade.
        txt.text = GetSum(price, total, type).ToString("C0");
        txt.color = total > 0 ? Color.red : Color.black;
    }

    public void UpdatePCPrice()
    {
        UpdateTextAndColor(PRT, ShopStats.PC, FurnitureInfo.Price.Poor, PR);
    }

    public void UpdateMaxPCPrice()
    {
        UpdateMaxTextAndColor(PRAT, ShopStats.PC, FurnitureInfo.Price.Poor, ShopStats.ReplaceCompType.Poor, PRA);
    }

    public void UpdateACPrice()
    {
        UpdateTextAndColor(ART, ShopStats.AC, FurnitureInfo.Price.Average, AR);
    }

    public void UpdateMaxACPrice()
    {
        UpdateMaxTextAndColor(ARAT, ShopStats.AC, FurnitureInfo.Price.Average, ShopStats.ReplaceCompType.Average, ARA);
    }

    public void UpdateBCPrice()
    {
        UpdateTextAndColor(BRT, ShopStats.BC, FurnitureInfo.Price.Best, BR);
    }

    public void UpdateMaxBCPrice()
    {
        UpdateMaxTextAndColor(BRAT, ShopStats.BC, FurnitureInfo.Price.Best, ShopStats.ReplaceCompType.Best, BRA);
    }

    void UpdateText(Button replace, Button replacemax, Text replacetxt, Text replacemaxtxt, FurnitureInfo.Price price, int total, ShopStats.ReplaceCompType type)
    {
        replacetxt.text = "1";
        replacemaxtxt.text = "All";
        // The money must be more than one unit's price, not just equal to it: with 100 money and a
        // price of 100, both buttons stay disabled.
        replacemax.enabled = (total > 1  && (ShopStats.OverallInfo.Money - (int)price) > 0 ? true : false);
        replace.enabled = (total > 0 && (ShopStats.OverallInfo.Money - (int)price) > 0 ? true : false);
        replacemax.GetComponent<Image>().color = replacemax.enabled ? Color.white : Color.grey;
        replace.GetComponent<Image>().color = replace.enabled ? Color.white : Color.grey;
        replacemaxtxt.color = Color.black;
        replacetxt.color = Color.black;
    }
    
    double GetSum(FurnitureInfo.Price price, int total, ShopStats.ReplaceCompType type)
    {
        double cost = 0;
        double loopprice = ((int)price);
        maxcomp[(int)type] = 0;

        // Greedy count: with a price of 50, 4 spoilt and 120 money, it adds 50 and then 100, stops
        // before 150, returns 100 and leaves maxcomp at 2.
        for(int i = 0; i < total; i++)
        {
            if( (cost + loopprice) > ShopStats.OverallInfo.Money)
            {
                break;
            }
            cost += loopprice;
            maxcomp[(int)type]++;
        }

        return cost;
    }

    double GetTotalCost()
    {
        // Each grade is priced against the full balance on its own, so the sum can exceed the
        // money; callers then disable Replace All.
        double tot = GetSum(FurnitureInfo.Price.Poor, ShopStats.PC, ShopStats.ReplaceCompType.Poor);
        tot += GetSum(FurnitureInfo.Price.Average, ShopStats.AC, ShopStats.ReplaceCompType.Average);
        tot += GetSum(FurnitureInfo.Price.Best, ShopStats.BC, ShopStats.ReplaceCompType.Best);
        return tot;
    }

    public void UpdateReplaceAllCost()
    {
        double cost = GetTotalCost();
        // Disabled when nothing is spoilt or when the whole set costs more than the balance.
        ReplaceAll.enabled = (cost > ShopStats.OverallInfo.Money || cost == 0) ? false : true;
        ReplaceAll.GetComponent<Image>().color = ReplaceAll.enabled ? Color.white : Color.grey;
        ReplaceAllTxt.color = ReplaceAll.enabled ? Color.red : Color.black;
        ReplaceAllTxt.text = ReplaceAll.enabled ? cost.ToString("C") : "Replace All";
    }

    public void CancelUpdateReplaceAllCost()
    {
        double cost = GetTotalCost();
        ReplaceAll.enabled = (cost > ShopStats.OverallInfo.Money || cost == 0) ? false : true;
        ReplaceAll.GetComponent<Image>().color = ReplaceAll.enabled ? Color.white : Color.grey;
        // Uses the same enabling rule as UpdateReplaceAllCost, but the label goes back to its
        // plain text instead of showing the cost.
        ReplaceAllTxt.color =  Color.black;
        ReplaceAllTxt.text = "Replace All";
    }

    public void ReplaceAllItems()
    {
        ReplaceAllComps();
        CancelUpdateReplaceAllCost();
        UpdatePrice();
    }
    public void ReplaceAllComps()
    {
        // Passes the full spoilt counts, not maxcomp.
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Poor, ShopStats.PC);
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Average, ShopStats.AC);
        GetComponent<ShopStats>().ReplaceList(ShopStats.ReplaceCompType.Best, ShopStats.BC);
    }


    void UpdateBtnInfo(string txt)
    {
        // The three Repair handlers below only send these descriptions; none of them replaces
        // anything.
        GetComponent<FinancialInfoPerDay>().UpdateNewInfo(txt);
    }

    public void RepairOneCompBtn()
    {
        UpdateBtnInfo("Repair A Computer.");
    }
    public void RepairMaxCompBtn()
    {
        UpdateBtnInfo("Repair Maximum Number Of Computers.");
    }
    public void RepairAllEquipments()
    {
        UpdateBtnInfo("Repair All Equipments.");
    }
}
