/*
 * Runs the in-game pause, options, credits, restart and quit panels, and starts scene loads
 * through a Loading component that Awake finds or adds. Each frame it colours and labels the
 * fullscreen button to match the screen state and lets Loading draw its bar. RestartGame reloads
 * the active scene after three or more bankrupt days. When reputation has hit zero and the money
 * covers GameController.cost, it instead buys the run back in place by resetting the win/lose
 * state. The panel flags are static, so every instance shares them, and Start clears the options,
 * credits and restart flags.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionMenuController : MonoBehaviour {

    public GameObject QuitMenu;
    public GameObject PauseMenu;
    public GameObject HelpMenu;
    public GameObject OptionsMenu;
    public GameObject CreditsMenu;
    public GameObject RestartMenu;
    public static bool Helpon;
    public static bool Optionon;
	public static bool Creditson;
	public static bool Restarton;
    public GameObject FullscreenBtn;
    private Loading m_load;
    public AutoPlayCheat m_obj;
    public AudioSource m_money;
    public GameObject m_unlock;

    void Awake()
    {
        // Awake runs before any Update, so m_load is set before DisplayLoadingBar is first called.
        m_load = GetComponent<Loading>();
        if (!m_load)
        {
            m_load = gameObject.AddComponent<Loading>();
        }
    }

    // Use this for initialization
    void Start () {
		Optionon = false;
		Creditson = false;
		Restarton = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Set every frame, so the button also tracks fullscreen changes made outside
        // ToggleFullScreen.
        FullscreenBtn.GetComponent<Image>().color = (Screen.fullScreen) ? Color.green : Color.white;
        FullscreenBtn.transform.Find("Text").GetComponent<Text>().text = (Screen.fullScreen) ? "Fullscreen : ON" : "Fullscreen : OFF";
        m_load.DisplayLoadingBar();
    }

    public void ReturnToMainMenu()
    {
        GameController.GamePause = false;
        m_load.StartingLoadingBar();
        // The auto-play cheat object is optional and is only re-enabled when assigned.
        if (m_obj) { m_obj.m_enable = true; }
        StartCoroutine(m_load.LoadLevel("Level1Menu"));
    }

    public void QuitGame()
    {
        // Only swaps panels when the quit prompt isn't already open, so repeated presses do
        // nothing.
        if (!QuitMenu.activeSelf)
        {
            PauseMenu.SetActive(false);
            QuitMenu.SetActive(true);
        }
        
    }
    public void RestartGame()
	{
        if (ShopStats.OverallInfo.BankuptDays >= 3)
        {
            m_load.StartingLoadingBar();
            StartCoroutine(m_load.LoadLevel(SceneManager.GetActiveScene().name));
        }
        else if (ShopStats.OverallInfo.Reputation <= 0)
        {
            // Paying keeps the current scene, for example cost 500, addition 250 and money 800
            // give money 300, reputation 100 and a next cost of 750.
            if (ShopStats.OverallInfo.Money >= GameController.cost)
            {
                if (m_money) { m_money.enabled = true; }
                if (m_unlock) { m_unlock.SetActive(true); }
                // Restores the game speed from Cheats.Timetoggle, not a fixed 1.
                Time.timeScale = Cheats.Timetoggle;
                ShopStats.OverallInfo.Reputation = 100;
                ShopStats.OverallInfo.Money -= GameController.cost;
                GameController.cost += GameController.addition;
                GetComponent<GameController>().WinLoseCommand.SetActive(false);
                GetComponent<GameController>().WinLoseScreen.SetActive(false);
                GameController.end = false;
                GetComponent<GameController>().LoseCounter = 0f;
                // The text shrinks by 10 each time this branch runs.
                GetComponent<GameController>().WinLoseTxt.fontSize -= 10;
                GetComponent<GameController>().WinLoseTxt.color = Color.red;
            }
            else
            {
                // Not enough money when reputation has run out means a full reload like a
                // bankruptcy.
                m_load.StartingLoadingBar();
                StartCoroutine(m_load.LoadLevel(SceneManager.GetActiveScene().name));
            }
        }
        else
        {
            m_load.StartingLoadingBar();
            StartCoroutine(m_load.LoadLevel(SceneManager.GetActiveScene().name));
        }

    }
    public void ResumeGame()
    {
       GetComponent<GameController>().TogglePauseMenu();
    }

    /// <summary>
    /// Confirming the quit prompt returns to the menu scene and does not close the application.
    /// </summary>
    public void YQuit()
    {
        ReturnToMainMenu();
    }

    public void NQuit()
    {
        // Reverses the panel swap made by QuitGame.
        QuitMenu.SetActive(false);
        PauseMenu.SetActive(true);
    }

    public void ToggleHelpMenu()
    {
    }

    public void ToggleFullScreen()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }

    public void ToggleOptionsMenu()
    {
        // The panel follows the shared flag, so the first call after Start shows it.
        Optionon = !Optionon;
        if (Optionon)
        {
            OptionsMenu.SetActive(true);
        }
        else
        {
            OptionsMenu.SetActive(false);
        }
    }
    public void ToggleCreditsMenu()
    {
		Creditson = !Creditson;
		if (Creditson)
		{
			CreditsMenu.SetActive(true);
		}
		else
		{
			CreditsMenu.SetActive(false);
		}
	}
    public void ToggleRestartMenu()
    {
		Restarton = !Restarton;
		if (Restarton)
		{
			RestartMenu.SetActive(true);
		}
		else
		{
			RestartMenu.SetActive(false);
		}
	}
}
