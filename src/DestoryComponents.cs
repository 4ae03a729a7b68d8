/*
 * Removes this object's MeshRenderer, or the whole object, when called.
 */
using UnityEngine;

public class DestoryComponents : MonoBehaviour {

	public DestoryComponents()
	{

	}

	public void DestroyMesh()
	{
		Destroy(GetComponent<MeshRenderer> ());
	}

	public void DestroyObject()
	{
		Destroy(gameObject);
	}
}
