/*
 * Polls the joystick names every frame and shows a connect or disconnect message on this object's
 * Text, then hides it again once the attached Timer ends. The static m_connected holds the last
 * state, so a message appears only on a change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckController : MonoBehaviour {
    public static bool m_connected;
    Text m_text;
    Timer m_time;

    // Use this for initialization
	void Awake () {
        m_connected = false;
        m_text = GetComponent<Text>();
        m_time = GetComponent<Timer>();
        m_text.enabled = false;

    }

    void Start()
    {
        // Both timer values are set to 3 here, after Awake has cached the Timer.
        m_time.m_range = 3;
        m_time.m_time = 3;
    }
	
	// Update is called once per frame
	void Update () {

        string[] names = Input.GetJoystickNames();
        bool found = false;

        for (int x = 0; x < names.Length; x++)
        {
            // Only a name exactly 33 characters long counts as the controller, and other joysticks
            // are ignored.
            if (names[x].Length == 33)
            {
                found = true;
                if(m_connected == false)
                {
                    m_text.text = "XBOX CONTROLLER CONNECTED";
                    m_text.enabled = true;
                    m_time.ResetTimer();
                    m_time.StartTimer();
                }
                else if(m_time.TimerEnd())
                {
                    m_time.StopTimer();
                    m_time.ResetTimer();
                    m_text.enabled = false;
                }
                m_connected = true;
            }
        }
        if (!found)
        {
            if (m_connected == true)
            {
                m_text.text = "XBOX CONTROLLER DISCONNECTED";
                m_text.enabled = true;
                m_time.ResetTimer();
                m_time.StartTimer();
            }
            else if (m_time.TimerEnd())
            {
                m_time.StopTimer();
                m_time.ResetTimer();
                m_text.enabled = false;
            }
            m_connected = false;
        }
	}
}
