/*
 * Shows scene furniture as a list: the dropdown picks computers, tables or toilets, and the
 * matching Update method collects tagged GameObjects into a static array. UpdateList then clones
 * the List template once per object, showing its name, computer condition and daily cost. The
 * rows, the collected arrays and the running cost total are static, so every EquipmentPage shares
 * them. ClearList must reset them before each build, as UpdateNewList does.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EquipmentPage : MonoBehaviour
{
    public static GameObject[] Comps;
    public static GameObject[] Tables;
    public static GameObject[] Toilet;
    public static GameObject[] Lists;
    public Dropdown PageDropDown;
    public GameObject List;
    public GameObject ShowList;
    public Text Info;
    /// <summary>
    /// Sum of whole-number expenses for the rows built since the last ClearList; UpdateList adds to
    /// it and never resets it.
    /// </summary>
    public static double costs;
    private float offset;
    public Scrollbar scrolllength;
    // Start is called before the first frame update
    void Start()
    {
        // Empty arrays let ClearList and UpdateList run before anything has been collected.
        Lists = new GameObject[0];
        Tables = new GameObject[0];
        Comps = new GameObject[0];
        Toilet = new GameObject[0];
        offset = 0f;


    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateNewList()
    {
        ClearList();
        // 0 computers, 1 tables, 2 toilets; any other value leaves the list cleared and empty.
        switch (PageDropDown.value)
        {
            #region Computer
            case 0:
                ShowCompList();
                break;
            #endregion
            #region Tables
            case 1:
                ShowTableList();
                break;
            #endregion
            #region Toilet
            case 2:
                ShowToiletList();
                break;
            #endregion
        }
    }
    public void ShowCompList()
    {
        UpdateCompList();
        UpdateList(Comps, "Computers");
    }
    public void ShowToiletList()
    {
        UpdateTolietList();
        UpdateList(Toilet, "Toliets");

    }
    public void ShowTableList()
    {
        UpdateTableList();
        UpdateList(Tables, "Tables");

    }
    public void UpdateList(GameObject[] objs, string nametype)
    {
        Lists = new GameObject[objs.Length];
        Vector3 newpos = List.transform.position;

        for (int i = 0; i < objs.Length; i++)
        {
            GameObject item = Instantiate(List);

            GameObject itemno = item.transform.Find("Num").gameObject;
            GameObject itemname = item.transform.Find("Name").gameObject;
            GameObject itemcondition = item.transform.Find("Type").gameObject;

            GameObject itemcost = item.transform.Find("Maintanance").gameObject;

            itemno.GetComponent<Text>().text = (i + 1).ToString() + ".";
            itemname.GetComponent<Text>().text = objs[i].GetComponent<FurnitureInfo>().objname;
            // Only objects with a Computer component get a condition. The checks run Spoiled,
            // Bursting, Normal, Good and the first true one wins; if none is true the text stays
            // empty.
            if (objs[i].GetComponent<Computer>())
            {
                string COMPCON = string.Empty;
                Computer c = objs[i].GetComponent<Computer>();
                if(c.IsSpoiled())  COMPCON = GetComStatus.Condition.Spoiled.ToString();
                else if(c.IsBursting()) COMPCON = GetComStatus.Condition.Bad.ToString();
                else if(c.IsNormalCondition()) COMPCON = GetComStatus.Condition.Normal.ToString();
                else if(c.IsGoodCondition()) COMPCON = GetComStatus.Condition.Good.ToString();
                itemcondition.GetComponent<Text>().text = COMPCON;
            }
            else
                itemcondition.GetComponent<Text>().text = ("-");

            // expenses is cast to int, dropping the fraction, before currency formatting: 12.75
            // shows as 12 in the current culture's currency and adds 12 to costs.
            itemcost.GetComponent<Text>().text = ((double)((int)objs[i].GetComponent<FurnitureInfo>().expenses)).ToString("C");
            costs += (int)objs[i].GetComponent<FurnitureInfo>().expenses;

            item.transform.SetParent(ShowList.transform);
            item.transform.position = newpos;
            // SetParent keeps the world scale by changing the local one, so the scale is reset to
            // one under ShowList.
            item.transform.localScale = Vector3.one;
            item.SetActive(true);
            Lists[i] = item;
            newpos += new Vector3(0f, offset, 0f);


        }

        Info.text = "Total " + nametype + ": " + Lists.Length.ToString() +", ";
        Info.text += "Total Daily Cost: "+ (costs).ToString("C");
        scrolllength.value = 1f;
    }
    public static void ClearList()
    {
        costs = 0;
        for (int i = 0; i < Lists.Length; i++)
        {
            Destroy(Lists[i]);
        }
        Lists = (new GameObject[0]);
    }

    /// <summary>
    /// FindGameObjectsWithTag returns only active objects and throws if the tag is not defined.
    /// </summary>
    public static GameObject[] GetListofObjects(string objtag)
    {
        return GameObject.FindGameObjectsWithTag(objtag);
    }

    /// <summary>
    /// Returns a new array holding list1's items first, then list2's; neither input is changed.
    /// </summary>
    public static GameObject[] MergeList(GameObject[] list1, GameObject[] list2)
    {
        GameObject[] NewList = new GameObject[list1.Length + list2.Length];
        list1.CopyTo(NewList, 0);
        list2.CopyTo(NewList, list1.Length);
        return NewList;
    }

    public static void UpdateCompList()
    {
        // Computers are ordered by tag: PoorComSet, then AvgComSet, then BestComSet.
        Comps = MergeList(GetListofObjects("PoorComSet"), GetListofObjects("AvgComSet"));
        Comps = MergeList(Comps, GetListofObjects("BestComSet"));
    }

    public static void UpdateTableList()
    {
        Tables = MergeList(GetListofObjects("PoorDineSet"), GetListofObjects("AvgDineSet"));
        Tables = MergeList(Tables, GetListofObjects("BestDineSet"));

    }
    public static void UpdateTolietList()
    {
        Toilet = GetListofObjects("Toilet");
    }
}
