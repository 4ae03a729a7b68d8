/*
 * Pressing U marks every object tagged Trash as cleaned.
 */
using UnityEngine;

public class CleanAllTrashCheat : MonoBehaviour {
    GameObject[] m_go;
    // Use this for initialization
    void Start () {
        m_go = GameObject.FindGameObjectsWithTag("Trash");
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.U))
        {
            ActivateCheat();
        }
	}

    void ActivateCheat()
    {
        // The list is queried again on each press, so trash spawned after Start is included and
        // the list from Start is overwritten.
        m_go = GameObject.FindGameObjectsWithTag("Trash");
        for (int i = 0; i < m_go.Length; i++)
        {
            m_go[i].GetComponent<Trash>().SetCleaned(true);
        }
    }
}
