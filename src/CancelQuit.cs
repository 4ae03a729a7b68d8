/*
 * Blocks quitting while the app is unfocused: unless MainMenuController.m_confirmation is set, the
 * quit is cancelled and m_quitPanel is shown instead.
 */
using UnityEngine;

public class CancelQuit : MonoBehaviour {
    public GameObject m_quitPanel;
    bool m_minimised;

    void OnApplicationFocus(bool hasFocus)
    {
        m_minimised = !hasFocus;
    }

    void OnApplicationQuit()
    {
        if (!MainMenuController.m_confirmation)
        {
            if (m_minimised)
            {
                Application.CancelQuit();
                m_quitPanel.SetActive(true);
            }
        }
    }
}
