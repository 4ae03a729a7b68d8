using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Walks to the register, steals there (the cashier is shocked while stealing is set) and runs back
/// out of its entry. A policeman who reaches it first leads it out instead and the money goes back.
/// Either way CafeEvents.ThiefHere is cleared when it leaves, which ends the Thief event.
/// </summary>
public class ThiefAI : MonoBehaviour
{
    public bool stealing, stolen, lead;
    public float StealTime = 5f, Speed = 3f;
    // Share of the cash the thief takes, e.g. 0.1 of 5000 is 500.
    public float StealShare = 0.1f;

    private NavMeshAgent agent;
    private Vector3 home;
    private GameObject register;
    private float timer;
    private double amount;

    void Start()
    {
        agent = NPCFactory.Walker(gameObject, Speed);
        home = transform.position;
        register = GameObject.FindGameObjectWithTag("Register");
    }

    void Update()
    {
        if (lead)
        {
            // Caught: the takings go back and the thief follows the policeman, who takes it out.
            if (amount > 0)
            {
                ShopStats.OverallInfo.Money += amount;
                ShopStats.OverallInfo.DailyStats.OtherCost -= amount;
                amount = 0;
            }
            stealing = false;
            stolen = true;
            GameObject police = GameObject.FindGameObjectWithTag("Police");
            if (police)
            {
                agent.destination = police.transform.position;
            }
        }
        else if (!stolen)
        {
            Vector3 till = register ? register.transform.position : transform.position;
            if (NPCFactory.WorkAt(agent, till, ref timer, StealTime))
            {
                Steal();
            }
            else
            {
                stealing = NPCFactory.Near(gameObject, till);
            }
        }
        else if (NPCFactory.Gone(gameObject, home))
        {
            CafeEvents.ThiefHere = false;
        }
    }

    void Steal()
    {
        amount = System.Math.Max(0d, System.Math.Round(ShopStats.OverallInfo.Money * StealShare, 2));
        NPCFactory.Pay(amount);
        stealing = false;
        stolen = true;
        NPCFactory.Notify(NPCNotificationController.NPCs.Thief, NPCNotificationController.NPCAction.Leaving);
    }
}
