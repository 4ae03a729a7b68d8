using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Brings the order to the register: FoodStock rises by OrderAmt (up to MaxFoodStock) and the food
/// is paid for at PerFoodStockCost a unit (getpay). Leaving clears DeliveryManHere and Ordered.
/// </summary>
public class DeliveryManAI : MonoBehaviour
{
    public bool getpay;
    public float Speed = 3f;

    private NavMeshAgent agent;
    private Vector3 home;
    private GameObject register;
    private float timer;

    void Start()
    {
        agent = NPCFactory.Walker(gameObject, Speed);
        home = transform.position;
        register = GameObject.FindGameObjectWithTag("Register");
    }

    void Update()
    {
        if (getpay)
        {
            if (NPCFactory.Gone(gameObject, home))
            {
                NPCFactory.DeliveryManHere = CafeEvents.Ordered = false;
            }
        }
        else if (NPCFactory.WorkAt(agent, register ? register.transform.position : home, ref timer, 0f))
        {
            getpay = true;
            CafeEvents.FoodStock = Mathf.Min(CafeEvents.FoodStock + CafeEvents.OrderAmt, CafeEvents.MaxFoodStock);
            // CafeEvents spawns one food icon a tick for each unit added here.
            CafeEvents.FoodStockEffectToAdd += CafeEvents.OrderAmt;
            NPCFactory.Pay(CafeEvents.OrderAmt * CafeEvents.PerFoodStockCost);
            NPCFactory.Notify(NPCNotificationController.NPCs.DeliveryMan, NPCNotificationController.NPCAction.Leaving);
        }
    }
}
