/*
 * Handles the main menu's quit and credits panels. Escape closes the quit panel first, then
 * credits, and otherwise opens the quit panel. The button handlers set m_confirmation, which the
 * Escape path leaves unchanged.
 */
using UnityEngine;

public class MainMenuController : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(QuitMenu.activeSelf)
            {
                QuitMenu.SetActive(false);
            }
            else if(CreditsMenu.activeSelf)
            {
                CreditsMenu.SetActive(false);
            }
            else
            {
                QuitMenu.SetActive(true);
            }
        }
    }

    public GameObject QuitMenu;
    public static bool m_confirmation = false;
    public GameObject CreditsMenu;

    public void QuitScreen()
    {
        m_confirmation = true;
        QuitMenu.SetActive(true);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void DonQuitGame()
    {
        m_confirmation = false;
        QuitMenu.SetActive(false);
    }

    public void CreditsToggle()
    {
        CreditsMenu.SetActive(!CreditsMenu.activeSelf);
    }
}
