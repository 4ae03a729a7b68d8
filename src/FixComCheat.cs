/*
 * Cheat keys that act on every computer in the three tiers tagged PoorComSet, AvgComSet and
 * BestComSet. F restores each computer to full condition, L replaces the ones the ReplaceCom
 * component reports as spoiled, O bursts every computer and H makes every one smoke. Each key goes
 * through all three tags in the same order, and each tagged object must carry a Computer
 * component.
 */
using UnityEngine;

public class FixComCheat : MonoBehaviour {
    ReplaceCom m_rc;
    // Use this for initialization
    void Start () {
        // ReplaceCom is looked up once on this GameObject and is used only by the L key.
        m_rc = GetComponent<ReplaceCom>();
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.F))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("PoorComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().FixToMaxCondition();
            }
            list = GameObject.FindGameObjectsWithTag("AvgComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().FixToMaxCondition();
            }
            list = GameObject.FindGameObjectsWithTag("BestComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().FixToMaxCondition();
            }
        }
        if(Input.GetKeyDown(KeyCode.L))
        {
            // Only the computers that GetListOfSpoiledCom returns for each tag are replaced, and
            // the rest are left untouched.
            Computer[] info = m_rc.GetListOfSpoiledCom("PoorComSet");
            for (int i = 0; i < info.Length; i++)
            {
                info[i].ReplaceCom();
            }
            info = m_rc.GetListOfSpoiledCom("AvgComSet");
            for (int i = 0; i < info.Length; i++)
            {
                info[i].ReplaceCom();
            }
            info = m_rc.GetListOfSpoiledCom("BestComSet");
            for (int i = 0; i < info.Length; i++)
            {
                info[i].ReplaceCom();
            }
        }
        // The keys do not exclude one another, so if several are pressed on the same frame, all of
        // them run in the order F, L, O, H.
        if (Input.GetKeyDown(KeyCode.O))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("PoorComSet");
            for (int i = 0; i < list.Length; i++)
            {
                // BurstCom is called without checking a computer's current condition, so working
                // and spoiled sets are both hit.
                list[i].GetComponent<Computer>().BurstCom();
            }
            list = GameObject.FindGameObjectsWithTag("AvgComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().BurstCom();
            }
            list = GameObject.FindGameObjectsWithTag("BestComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().BurstCom();
            }
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            GameObject[] list = GameObject.FindGameObjectsWithTag("PoorComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().SmokeCom();
            }
            list = GameObject.FindGameObjectsWithTag("AvgComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().SmokeCom();
            }
            list = GameObject.FindGameObjectsWithTag("BestComSet");
            for (int i = 0; i < list.Length; i++)
            {
                list[i].GetComponent<Computer>().SmokeCom();
            }
        }
    }
}
