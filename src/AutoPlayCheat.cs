/*
 * Cheat that drives autoplay and worker levels every frame. The static m_autoPlayOn flag is shared
 * by all instances; while it is set, every Technician, Cleaner and Waiter object is pushed to
 * level 3 and the ShopStats on this object advances its autoplay time. Setting m_enable forces
 * autoplay on, raises the static m_block that StarsEffect checks, and sets
 * ReputationController.cheat; otherwise keypad keys toggle autoplay and set worker levels.
 */
using UnityEngine;

public class AutoPlayCheat : MonoBehaviour {

    public bool m_enable;
    public static bool m_block;
    public static bool m_autoPlayOn = false;
    public bool m_disable;
    public CloseAndOpenUI m_cafe;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // m_disable stops everything, including the per-frame level push of an autoplay that is
        // already running.
        if (m_disable)
        {
            return;
        }
        // This runs before the m_enable branch, so on the first frame m_enable turns autoplay on,
        // the level push only starts on the next frame.
        if (m_autoPlayOn)
        {
            UpdateWorkerLvl(3);
            GetComponent<ShopStats>().UpdateAutoplayTime();
        }
	    if(m_enable)
        {
            m_autoPlayOn = true;
            m_block = true;
            ReputationController.cheat = true;
            if (ShopStats.Closed)
            {
                // Without a CloseAndOpenUI reference, a closed cafe stays closed.
                if (!m_cafe)
                {
                    return;
                }
                m_cafe.Opening = true;
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Keypad9))
            {
                m_autoPlayOn = true;
                GetComponent<ShopStats>().SetStartAutoplay();
            }

            if (Input.GetKeyDown(KeyCode.Keypad8))
            {
                m_autoPlayOn = false;
                GetComponent<ShopStats>().SetStopAutoplay();
            }

            if (Input.GetKeyDown((KeyCode.Keypad1)))
            {
                UpdateWorkerLvl(1);
            }

            if (Input.GetKeyDown((KeyCode.Keypad2)))
            {
                UpdateWorkerLvl(2);
            }

            if (Input.GetKeyDown((KeyCode.Keypad3)))
            {
                UpdateWorkerLvl(3);
            }
        }
	}

    /// <summary>
    /// Level 3 also sets experience to 100, while levels 1 and 2 leave experience as it was. Each
    /// tagged object must carry a Worker component.
    /// </summary>
    void UpdateWorkerLvl(int lvl)
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("Technician");
        for (int i = 0; i < list.Length; i++)
        {
            list[i].GetComponent<Worker>().m_level = lvl;
            if (lvl == 3)
            {
                list[i].GetComponent<Worker>().m_experience = 100f;
            }
        }

        list = GameObject.FindGameObjectsWithTag("Cleaner");
        for (int i = 0; i < list.Length; i++)
        {
            list[i].GetComponent<Worker>().m_level = lvl;
            if (lvl == 3)
            {
                list[i].GetComponent<Worker>().m_experience = 100f;
            }
        }

        list = GameObject.FindGameObjectsWithTag("Waiter");
        for (int i = 0; i < list.Length; i++)
        {
            list[i].GetComponent<Worker>().m_level = lvl;
            if (lvl == 3)
            {
                list[i].GetComponent<Worker>().m_experience = 100f;
            }
        }
    }
}
