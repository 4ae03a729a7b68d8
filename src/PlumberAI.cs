using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Unclogs each toilet with EventOn in turn; when none is left it is paid (getpay) and goes back
/// out, which clears PlumberHere and PlumberCalled. CafeEvents ends the event, and says the plumber
/// is leaving, once no toilet is clogged.
/// </summary>
public class PlumberAI : MonoBehaviour
{
    public bool getpay;
    public float FixTime = 3f, Fee = 50f, Speed = 3f;

    private NavMeshAgent agent;
    private Vector3 home;
    private FurnitureInfo toilet;
    private float timer;

    void Start()
    {
        agent = NPCFactory.Walker(gameObject, Speed);
        home = transform.position;
    }

    void Update()
    {
        if (getpay)
        {
            if (NPCFactory.Gone(gameObject, home))
            {
                NPCFactory.PlumberHere = CafeEvents.PlumberCalled = false;
            }
        }
        else if (!NPCFactory.Repair(agent, ref toilet, ref timer, FixTime, "Toilet"))
        {
            getpay = true;
            NPCFactory.Pay(Fee);
        }
    }
}
