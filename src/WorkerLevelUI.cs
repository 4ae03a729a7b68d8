/*
 * Draws a worker's level label and experience bar from the parent Worker each frame.
 * MouseHoverOnWorker toggles the display and positions it at the mouse.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorkerLevelUI : MonoBehaviour {

    Image m_levelBar;
    Image m_levelBarFull;
    Text m_level;
    Worker m_worker;
    Vector3 m_pos;

	// Use this for initialization
	void Start () {
        m_worker = GetComponentInParent<Worker>();
        m_level = GetComponentInChildren<Text>();

        Image[] imgs = GetComponentsInChildren<Image>();

        for (int i = 0; i < imgs.Length; i++)
        {
            if (imgs[i].name == "LevelBarFull")
            {
                m_levelBarFull = imgs[i];
            }
            else if (imgs[i].name == "LevelBar")
            {
                m_levelBar = imgs[i];
            }
        }

        m_pos = new Vector3();
	}
	
	// Update is called once per frame
	void Update () {
        if (m_worker.m_level == 3)
        {
            m_level.text = "MAX"; 
            // Fill is experience over 100, so 50 experience fills half the bar. Reaching level 3
            // leaves experience at 100, which fills the bar.
            m_levelBar.fillAmount = m_worker.m_experience / 100.0f;
        }
        else
        {
            m_level.text = "LV. " + m_worker.m_level;
            m_levelBar.fillAmount = m_worker.m_experience / 100.0f;
        }
    }

    public void SetEnable(bool bull)
    {
        m_level.enabled = bull;
        m_levelBar.enabled = bull;
        m_levelBarFull.enabled = bull;
        
    }

    public void SetPosition(Vector3 pos)
    {
        // Vector3 is a struct, so offsetting this copy moves only the label, 5 right and 1 down,
        // while both bars sit at the given point.
        m_pos = pos;
        m_pos.x += 5;
        m_pos.y -= 1;
        m_level.transform.position = m_pos;
        m_levelBar.transform.position = pos;
        m_levelBarFull.transform.position = pos;
    }

}
