/*
 * Sorts tagged dining sets and toilets into per-storey lists once at startup, then answers which
 * free one a customer should use by searching outward from a given storey. Awake creates three
 * empty entries, each labelled with the storey object name it matches. Start finds the tagged
 * objects and files each one under the name of the ancestor that LvlOfComp reads.
 * FindSameStoreyEquipment walks these lists and checks each object's FurnitureInfo flags.
 * Separately, the first computer passed to SaveGamingCompLvl fixes the storey name that GetCompLvl
 * turns back into a Lvl.
 */
using UnityEngine;
using System.Collections.Generic;

public class CustomerStoreyChecker : MonoBehaviour {

    /// <summary>
    /// End is not a storey: its value, 3, sizes the per-storey arrays and bounds every storey loop.
    /// </summary>
    public enum Lvl
    {
        One,
        Two,
        Three,
        End
    }

    public enum FindType
    {
        Dining,
        Toilet
    }

    /// <summary>
    /// One storey's furniture grouped by kind; Lvl is the name of the storey object these were
    /// matched against.
    /// </summary>
    public struct LvlList
    {
        public List<GameObject> Toilets;
        public List<GameObject> PoorDining;
        public List<GameObject> AvgDining;
        public List<GameObject> BestDining;
        public string Lvl;
    }

    /// <summary>
    /// Storey name of the first computer recorded; it stays empty until SaveGamingCompLvl is first
    /// called.
    /// </summary>
    private string GamingCompLvl;
    private string Lvlname;
    /// <summary>
    /// Indexed by (int)Lvl, so entry 0 is storey One.
    /// </summary>
    public LvlList[] ObjLvllist;

    // Use this for initialization
    void Awake()
    {
        GamingCompLvl = string.Empty;
        Lvlname = "AllObjectImages&Costs";
        // Awake runs before any Start, so these lists exist before CreateSaveObjList fills them
        // during Start.
        ObjLvllist = new LvlList[(int)Lvl.End];

        for (var index = 0; index < (int)Lvl.End; index++)
        {
            ObjLvllist[index].Toilets = new List<GameObject>();
            ObjLvllist[index].PoorDining = new List<GameObject>();
            ObjLvllist[index].AvgDining = new List<GameObject>();
            ObjLvllist[index].BestDining = new List<GameObject>();
            // Index 0 gets the base name plus 1, and so on; these are the exact labels
            // SaveAllTables and SaveAllToilets compare against.
            ObjLvllist[index].Lvl = Lvlname + (index + 1).ToString();         
        }

    }
    void Start () {
        CreateSaveObjList();	
	}

    void Update()
    {

    }

    /// <summary>
    /// Returns the first free item, or null when every storey is full. Dining prefers best, then
    /// average, then poor tables on a storey before moving on; toilets must be in the Unoccupied state.
    /// </summary>
    public GameObject FindSameStoreyEquipment(FindType type, Lvl storey)
    {
        var ownlvl = (int)storey;
        var range = 0;
        var checklist = new bool[(int)Lvl.End];

        var prev = ownlvl - range;
        var next = ownlvl + range;

        switch (type)
        {
            case FindType.Dining:

                // Each pass looks at the storeys range steps below and above, and range is bumped
                // after every storey checked, so the loop stops once three storeys have been
                // looked at. For storey Two (index 1), range 0 checks index 1, then range 1 checks
                // index 0 and then index 2, leaving range at 3. For storey One the order is 0, 1,
                // 2.
                while (range < ((int)Lvl.End))
                {
                    prev = ownlvl - range;
                    next = ownlvl + range;
                    //same storey
                    if (range == 0)
                    {
                        // ToArray takes a snapshot of each list. Within a storey the best tier is
                        // tried first, then average, then poor. A table counts as free only when
                        // it has no customer and no event on.
                        var poor = ObjLvllist[ownlvl].PoorDining.ToArray();
                        var avg = ObjLvllist[ownlvl].AvgDining.ToArray();
                        var best = ObjLvllist[ownlvl].BestDining.ToArray();

                        for (var index = 0; index < best.Length; index++)
                        {
                            if (!best[index].GetComponent<FurnitureInfo>().customer && !best[index].GetComponent<FurnitureInfo>().EventOn)
                            {
                                return best[index];
                            }
                        }
                        for (var index = 0; index < avg.Length; index++)
                        {
                            if (!avg[index].GetComponent<FurnitureInfo>().customer && !avg[index].GetComponent<FurnitureInfo>().EventOn)
                            {
                                return avg[index];
                            }
                        }
                        for (var index = 0; index < poor.Length; index++)
                        {
                            if (!poor[index].GetComponent<FurnitureInfo>().customer && !poor[index].GetComponent<FurnitureInfo>().EventOn)
                            {
                                return poor[index];
                            }
                        }

                        checklist[ownlvl] = true;
                        range++;
                    }
                    else
                    {
                        //look for prev
                        if (prev >= 0)
                        {
                            // Uses the same tier order as the own storey. Range is advanced here
                            // and again in the next block, so one pass can cover both neighbours,
                            // with the storey below tried before the one above.
                            var poor = ObjLvllist[prev].PoorDining.ToArray();
                            var avg = ObjLvllist[prev].AvgDining.ToArray();
                            var best = ObjLvllist[prev].BestDining.ToArray();

                            for (var index = 0; index < best.Length; index++)
                            {
                                if (!best[index].GetComponent<FurnitureInfo>().customer && !best[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return best[index];
                                }
                            }
                            for (var index = 0; index < avg.Length; index++)
                            {
                                if (!avg[index].GetComponent<FurnitureInfo>().customer && !avg[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return avg[index];
                                }
                            }
                            for (var index = 0; index < poor.Length; index++)
                            {
                                if (!poor[index].GetComponent<FurnitureInfo>().customer && !poor[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return poor[index];
                                }
                            }

                            checklist[prev] = true;
                            range++;
                        }
                        //look for next
                        if (next < (int)Lvl.End)
                        {
                            var poor = ObjLvllist[next].PoorDining.ToArray();
                            var avg = ObjLvllist[next].AvgDining.ToArray();
                            var best = ObjLvllist[next].BestDining.ToArray();

                            for (var index = 0; index < best.Length; index++)
                            {
                                if (!best[index].GetComponent<FurnitureInfo>().customer && !best[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return best[index];
                                }
                            }
                            for (var index = 0; index < avg.Length; index++)
                            {
                                if (!avg[index].GetComponent<FurnitureInfo>().customer && !avg[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return avg[index];
                                }
                            }
                            for (var index = 0; index < poor.Length; index++)
                            {
                                if (!poor[index].GetComponent<FurnitureInfo>().customer && !poor[index].GetComponent<FurnitureInfo>().EventOn)
                                {
                                    return poor[index];
                                }
                            }

                            checklist[next] = true;
                            range++;
                        }
                    }
                }
                // Reaching this point means every visited storey's tables are taken, so the method
                // falls through to return null.
                break;
            case FindType.Toilet:

                // Follows the same outward storey order as dining; only the per-object test
                // differs.
                while (range < (int)Lvl.End)
                {
                    prev = ownlvl - range;
                    next = ownlvl + range;
                    //same storey
                    if (range == 0)
                    {
                        // Toilets have no tiers, so the first one in list order that passes the
                        // state check is returned.
                        var objlist = ObjLvllist[ownlvl].Toilets.ToArray();

                        for (var index = 0; index < objlist.Length; index++)
                        {
                            // A toilet can still be chosen while it has a customer, as long as its
                            // state is Unoccupied and no event is on; availability depends on state,
                            // not on who is assigned.
                            if (!objlist[index].GetComponent<FurnitureInfo>().EventOn && objlist[index].GetComponent<FurnitureInfo>().state == FurnitureInfo.State.Unoccupied)
                            {
                                return objlist[index];
                            }
                        }

                        checklist[ownlvl] = true;
                        range++;
                    }
                    else
                    {
                        //look for prev
                        if (prev >= 0)
                        {
                            var objlist = ObjLvllist[prev].Toilets.ToArray();

                            for (var index = 0; index < objlist.Length; index++)
                            {
                                if (!objlist[index].GetComponent<FurnitureInfo>().EventOn && objlist[index].GetComponent<FurnitureInfo>().state == FurnitureInfo.State.Unoccupied)
                                {
                                    return objlist[index];
                                }
                            }

                            checklist[prev] = true;
                            range++;
                        }
                        //look for next
                        if (next < (int)Lvl.End)
                        {
                            var objlist = ObjLvllist[next].Toilets.ToArray();

                            for (var index = 0; index < objlist.Length; index++)
                            {
                                if (!objlist[index].GetComponent<FurnitureInfo>().EventOn && objlist[index].GetComponent<FurnitureInfo>().state == FurnitureInfo.State.Unoccupied)
                                {
                                    return objlist[index];
                                }
                            }

                            checklist[next] = true;
                            range++;
                        }
                    }
                }
                break;
        }

        // Also reached for a FindType value outside the two cases.
        return null;
    }

    /// <summary>
    /// Only the first call has an effect; later computers are ignored once a name is stored. The
    /// storey is read as the computer's great-grandparent, so comp needs three transform ancestors.
    /// </summary>
    public void SaveGamingCompLvl(GameObject comp)
    {
        if (GamingCompLvl == string.Empty)
        {
            GamingCompLvl = comp.transform.parent.parent.parent.name;
        }
    }

    /// <summary>
    /// Dining sets sit three parents below their storey object and toilets sit five. Returns empty
    /// when the chain is too short.
    /// </summary>
    public string LvlOfComp(GameObject obj, bool toilet = false)
    {
        // obj must have a parent, since parent.parent is read without a check. On the dining path,
        // fewer than three ancestors gives an empty result; the toilet path skips this return and
        // runs its own checks below.
        if (!obj.transform.parent.parent || !obj.transform.parent.parent.parent)
        {
            if (!toilet)
                return string.Empty;
        }
        // On the toilet path every ancestor up to the fifth must exist, otherwise the result is
        // empty.
        if (toilet)
        {
            if (!obj.transform.parent.parent)
            {
                return string.Empty;
            }
            if (!obj.transform.parent.parent.parent)
            {
                return string.Empty;
            }
            if (!obj.transform.parent.parent.parent.parent)
            {
                return string.Empty;
            }
            if (!obj.transform.parent.parent.parent.parent.parent)
            {
                return string.Empty;
            }
        }

        if (!toilet)
        {
            // For a table, the result is the name of its great-grandparent, the object that should
            // carry one of the storey labels.
            return obj.transform.parent.parent.parent.name;
        }
        else
        {
            return obj.transform.parent.parent.parent.parent.parent.name;
        }
    }

    /// <summary>
    /// Compares the stored name with the three storey labels. An empty name, meaning no computer
    /// has been saved yet, or any other name falls to the default.
    /// </summary>
    public Lvl GetCompLvl()
    {
        if (GamingCompLvl == Lvlname + "1")
        {
            return Lvl.One;
        }
        if (GamingCompLvl == Lvlname + "2")
        {
            return Lvl.Two;
        }
        if (GamingCompLvl == Lvlname + "3")
        {
            return Lvl.Three;
        }

        //default
        return Lvl.One;
    }

    /// <summary>
    /// Called once from Start. Objects tagged later, or inactive at that moment, are left out of
    /// the lists, since FindGameObjectsWithTag returns only active objects.
    /// </summary>
    private void CreateSaveObjList()
    {
        SaveAllTables();
        SaveAllToilets();
    }

    private void SaveAllTables()
    {
        var lvl1 = Lvlname + "1";
        var lvl2 = Lvlname + "2";
        var lvl3 = Lvlname + "3";

        // An object whose ancestor name matches none of the three labels, including an empty
        // result from LvlOfComp, is left out of every list.
        var poordineset = GameObject.FindGameObjectsWithTag("PoorDineSet");
        var avgdineset = GameObject.FindGameObjectsWithTag("AvgDineSet");
        var bestdineset = GameObject.FindGameObjectsWithTag("BestDineSet");

            // The three tier loops differ only in the tag and the destination list. Each object is
            // filed under at most one storey, because the first match skips straight to the next
            // object.
            for (int i = 0; i < poordineset.Length; i++)
            {
                if (LvlOfComp(poordineset[i]) == lvl1)
                {
                    ObjLvllist[(int)Lvl.One].PoorDining.Add(poordineset[i]);
                    continue;
                }
                else if (LvlOfComp(poordineset[i]) == lvl2)
                {
                    ObjLvllist[(int)Lvl.Two].PoorDining.Add(poordineset[i]);
                    continue;
                }
                else if (LvlOfComp(poordineset[i]) == lvl3)
                {
                    ObjLvllist[(int)Lvl.Three].PoorDining.Add(poordineset[i]);
                    continue;
                }
            }

            for (int i = 0; i < avgdineset.Length; i++)
            {
                if (LvlOfComp(avgdineset[i]) == lvl1)
                {
                    ObjLvllist[(int)Lvl.One].AvgDining.Add(avgdineset[i]);
                    continue;
                }
                else if (LvlOfComp(avgdineset[i]) == lvl2)
                {
                    ObjLvllist[(int)Lvl.Two].AvgDining.Add(avgdineset[i]);
                    continue;
                }
                else if (LvlOfComp(avgdineset[i]) == lvl3)
                {
                    ObjLvllist[(int)Lvl.Three].AvgDining.Add(avgdineset[i]);
                    continue;
                }
            }

            for (int i = 0; i < bestdineset.Length; i++)
            {
                if (LvlOfComp(bestdineset[i]) == lvl1)
                {
                    ObjLvllist[(int)Lvl.One].BestDining.Add(bestdineset[i]);
                    continue;
                }
                else if (LvlOfComp(bestdineset[i]) == lvl2)
                {
                    ObjLvllist[(int)Lvl.Two].BestDining.Add(bestdineset[i]);
                    continue;
                }
                else if (LvlOfComp(bestdineset[i]) == lvl3)
                {
                    ObjLvllist[(int)Lvl.Three].BestDining.Add(bestdineset[i]);
                    continue;
                }
            }
    }

    private void SaveAllToilets()
    {
        var lvl1 = Lvlname + "1";
        var lvl2 = Lvlname + "2";
        var lvl3 = Lvlname + "3";

        // Toilets use the five-ancestor lookup, so their storey is read higher up the hierarchy
        // than for tables.
        var objlist = GameObject.FindGameObjectsWithTag("Toilet");

        for (var index = 0; index < objlist.Length; index++)
        {
            if (LvlOfComp(objlist[index], true) == lvl1)
            {
                ObjLvllist[(int)Lvl.One].Toilets.Add(objlist[index]);
                continue;
            }
            else if (LvlOfComp(objlist[index], true) == lvl2)
            {
                ObjLvllist[(int)Lvl.Two].Toilets.Add(objlist[index]);
                continue;
            }
            else if (LvlOfComp(objlist[index], true) == lvl3)
            {
                ObjLvllist[(int)Lvl.Three].Toilets.Add(objlist[index]);
                continue;
            }
        }

    }

}
