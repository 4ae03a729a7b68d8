/*
 * Lists the computers of one quality whose condition has reached 0 or below. It re-reads the
 * tagged objects on every call, so sets added or removed since Start are included.
 */
using UnityEngine;

public class ReplaceCom : MonoBehaviour {
    GameObject[] m_go1;
    GameObject[] m_go2;
    GameObject[] m_go3;

	// Use this for initialization
	void Start () {
        UpdateComInfo();	
	}

    void UpdateComInfo()
    {
        m_go1 = GameObject.FindGameObjectsWithTag("PoorComSet");
        m_go2 = GameObject.FindGameObjectsWithTag("AvgComSet");
        m_go3 = GameObject.FindGameObjectsWithTag("BestComSet");
    }

    // gets the spoiled computer list in the store based on the tag supplied. returns a array of spoiled computer of that type.
    public Computer[] GetListOfSpoiledCom(string tag) {
        UpdateComInfo();
        GameObject[] go;
        switch (tag)
        {
            case "PoorComSet":
                go = m_go1;
                break;
            case "AvgComSet":
                go = m_go2;
                break;
            case "BestComSet":
                go = m_go3;
                break;
            // An unrecognised tag falls back to the poor sets.
            default:
                go = m_go1;
                break;
        }

        // The first pass counts matches so the array is sized exactly. With three poor sets at
        // conditions 0, 20 and 0, the array gets length 2, and the second pass fills it in scene
        // order.
        int counter = 0;
        
        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].GetComponent<Computer>().GetCondition() <= 0)
            {
                counter++;
            }
        }
        Computer[] ret = new Computer[counter];

        counter = 0;
        for (int i = 0; i < go.Length; i++)
        {
            if (go[i].GetComponent<Computer>().GetCondition() <= 0)
            {
                ret[counter++] = go[i].GetComponent<Computer>();
            }
        }
        return ret;
    }
}
