/*
 * Adds a NavMeshAgent to its object at start, then lets other code send the agent toward a
 * transform, change its speed, or test whether a target is fully reachable. Start creates the
 * agent and a reused NavMeshPath, so until Start has run the methods return early or give false.
 */
using UnityEngine;
using UnityEngine.AI;

public class CreateNavMesh : MonoBehaviour
{
	public Transform m_target;
	public GameObject m_targetObj;
	NavMeshAgent m_agent;
	NavMeshPath m_path;
	public bool walkable;

	// Use this for initialization
	void Start ()
	{
		// The agent is added in code rather than taken from the object; with avoidance off it does
		// not steer around other agents.
		m_agent = gameObject.AddComponent<NavMeshAgent>();
		m_agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
		m_agent.speed = 2;
		m_agent.radius = 0.4f;
		m_path = new NavMeshPath();
	}

	public void GoToDestination()
	{
		if (!m_agent)
		{
			return;
		}

		if (!m_target)
		{
			return;
		}

		if (!isActiveAndEnabled)
		{
			return;
		}

		m_agent.destination = m_target.position;
	}
	
	public void SetSpeed(float s)
	{
		m_agent.speed = s;
	}
	
	public void GoToDestination(Transform trans)
	{
		if (!m_agent)
		{
			return;
		}
		
		if (!m_target)
		{
			return;
		}
		
		m_agent.destination = trans.position;
	}
	
	// just to calculate and check if the path is walkable
	public bool CalculatePath(Transform target)
	{
		if (!m_agent)
		{
			return false;
		}
		
		if (!target)
		{
			return false;
		}
		
		// Only PathComplete counts as walkable: partial and invalid paths both give false, so a
		// target cut off by a gap reads as unreachable.
		m_agent.CalculatePath(target.position, m_path);
		
		if(m_path.status == NavMeshPathStatus.PathComplete)
		{
			return true;
		}
		
		if(m_path.status == NavMeshPathStatus.PathInvalid)
		{
			return false;
		}
		
		if (m_path.status == NavMeshPathStatus.PathPartial)
		{
			return false;
		}

		return false;
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
