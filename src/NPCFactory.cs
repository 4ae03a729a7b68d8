using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

/// <summary>
/// Sits on each "Entry" beside its CustomerFactory. Counts down the service calls CafeEvents makes
/// and sends each called NPC in from a random entry; its Here flag stays set until the NPC has gone
/// back out. Also holds the few helpers the NPC scripts share.
/// </summary>
public class NPCFactory : MonoBehaviour
{
    public GameObject Thief, PoliceMan, Plumber, PestControl, IT, DeliveryMan;

    public static bool PoliceManHere, PlumberHere, PestControlHere, ITHere, DeliveryManHere;

    // Every entry runs Update, but the shared countdowns must move once a frame.
    private static int countedframe = -1;

    void Awake()
    {
        PoliceManHere = PlumberHere = PestControlHere = ITHere = DeliveryManHere = false;
    }

    void Update()
    {
        if (countedframe == Time.frameCount)
        {
            return;
        }
        countedframe = Time.frameCount;

        if (CafeEvents.PoliceCalled && !PoliceManHere && Due(ref CafeEvents.PoliceTime, CafeEvents.PoliceTimeEnd))
            PoliceManHere = Send(f => f.PoliceMan, NPCNotificationController.NPCs.Police);
        if (CafeEvents.PlumberCalled && !PlumberHere && Due(ref CafeEvents.PlumberArrivalTime, CafeEvents.PlumberArrivalTimeEnd))
            PlumberHere = Send(f => f.Plumber, NPCNotificationController.NPCs.Plumber);
        if (CafeEvents.PestControlCalled && !PestControlHere && Due(ref CafeEvents.PestControlTime, CafeEvents.PestControlTimeEnd))
            PestControlHere = Send(f => f.PestControl, NPCNotificationController.NPCs.PestControl);
        if (CafeEvents.ITCalled && !ITHere && Due(ref CafeEvents.ITArrivalTime, CafeEvents.ITArrivalTimeEnd))
            ITHere = Send(f => f.IT, NPCNotificationController.NPCs.IT);
        if (CafeEvents.Ordered && !DeliveryManHere && Due(ref CafeEvents.DeliveryTime, CafeEvents.DeliveryTimeEnd))
            DeliveryManHere = Send(f => f.DeliveryMan, NPCNotificationController.NPCs.DeliveryMan);
    }

    // Same pattern as the CafeEvents timers: count up to the end, then act.
    static bool Due(ref float time, float end)
    {
        if (time < end)
        {
            time += Time.deltaTime;
            return false;
        }
        return true;
    }

    bool Send(System.Func<NPCFactory, GameObject> prefab, NPCNotificationController.NPCs npc)
    {
        NPCFactory entry = RandomEntry();
        if (!entry.Create(prefab(entry)))
        {
            return false;
        }
        Notify(npc, NPCNotificationController.NPCAction.Arrive);
        return true;
    }

    NPCFactory RandomEntry()
    {
        // Special creation points are skipped, as for customers; with none left this entry is used.
        List<NPCFactory> entries = new List<NPCFactory>();
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Entry"))
        {
            CustomerFactory cf = go.GetComponent<CustomerFactory>();
            if (go.GetComponent<NPCFactory>() && !(cf && cf.SpecialCreationPoint))
                entries.Add(go.GetComponent<NPCFactory>());
        }
        return entries.Count > 0 ? entries[Random.Range(0, entries.Count)] : this;
    }

    GameObject Create(GameObject prefab)
    {
        return prefab ? Instantiate(prefab, transform.position, transform.rotation) : null;
    }

    public void CreateThief()
    {
        Create(Thief);
    }

    //Helpers for the NPC scripts
    public static NavMeshAgent Walker(GameObject npc, float speed)
    {
        NavMeshAgent agent = npc.GetComponent<NavMeshAgent>();
        agent.speed = speed;
        return agent;
    }

    // Within 1.8 units, the reach Worker uses, since furniture blocks its own centre.
    public static bool Near(GameObject npc, Vector3 spot)
    {
        return Vector3.Distance(npc.transform.position, spot) <= 1.8f;
    }

    // Walks the NPC to spot; true once it has worked there for work seconds without a break.
    public static bool WorkAt(NavMeshAgent agent, Vector3 spot, ref float timer, float work)
    {
        agent.destination = spot;
        if (!Near(agent.gameObject, spot))
        {
            timer = 0f;
            return false;
        }
        timer += Time.deltaTime;
        if (timer < work)
        {
            return false;
        }
        timer = 0f;
        return true;
    }

    // One step of a repair round: works at the first set under tags with EventOn until it is
    // cleared; false once none is left.
    public static bool Repair(NavMeshAgent agent, ref FurnitureInfo target, ref float timer, float work, params string[] tags)
    {
        if (!target || !target.EventOn)
        {
            target = null;
            foreach (string tag in tags)
                foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
                    if (!target && go.GetComponent<FurnitureInfo>().EventOn)
                        target = go.GetComponent<FurnitureInfo>();
            if (!target)
            {
                return false;
            }
        }
        if (WorkAt(agent, target.transform.position, ref timer, work))
        {
            target.EventOn = false;
        }
        return true;
    }

    // Destroys the NPC once it is back at the entry it came from; the caller then clears its flags.
    public static bool Gone(GameObject npc, Vector3 home)
    {
        npc.GetComponent<NavMeshAgent>().destination = home;
        if (!Near(npc, home))
        {
            return false;
        }
        Destroy(npc);
        return true;
    }

    public static void Pay(double amount)
    {
        if (amount > 0)
        {
            GameObject.Find("ShopInfo").GetComponent<ShopStats>().Expenses((float)amount, true);
        }
    }

    public static void Notify(NPCNotificationController.NPCs npc, NPCNotificationController.NPCAction action)
    {
        GameObject bar = GameObject.Find("NPCBG");
        if (bar)
        {
            bar.GetComponent<NPCNotificationController>().UpdateNPCInfo(npc, action);
        }
    }
}
