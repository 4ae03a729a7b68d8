/*
 * Runs the per-frame game-state loop for a level. Each Update polls input for pausing, cheat time
 * speeds and a cheat reload. It also checks the shared ShopStats for the lose condition, which is
 * three or more bankrupt days or reputation at or below zero. A flashing warning text is kept in
 * step with the bankrupt and reputation state. The static end, GamePause, cost and addition fields
 * are reset in Awake or Start, so each scene load begins unpaused and not lost. Once the game is
 * lost, RestartScene freezes time every frame and builds the game-over prompt through
 * RestartLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    /// <summary>
    /// Start overwrites LoseCounterEnd with 10, so any inspector value is ignored. RestartScene
    /// loads LoseCounter from it when the game ends.
    /// </summary>
    public float LoseCounter, LoseCounterEnd;
    /// <summary>
    /// Static and set the first time the lose condition is seen. It guards the one-time game-over
    /// setup and suppresses the warning text.
    /// </summary>
    public static bool end;
    public GameObject WinLoseScreen;
    public GameObject WinLoseCommand;
    public Text WinLoseTxt;
    private AudioClip ohno;

    public AudioSource m_money;
    public GameObject m_unlock;

    // Warning Text
    public Text Warningtxt;

    //Pause
    public static bool GamePause;
    public GameObject PauseMenu;
    /// <summary>
    /// Fetched or added in Awake, so the R cheat reload always has a Loading component to call.
    /// </summary>
    Loading m_load;

    //audio
    bool m_playSound;
    // For sceenflash
    bool warningflash;
    //reset level
    public static float cost;
    public static float addition;

    //delta time
    float timedelta;
    // Use this for initialization

    void Awake ()
    {
        addition = 1000;
        // cost and addition are static, so every instance shares them and each Awake resets them
        // to 0 and 1000.
        cost = 0;
        // Time.timeScale is global across scene loads, and the game-over and pause paths set it to
        // 0, so it is forced back to 1 here.
        Time.timeScale = 1;
         m_load = GetComponent<Loading>();
        if (!m_load)
        {
            m_load = gameObject.AddComponent<Loading>();
        }

        ohno = (AudioClip)Resources.Load("Sound/ohnoooo");
    }

	void Start ()
    {
        if (Time.timeScale > 0)
        {
            // Captured only once, so every later use of timedelta (the warning fade and
            // LoseCounter) steps by this first frame's delta, not the live frame time.
            timedelta = Time.deltaTime;
        }
        LoseCounterEnd = 10.0f;
        GamePause = false;
        WinLoseScreen.SetActive(false);
        end = false;
        // warningflash starts true so the first warning fades in from transparent.
        warningflash = true;

    }

    // Update is called once per frame
    void Update ()
    {
        //Toggle Quit Game
        QuitGame();

        ToggleFullScreen();

        //Restart Level
        RestartScene();


        TogglePauseGame();

        //if game is paused dont show warning
        if (!GamePause && 
            ShopStats.OverallInfo.BankuptDays < 3 && ShopStats.OverallInfo.Reputation > 0.0f)
        {
            // Time-speed cheats run only while unpaused and before the lose condition holds, the
            // inverse of the test RestartScene uses.
            ChangeTime();
        }

        //Warning for level
        UpdateWarningState();
    }

    /// <summary>
    /// Runs every frame. On the first losing frame it plays the sound, sets end and shows the end
    /// screen. On later frames it fills in the prompt once, guarded by WinLoseCommand being hidden.
    /// Time.timeScale stays at 0 for as long as the condition holds.
    /// </summary>
    void RestartScene()
    {
        if (ShopStats.OverallInfo.BankuptDays >= 3 || ShopStats.OverallInfo.Reputation <= 0.0f)
        {
            //bankrupt
            if(!m_playSound && !end)
            {
                // The sound plays once because both m_playSound and end are checked. An
                // AudioSource is added on demand if the object has none.
                AudioSource gameaudio = GetComponent<AudioSource>();
                if(!gameaudio)
                {
                    gameaudio = gameObject.AddComponent<AudioSource>();
                }

                gameaudio.clip = ohno;
                gameaudio.volume = 1.0f;
                gameaudio.loop = false;
                gameaudio.Play();
                m_playSound = true;
            }

            if (!end)
            {
                end = true;
                LoseCounter = LoseCounterEnd;
                WinLoseScreen.SetActive(true);
                GetComponent<FinancialInfoPerDay>().HideInfo();
                // m_playSound is cleared here, but the !end check above still keeps the sound from
                // replaying.
                m_playSound = false;
            }
            else if (RestartLevel() && !WinLoseCommand.activeSelf)
            {
                // This block runs once per loss, because it ends by activating WinLoseCommand,
                // which fails its condition on later frames. RestartLevel is still called first
                // every frame because of the && order.
                if(m_money)
                {
                    m_money.enabled = false;
                }

                if (m_unlock)
                {
                    m_unlock.SetActive(false);
                }

                WinLoseTxt.color = Color.white;
                // The font grows by 10 each time this block runs, which is once per loss.
                WinLoseTxt.fontSize += 10;

                //you have bankrupted 3 times
                if (ShopStats.OverallInfo.BankuptDays >= 3)
                {
                    WinLoseTxt.text = "GAME OVER! RETRY?\n";
                    WinLoseCommand.SetActive(true);
                }
                else if (ShopStats.OverallInfo.Reputation <= 0.0f)
                {
                    // Revive is offered when Money covers cost, and with cost 0 it is free. For
                    // example, cost 1000 formats through "C0" as a whole-number currency string in
                    // the current culture, such as $1,000.
                    if (ShopStats.OverallInfo.Money >= cost)
                    {
                        if (cost > 0.0f)
                        {
                            WinLoseTxt.text += "\nRevive by paying " + cost.ToString("C0") + "?\n";
                        }
                        else
                        {
                            WinLoseTxt.text += "\nRevive for free the first time?";
                        }
                    }
                    else
                    {
                        WinLoseTxt.text += "\nOH NO! You do not have enough money to continue the game.\nRetry?";
                    }
                    WinLoseCommand.SetActive(true);
                }
                WinLoseTxt.color = Color.white;
            }

            // Reached every frame while lost, so toggling the pause menu elsewhere cannot resume
            // time.
            Time.timeScale = 0;
        }

        // Cheat reload of Level1, checked every frame whether or not the game is lost.
        if (Input.GetKeyDown(KeyCode.R) && Cheats.CheatsIsOn())
        {
            m_load.StartingLoadingBar();
            StartCoroutine(m_load.LoadLevel("Level1"));
        }
    }

    void ToggleFullScreen()
    {
    }

    void QuitGame()
    {
    }

    /// <summary>
    /// While the command panel is hidden it writes the game-over heading that RestartScene later
    /// appends to. Because LoseCounter is set to -1 before the test, it returns true on every call.
    /// </summary>
    bool RestartLevel()
    {
        LoseCounter -= timedelta;
        //display bankruptcy/reputation game end
        if (!WinLoseCommand.activeSelf)
        {
            if(ShopStats.OverallInfo.BankuptDays >= 3)
            {
                WinLoseTxt.text = "Game Over! You Went Bankrupt!\n";
            }
            else
            {
                WinLoseTxt.text = "Game Over! Reputation Is Gone!\n";
            }
        }

        LoseCounter = -1;
        return LoseCounter < 0;
    }

    /// <summary>
    /// P toggles pause only when none of the quit, help, options, credits or restart panels is
    /// open. Escape closes the top-most open panel in this order: help page, options, credits,
    /// restart, and otherwise toggles pause. When the quit panel is open, Escape swaps it back to
    /// the pause menu.
    /// </summary>
    void TogglePauseGame()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            if( !GetComponent<OptionMenuController>().QuitMenu.activeSelf  && 
                !GetComponent<HelpPageController>().PageIsOpen()           &&
                !GetComponent<OptionMenuController>().OptionsMenu.activeSelf &&
                !GetComponent<OptionMenuController>().CreditsMenu.activeSelf && 
                !GetComponent<OptionMenuController>().RestartMenu.activeSelf)
            {
                TogglePauseMenu();
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!GetComponent<OptionMenuController>().QuitMenu.activeSelf)
            {
                // During the tutorial Escape acts only while already paused; the condition reduces
                // to !Tutorial || IsGamePause().
                if (!CafeTutorialQuest.Tutorial || (CafeTutorialQuest.Tutorial && GameController.IsGamePause()))
                {
                    if (!GetComponent<HelpPageController>().PageIsOpen())
                    {
                        if (GetComponent<OptionMenuController>().OptionsMenu.activeSelf)
                        {
                            GetComponent<OptionMenuController>().ToggleOptionsMenu();

                        }
                        else if (GetComponent<OptionMenuController>().CreditsMenu.activeSelf)
                        {
                            GetComponent<OptionMenuController>().ToggleCreditsMenu();

                        }
                        else if (GetComponent<OptionMenuController>().RestartMenu.activeSelf)
                        {
                            GetComponent<OptionMenuController>().ToggleRestartMenu();
                        }
                        else
                        {
                            TogglePauseMenu();
                        }
                    }
                    else
                    {
                        GetComponent<HelpPageController>().CloseHelpPage();
                    }
                }
            }
            else if (!CafeTutorialQuest.Tutorial || (CafeTutorialQuest.Tutorial && GameController.IsGamePause()))
            {
                GetComponent<OptionMenuController>().QuitMenu.SetActive(false);
                GetComponent<OptionMenuController>().PauseMenu.SetActive(true);
            }
        }

    }

    /// <summary>
    /// Flips GamePause, shows or hides the pause menu and hides the daily info panel. Resuming
    /// restores Cheats.Timetoggle rather than 1, so a chosen cheat speed survives a pause.
    /// </summary>
    public void TogglePauseMenu()
    {
        GamePause = !GamePause;
        PauseMenu.SetActive(GamePause);
        GetComponent<FinancialInfoPerDay>().HideInfo();

        if (GamePause)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = Cheats.Timetoggle;
        }
    }

    //Other Scripts call this to check if game is paused
    static public bool IsGamePause()
    {
        return GamePause;
    }

    //Change Warning Text According to Rep and Bankrupt State
    void UpdateWarningState()
    {
        // The warning shows while there is at least one bankrupt day or reputation is below a
        // third of RepMax, and never after end. With RepMax 100 the tiers are below 50 for "very
        // low" and below about 66.7 for "low". Reputation under 33.3 with no bankrupt days
        // therefore always gives the "very low" text.
        if ((ShopStats.OverallInfo.BankuptDays > 0 ||
            ShopStats.OverallInfo.Reputation < ReputationController.RepMax / 3.0) && !end)
        {
            if (ShopStats.OverallInfo.BankuptDays > 0 && ShopStats.OverallInfo.Reputation < ReputationController.RepMax - ReputationController.RepMax / 2.0)
            {
                // With 1 bankrupt day it counts days, 3 - 1 = 2. From 2 days on it counts hours as
                // 18 minus the current hour, so at hour 14 it shows 4.
                if (ShopStats.OverallInfo.BankuptDays < 2)
                {
                    Warningtxt.text = "Warning! Reputation IS VERY LOW.\nDays to bankrupt: " + ((3 - ShopStats.OverallInfo.BankuptDays).ToString());
                }
                else
                {
                    Warningtxt.text = "WARNING!\nReputation IS VERY LOW.\nHours to BANKRUPT: " + ((18 - ShopStats.StatsofGame.GetCurrentHrs()).ToString());
                }
            }
            else if (ShopStats.OverallInfo.BankuptDays > 0 && ShopStats.OverallInfo.Reputation < ReputationController.RepMax - ReputationController.RepMax / 3.0)
            {
                if (ShopStats.OverallInfo.BankuptDays < 2)
                {
                    Warningtxt.text = "Warning! Reputation is Low.\nDays to bankrupt: " + ((3 - ShopStats.OverallInfo.BankuptDays).ToString());
                }
                else
                {
                    Warningtxt.text = "WARNING! Reputation is Low.\nHours to BANKRUPT: " + ((18 - ShopStats.StatsofGame.GetCurrentHrs()).ToString());
                }
            }
            else if (ShopStats.OverallInfo.BankuptDays > 0)
            {
                if (ShopStats.OverallInfo.BankuptDays < 2)
                {
                    Warningtxt.text = "Warning! Days to bankrupt: " + ((3 - ShopStats.OverallInfo.BankuptDays).ToString());
                }
                else
                {
                    Warningtxt.text = "WARNING!\nHours TO BANKRUPT: " + ((18 - ShopStats.StatsofGame.GetCurrentHrs()).ToString());
                }
            }
            else if (ShopStats.OverallInfo.Reputation < ReputationController.RepMax - ReputationController.RepMax / 2.0)
            {
                Warningtxt.text = "Warning! Reputation IS VERY LOW.";
            }
            else if (ShopStats.OverallInfo.Reputation < ReputationController.RepMax - ReputationController.RepMax / 3.0)
            {
                Warningtxt.text = "Warning! Reputation is low.";
            }


            // Ping-pong fade: alpha rises by timedelta each frame until it reaches 1, then falls
            // until 0. The direction flips only after a bound is crossed, so alpha can overshoot
            // slightly.
            Color col = Warningtxt.color;
            if (col.a >= 1)
            {
                warningflash = false;
            }
            else if (col.a <= 0)
            {
                warningflash = true;
            }

            col.a += (warningflash ? timedelta : -timedelta);
            Warningtxt.color = col;
        }
        else
        {
            // Outside the warning state the text becomes fully transparent red. warningflash is
            // reset so the next warning fades in from 0.
            Color col = Color.red;
            col.a = 0;
            warningflash = true;
            Warningtxt.color = col;
        }
    }

    /// <summary>
    /// Keys 1 to 3 set Cheats.Timetoggle. They work only outside the tutorial, with Shift released,
    /// cheats on and autoplay on.
    /// </summary>
    void ChangeTime()
    {
        if(CafeTutorialQuest.Tutorial)
        {
            return;
        }

        if( Input.GetKey(KeyCode.RightShift) || Input.GetKey(KeyCode.LeftShift))
        {
            return;
        }

        if ( !Cheats.CheatsIsOn() )
        {
            return;
        }


        if (!AutoPlayCheat.m_autoPlayOn)
        {
            return;
        }

        //change time 
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            Cheats.Timetoggle = 1;
        }
        else if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            Cheats.Timetoggle = 2;
        }
        else if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            Cheats.Timetoggle = 3;
        }

        // Called on every frame the guards pass, not only when a speed key was pressed.
        GetComponent<Cheats>().UpdateTime();

    }
}
