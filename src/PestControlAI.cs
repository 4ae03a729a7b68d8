using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Clears the pests one by one; when none is left it is paid and leaves (leave), which clears
/// PestControlHere and PestControlCalled. CafeEvents ends the infestation, and says pest control is
/// leaving, once no Pest is found.
/// </summary>
public class PestControlAI : MonoBehaviour
{
    public bool leave;
    public float ClearTime = 2f, Fee = 80f, Speed = 3f;

    private NavMeshAgent agent;
    private Vector3 home;
    private GameObject pest;
    private float timer;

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
                NPCFactory.PestControlHere = CafeEvents.PestControlCalled = false;
            }
            return;
        }

        if (!pest)
        {
            pest = GameObject.FindGameObjectWithTag("Pest");
        }
        if (!pest)
        {
            leave = true;
            NPCFactory.Pay(Fee);
        }
        else if (NPCFactory.WorkAt(agent, pest.transform.position, ref timer, ClearTime))
        {
            Destroy(pest);
            // Cleared now, since Destroy only takes effect at the end of the frame.
            pest = null;
        }
    }
}
