/*
 * Once at start, gives every active Floor-tagged object the floor material and every active
 * Wall-tagged object the Wall material. Objects created or activated later keep their own
 * material.
 */
using UnityEngine;

public class TextureApply : MonoBehaviour {

    public Material floor,Wall; 
	// Use this for initialization
	void Start () {
        GameObject[] FloorObj = GameObject.FindGameObjectsWithTag("Floor");
        for (int i = 0; i < FloorObj.Length; i++)
        {
            // Tagged objects without a MeshRenderer are skipped.
            if (FloorObj[i].GetComponent<MeshRenderer>())
            {
                FloorObj[i].GetComponent<MeshRenderer>().material = floor;
            }
        }
        GameObject[] WallObj = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0; i < WallObj.Length; i++)
        {
            if(WallObj[i].GetComponent<MeshRenderer>())
            {
                WallObj[i].GetComponent<MeshRenderer>().material = Wall;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
