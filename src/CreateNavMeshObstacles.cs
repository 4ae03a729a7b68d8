/*
 * Adds a carving NavMeshObstacle to its object at start, so navmesh agents path around it, and
 * sizes the obstacle when a parent Computer's object carries one of three set tags.
 */
using UnityEngine;
using UnityEngine.AI;

public class CreateNavMeshObstacles : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		NavMeshObstacle obs = gameObject.AddComponent<NavMeshObstacle>();
		obs.carving = true;

		Computer com = gameObject.GetComponentInParent<Computer>();
		if (com)
		{
			// All three tags give the same centred box; any other tag leaves the obstacle at its
			// default size.
			switch (com.gameObject.tag)
			{
			case "PoorComSet":
				obs.center = new Vector3(0f, 0f, 0f);
				obs.size = new Vector3(0.2f, 1f, 0.5f);
				break;
			case "AvgComSet":
				obs.center = new Vector3(0f, 0f, 0f);
				obs.size = new Vector3(0.2f, 1f, 0.5f);
				break;
			case "BestComSet":
				obs.center = new Vector3(0f, 0f, 0f);
				obs.size = new Vector3(0.2f, 1f, 0.5f);
				break;
			default:
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
