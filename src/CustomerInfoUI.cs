/*
 * Drives a collapsible status panel and a notification badge. Each frame it counts customers by
 * activity, computers by condition and objects tagged Trash, writes the counts into text fields
 * and swaps two status icons. While the panel is open those counts are stored as baselines. While
 * it is closed, any rise above a baseline is added to totalinfo, which feeds the badge.
 * ShowAllInfo and HideAllInfo only flip flags, and Update turns them into a frame-by-frame grow or
 * shrink of the panel's vertical scale.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomerInfoUI : MonoBehaviour
{
    public Text WaitingForFoodTxt;
    public Text Eatingtxt;
    public Text GamingTxt;
    public Text PeeingTxt;
    public GameObject CustomerInfo;
    public Text CompSpoilttxt;
    public Text CompSpoilingtxt;
    public GameObject NotificationInfo;
    public Text Notifytxt;
    /// <summary>
    /// Badge count rebuilt from zero every frame: the two Get methods and the trash check add to it
    /// before the show/hide block reads it, and it is cleared at the end of Update.
    /// </summary>
    public int totalinfo;

    private float ShowTime;
    /// <summary>
    /// Frame time read once in Start. The panel then moves by five times this on every frame,
    /// however long later frames take: 0.02 gives 0.1 of height per frame, so about ten frames to
    /// open.
    /// </summary>
    private float Timing;
    private bool hideinfo;
    /// <summary>
    /// Counts stored while the panel is open (combroke, comalmostbroke, trashes, waitingcus). A
    /// closed panel compares fresh counts against them.
    /// </summary>
    public int combroke;
    public int comalmostbroke;
    public int trashes;
    public int waitingcus;

    public RawImage SpoilingImg;
    public RawImage WaitingImg;
    public Sprite NoSpoiltImg;
    public Sprite SpoilingCompImg;
    public Sprite WaitingFoodImg;
    public Sprite NoWaitImg;
    public Image Infobtn;
    // Start is called before the first frame update
    void Start()
    {
        Timing = Time.deltaTime;
        ShowTime = 0;
        hideinfo = true;
        totalinfo = combroke = comalmostbroke = trashes = waitingcus = 0;
        // Starts flattened to zero height, so the first opening grows from nothing.
        CustomerInfo.transform.localScale = new Vector3(1, 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        // The info button is clickable only while the shop is open; when it is closed, the button
        // is greyed and ignores raycasts.
        if (!ShopStats.StatsofGame.IsOpen())
        {
            Infobtn.raycastTarget = false;
            Infobtn.color = Color.gray;
        }
        else
        {
            Infobtn.raycastTarget = true;
            Infobtn.color = Color.white;
        }
        GetAllCustomerInfo();
        GetComputerInformation();

        if (CustomerInfo.activeSelf)
        {
            trashes = GameObject.FindGameObjectsWithTag("Trash").Length;
        }
        else
        {
            // Only growth counts: six Trash objects against a baseline of four add two, and fewer
            // than the baseline add nothing.
            int temp = GameObject.FindGameObjectsWithTag("Trash").Length - trashes;
            totalinfo += (temp > 0) ? temp : 0;
        }

        if (ShowTime > 0 || !hideinfo)
        {
            ShowTime -= Time.deltaTime;
            if (CustomerInfo.transform.localScale.y < 1)
            {
                CustomerInfo.transform.localScale = new Vector3(1, CustomerInfo.transform.localScale.y + (Timing * 5), 1);
            }
            else
            {
                // Grown to full height, the scale settles at exactly one; the panel is marked
                // active before the scale changes, so both paths start from a valid state.
                CustomerInfo.transform.localScale = Vector3.one;
            }
            if (NotificationInfo.activeSelf)
            {
                NotificationInfo.SetActive(false);
            }
        }
        else
        {
            if (CustomerInfo.transform.localScale.y > 0)
            {
                CustomerInfo.transform.localScale = new Vector3(1, CustomerInfo.transform.localScale.y - (Timing * 5), 1);
            }
            else if (CustomerInfo.activeSelf)
            {
                // The scale is reset to zero height before deactivating, so the panel grows again
                // when it reopens.
                CustomerInfo.transform.localScale = new Vector3(1, 0, 1);
                CustomerInfo.SetActive(false);
            }
            // With baselines of two waiting customers, one broken computer and four trashes, a
            // closed panel that now sees five waiting, no broken and six trashes gets totalinfo 3
            // + 0 + 2 = 5.
            if (!NotificationInfo.activeSelf && totalinfo > 0)
            {
                NotificationInfo.SetActive(true);
            }
            Notifytxt.text = totalinfo.ToString();
        }
        totalinfo = 0;
    }

    public void ShowInfo()
    {
    }

    /// <summary>
    /// Acts as a toggle. A closing panel stays active while it shrinks, so a click then lands in
    /// HideAllInfo, which does nothing because hideinfo is already true.
    /// </summary>
    public void ShowAllInfo()
    {
        if (CustomerInfo.activeSelf == false)
        {
            CustomerInfo.SetActive(true);
            ShowTime = 0;
            hideinfo = false;
        }
        else
        {
            HideAllInfo();
        }
    }
    public void HideInfo()
    {
        ShowTime = 0;
    }
    public void HideAllInfo()
    {
        if (!hideinfo)
        {
            hideinfo = true;
            ShowTime = 0;
            Infobtn.gameObject.SetActive(true);
        }
    }

    void GetAllCustomerInfo()
    {
        GameObject[] customers = GameObject.FindGameObjectsWithTag("Customer");
        int waitingforfood = 0, eating = 0, gaming = 0, peeing = 0;
        foreach (GameObject customer in customers)
        {
            // Customers without a destination are skipped. An Eating customer counts as waiting
            // for food when the destination furniture's wait flag is set, and as eating otherwise.
            if (customer.GetComponent<CustomerInformation>().Info.Destination)
            {
                switch (customer.GetComponent<CustomerInformation>().Info.Action)
                {
                    case CustomerFactory.StatesOfAction.Gaming:
                        gaming += 1;
                        break;
                    case CustomerFactory.StatesOfAction.Toilet:
                        peeing += 1;
                        break;
                    case CustomerFactory.StatesOfAction.Eating:
                        if (customer.GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().wait)
                        {
                            waitingforfood += 1;
                        }
                        else
                        {
                            eating += 1;
                        }
                        break;
                }
            }
        }

        if (CustomerInfo.activeSelf)
        {
            waitingcus = waitingforfood;
        }
        else
        {
            int temp = waitingforfood - waitingcus;
            totalinfo += temp > 0 ? temp : 0;
        }

        WaitingForFoodTxt.text = waitingforfood.ToString();

        if (waitingforfood > 0)
        {
            WaitingImg.texture = WaitingFoodImg.texture;
        }
        else
        {
            WaitingImg.texture = NoWaitImg.texture;
        }
    }
    void GetComputerInformation()
    {
        List<GetComStatus.ComStats> ComStats = GetComStatus.GetAllComStats();
        int SpoilingCom = 0;
        int BrokenCom = 0;
        foreach (var stat in ComStats)
        {
            // Spoiled computers count as broken and Bad ones as spoiling; other conditions are
            // ignored. Only the spoiling count picks the icon below.
            if (stat.m_condition == GetComStatus.Condition.Spoiled)
            {
                BrokenCom += 1;
            }
            else if (stat.m_condition == GetComStatus.Condition.Bad)
            {
                SpoilingCom += 1;
            }
        }

        if (CustomerInfo.activeSelf)
        {
            combroke = BrokenCom;
            comalmostbroke = SpoilingCom;
        }
        else
        {
            int temp = BrokenCom - combroke;
            totalinfo += temp > 0 ? temp : 0;
            temp = SpoilingCom - comalmostbroke;
            totalinfo += temp > 0 ? temp : 0;
        }

        if (SpoilingCom > 0)
        {
            SpoilingImg.texture = SpoilingCompImg.texture;
        }
        else
        {
            SpoilingImg.texture = NoSpoiltImg.texture;
        }

        CompSpoilingtxt.text = SpoilingCom.ToString();
        CompSpoilttxt.text = BrokenCom.ToString();
    }
    /// <summary>
    /// Update rewrites this button's color every frame from the shop's open state, so this tint
    /// lasts until the next Update.
    /// </summary>
    public void HighlightColor()
    {
        Infobtn.GetComponent<Image>().color = Color.gray;
    }
    public void SetBackColor()
    {
        Infobtn.GetComponent<Image>().color = Color.white;
    }
}
