/*
 * Marks one resting spot as free or taken through SetOccupied, and can list every object tagged
 * WorkerRestingPlace in the scene.
 */
using UnityEngine;

public class RestingPlace : MonoBehaviour
{
	bool m_occupied;

	private void Awake()
	{
		m_occupied = false;
	}

	public void SetOccupied(bool bull)
	{
		m_occupied = bull;
	}

	public bool IsOccupied()
	{
		return m_occupied;
	}

	public GameObject[] GetListOfRestingPlace()
	{
		return GameObject.FindGameObjectsWithTag("WorkerRestingPlace");
		
	}
}
