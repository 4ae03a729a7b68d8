using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The notification bar on "NPCBG": one line names the current incident, the other says which
/// service NPC will arrive, has arrived or is leaving. A leaving notice clears after a few seconds.
/// </summary>
public class NPCNotificationController : MonoBehaviour
{
    public enum NPCs { Thief, Police, Plumber, PestControl, IT, DeliveryMan }
    public enum NPCAction { WillArrive, Arrive, Leaving }

    public Text EventText, NPCText;
    public float LeavingShowTime = 5f;

    // In the order of CafeEvents.Events and of the enums above.
    private static readonly string[] EventNames = { "", "Thief!", "No Power.", "No Water.", "Low Food Stock.", "Hackers Invasion.", "Toilet clogged.", "Rodent Infestation.", "Famous!" };
    private static readonly string[] NPCNames = { "The Thief", "The Policeman", "The Plumber", "The Pest Control", "The IT Expert", "The Delivery Man" };
    private static readonly string[] Actions = { " will arrive soon.", " has arrived.", " is leaving." };

    private CafeEvents.Events shown;
    private float leavingtime;

    void Start()
    {
        NPCText.text = string.Empty;
        UpdateEventInfo();
    }

    void Update()
    {
        // Outages and low food end on their own, so the incident line also follows eventnow.
        if (shown != CafeEvents.eventnow)
        {
            UpdateEventInfo();
        }
        if (leavingtime > 0f)
        {
            leavingtime -= Time.deltaTime;
            if (leavingtime <= 0f)
            {
                NPCText.text = string.Empty;
            }
        }
    }

    public void UpdateEventInfo()
    {
        shown = CafeEvents.eventnow;
        EventText.text = EventNames[(int)shown];
    }

    public void UpdateNPCInfo(NPCs npc, NPCAction action)
    {
        NPCText.text = NPCNames[(int)npc] + Actions[(int)action];
        leavingtime = (action == NPCAction.Leaving) ? LeavingShowTime : 0f;
    }
}
