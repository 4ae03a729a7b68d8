using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Fixes each hacked computer set (EventOn) of any tier in turn; then it is paid (getpay) and goes
/// back out, which clears ITHere and ITCalled. CafeEvents ends the Hackers event once none is left.
/// </summary>
public class ITAI : MonoBehaviour
{
    public bool getpay;
    public float FixTime = 3f, Fee = 100f, Speed = 3f;

    private NavMeshAgent agent;
    private Vector3 home;
    private FurnitureInfo com;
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
                NPCFactory.ITHere = CafeEvents.ITCalled = false;
            }
        }
        else if (!NPCFactory.Repair(agent, ref com, ref timer, FixTime, "PoorComSet", "AvgComSet", "BestComSet"))
        {
            getpay = true;
            NPCFactory.Pay(Fee);
            NPCFactory.Notify(NPCNotificationController.NPCs.IT, NPCNotificationController.NPCAction.Leaving);
        }
    }
}
