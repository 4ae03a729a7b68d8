using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// The scene object acts as a template. NewUnlockItem clones it, and each clone animates and closes
/// on its own.
/// </summary>
public class UnlockedItemUI : MonoBehaviour
{
    public GameObject unlockedtext;
    public GameObject unlockedUI;
    public float currtime;
    public float endtime;
    public float currTimeScale;
    public bool unlocked;
    public bool created;
    //autoplay
    public static float time;
    public float autoplaytime;
    public float autoplayendtime;
    //sound
    public PlaySound m_sound;
    /// <summary>
    /// currtime starts at endtime, so a non-clone never animates.
    /// </summary>
    void Awake()
    {
        currtime = endtime = 1;
        unlocked = created = false;
        time = 0.03f;
        currTimeScale = 1;
        autoplaytime = 0;
        autoplayendtime = 0.1f;
        m_sound = GameObject.Find("UnlockSound").GetComponent<PlaySound>();
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //when autoplay, if created destroy it.
        if (AutoPlayCheat.m_autoPlayOn && created)
        {
            CloseUnlockedBox();
            return;
        }

        UpdateUnlocked();
    }
    public void NewUnlockItem(string txt)
    {
        m_sound.Play();
        // Clone with the same parent, so it sits in the same UI layout as the template.
        GameObject popup = Instantiate(this.gameObject,transform.position, Quaternion.identity, this.transform.parent);
        popup.GetComponent<UnlockedItemUI>().unlockedtext.GetComponent<Text>().text = txt;
        popup.GetComponent<Image>().enabled = true;
        popup.GetComponent<Image>().color = Color.clear;
        popup.GetComponent<UnlockedItemUI>().unlockedUI.transform.localScale = Vector3.zero;

        //enable unlocked item tb
        if (!popup.GetComponent<UnlockedItemUI>().unlockedUI.activeSelf)
            popup.GetComponent<UnlockedItemUI>().unlockedUI.SetActive(true);

        // Saves the cheat time scale before the game is frozen with timeScale 0.
        popup.GetComponent<UnlockedItemUI>().currTimeScale = Cheats.Timetoggle;
        Time.timeScale = 0;
        popup.GetComponent<UnlockedItemUI>().currtime = 0;
        popup.GetComponent<UnlockedItemUI>().unlocked = true;
        popup.GetComponent<UnlockedItemUI>().created = true;
    }
    /// <summary>
    /// Game time is frozen, so the step is per frame, not deltaTime. With 0.03, about 34 frames
    /// take the scale from 0 to about 1.02 and alpha to about 0.51. Both are then snapped to 0.5
    /// and one.
    /// </summary>
    public void UpdateUnlocked()
    {
        if (unlocked)
        {
            //if unlocked
            Time.timeScale = 0;
            if (currtime < endtime)
            {
                GetComponent<Image>().color += new Color(0, 0, 0,time/2);
                unlockedUI.transform.localScale +=  new Vector3(time, time, time);
                currtime += time;
            }
            else
            {
                //check if image alpha is correct 0.5 if not update
                if (GetComponent<Image>().color.a != 0.5f)
                {
                    GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
                }
                if(unlockedUI.transform.localScale != Vector3.one)
                {
                    unlockedUI.transform.localScale = Vector3.one;
                }
            }
        }
    }
    /// <summary>
    /// Restores the cheat's time scale, not the one saved in currTimeScale, then removes this
    /// popup; it stops freezing the game at once, as Destroy waits for the frame's end.
    /// </summary>
    public void CloseUnlockedBox()
    {
        unlocked = false;
        Time.timeScale = Cheats.Timetoggle;
        Destroy(this.gameObject);
    }
}
