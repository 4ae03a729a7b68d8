/*
 * Drives the main-menu panels and starts scenes through a Loading component: the tutorial, a new
 * game, or a saved game picked from the list SaveLoad reads in Start. A new or picked game is held
 * in GameSaved.current before Level1 is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.Serialization.Formatters.Binary;

public class MainMenu : MonoBehaviour
{
    public GameObject menuPanel;
    public GameObject startPanel;
    public GameObject selfBuildPanel;
    public GameObject loadPanel;
    public GameObject quitPanel;
    public Button loadButton;
    public GameObject gameListObject;
    public AutoPlayCheat m_obj;
    public Text myGameName;
    Loading m_load;

    /// <summary>
    /// Awake runs before Start and before any button click, so m_load exists whenever it is used;
    /// if this object has no Loading, one is added.
    /// </summary>
    private void Awake()
    {
        m_load = GetComponent<Loading>();
        if (!m_load)
            m_load = gameObject.AddComponent<Loading>();
    }
    void Start()
    {
        // The load button is enabled only if a save file was read and it holds at least one game.
        if (SaveLoad.Load() && SaveLoad.savedGames.Count > 0)
        {
            loadButton.interactable = true;
        }
        else
        {
            loadButton.interactable = false;
        }
    }

    public void StartNewGame()
    {
        LoadDefaultScene();
    }

    public void StartTutorial()
    {
        ShopStats.tutorial = true;
        SelectGame.tutorial = true;
        m_load.StartingLoadingBar();
        StartCoroutine(m_load.LoadLevel("Tutorial"));
    }

    /// <summary>
    /// An empty name does nothing; otherwise the new game becomes current and the self-build panel
    /// replaces the start panel.
    /// </summary>
    public void CreateNewSaveFile()
    {
        if(myGameName.GetComponent<Text>().text != string.Empty)
        {
            GameSaved.current = new GameSaved(myGameName.GetComponent<Text>().text);
            startPanel.SetActive(false);
            selfBuildPanel.SetActive(true);
        }
    }

    public void LoadEmptyScene()
    {
        ShopStats.tutorial = false;
        SelectGame.tutorial = false;
        m_load.StartingLoadingBar();
        // Autoplay and its static flags are switched off only when a cheat object is assigned.
        if (m_obj)
        {
            m_obj.m_enable = false;
            AutoPlayCheat.m_autoPlayOn = false;
            AutoPlayCheat.m_block = false;
        }
        StartCoroutine(m_load.LoadLevel("Level1"));
    }
    public void LoadDefaultScene()
    {
        ShopStats.tutorial = false;
        SelectGame.tutorial = false;
        m_load.StartingLoadingBar();
        if (m_obj)
        {
            m_obj.m_enable = false;
            AutoPlayCheat.m_autoPlayOn = false;
            AutoPlayCheat.m_block = false;
        }
        StartCoroutine(m_load.LoadLevel("Level1"));
    }

    public void NoLoad()
    {
        // Close the loadpanel; no listed game stays chosen for "Level1" to restore
        loadPanel.SetActive(false);
        GameSaved.current = null;
    }

    public void YesLoad()
    {
        // The chosen game stays current, and Level1's Serialization restores it
        LoadDefaultScene();
    }

    /// <summary>
    /// Clones the list template once per saved game, each clone 30 units below the last.
    /// GameSaved.current ends up as the last game in the list, and the load panel opens only if the
    /// list is non-empty.
    /// </summary>
    public void LoadGame()
    {
        Vector3 spawnPosition = gameListObject.transform.position;
        foreach (GameSaved currGameSaved in SaveLoad.savedGames)
        {
            GameObject currObject = Instantiate(gameListObject, gameListObject.transform.parent);
            currObject.transform.position = spawnPosition;
            currObject.SetActive(true);
            spawnPosition += new Vector3(0f, -30f, 0f);
            GameSaved.current = currGameSaved;
            loadPanel.SetActive(true);
        }
    }

    public void QuitGame()
    {
        
    }

    void Update()
    {
        m_load.DisplayLoadingBar();
    }
}
