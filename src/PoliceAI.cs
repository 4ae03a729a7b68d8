using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Chases the thief while it is in. Reaching it sets win and leads it out; if the thief gets away
/// first the policeman leaves without it. Leaving clears PoliceManHere and PoliceCalled.
/// </summary>
public class PoliceAI : MonoBehaviour
{
    public bool leave, win;
    // Faster than the thief, so a policeman who arrives in time catches it.
    public float Speed = 4.5f;

    private NavMeshAgent agent;
    private Vector3 home;
    private ThiefAI thief;

    void Start()
    {
        agent = NPCFactory.Walker(gameObject, Speed);
        home = transform.position;
    }

    void Update()
    {
        if (leave)
        {
            if (NPCFactory.Gone(gameObject, home))
            {
                if (thief)
                {
                    CafeEvents.ThiefHere = false;
                    Destroy(thief.gameObject);
                }
                NPCFactory.PoliceManHere = CafeEvents.PoliceCalled = false;
            }
            return;
        }

        GameObject target = GameObject.FindGameObjectWithTag("Thief");
        if (!target || !CafeEvents.ThiefHere)
        {
            Leave();
        }
        else if (NPCFactory.Near(gameObject, target.transform.position))
        {
            thief = target.GetComponent<ThiefAI>();
            thief.lead = win = true;
            // Walks out at the thief's pace so it is not left behind.
            agent.speed = thief.Speed;
            Leave();
        }
        else
        {
            agent.destination = target.transform.position;
        }
    }

    void Leave()
    {
        leave = true;
        NPCFactory.Notify(NPCNotificationController.NPCs.Police, NPCNotificationController.NPCAction.Leaving);
    }
}
