using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One volume control for either music or sound, chosen by type. It steps through six levels from
/// Mute to Five and passes the level out of 5 to PauseAllSound.SetVolume. toggle tracks the muted
/// state, and mutevol holds the level to restore on unmute.
/// </summary>
public class MusicandSoundUI : MonoBehaviour {

    bool toggle;

    public enum Control
    {
        Music,
        Sound
    }
    public enum Volume
    {
        Mute,
        One,
        Two,
        Three,
        Four,
        Five
    };

    public Volume vol;
    public Volume mutevol;
    public Control type;
    
	// Use this for initialization
	void Start () {
        toggle = false;
        // Both the live and the saved level start at Three, so the first unmute without a prior
        // mute restores Three.
        mutevol = vol = Volume.Three;

        if(type == Control.Music)
        {
            UpdateMusic();
        }
        else
        {
            UpdateSound();
        }
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    /// <summary>
    /// At Five no case matches, so the level stays at Five. DecVolume likewise leaves Mute
    /// unchanged.
    /// </summary>
    public void IncVolume(GameObject mute)
    {
        switch(vol)
        {
            case Volume.Mute :
                vol = Volume.One;
                break;
            case Volume.One:
                vol = Volume.Two;
                break;
            case Volume.Two:
                vol = Volume.Three;
                break;
            case Volume.Three:
                vol = Volume.Four;
                break;
            case Volume.Four:
                vol = Volume.Five;
                break;
        }

        AdjustSoundBtn(mute);
    }

    public void DecVolume(GameObject mute)
    {
        switch (vol)
        {
            case Volume.One:
                vol = Volume.Mute;
                break;

            case Volume.Two:
                vol = Volume.One;
                break;

            case Volume.Three:
                vol = Volume.Two;
                break;

            case Volume.Four:
                vol = Volume.Three;
                break;

            case Volume.Five:
                vol = Volume.Four;
                break;
        }

        AdjustSoundBtn(mute);
    }

    /// <summary>
    /// Example: at Three, a toggle stores Three in mutevol and sets Mute; the next toggle restores
    /// Three.
    /// </summary>
    public void SetToggle(GameObject mute)
    {
        toggle = !toggle;

        if(toggle)
        {
            mutevol = vol;
            vol = Volume.Mute;        
        }
        else
        {
            vol = mutevol;
        }

        AdjustSoundBtn(mute);
    }

    /// <summary>
    /// Keeps toggle in step with vol, so stepping up from Mute also unmutes. It then shows the mute
    /// marker only while muted and pushes the new level.
    /// </summary>
    public void AdjustSoundBtn(GameObject mute)
    {
        if (vol == Volume.Mute && !toggle)
        {
            toggle = true;
        }
        else if (vol != Volume.Mute && toggle)
        {
            toggle = false;
        }

        if (!mute.activeSelf && toggle)
        {
            mute.SetActive(true);
        }
        else if (mute.activeSelf && !toggle)
        {
            mute.SetActive(false);
        }

        if (type == Control.Sound)
        {
            UpdateSound();
        }
        else
        {
            UpdateMusic();
        }
    }

    public void HoverBtn(GameObject mute)
    {
        if(mute.activeSelf)
        {
            mute.SetActive(false);
        }
    }

    void UpdateSound()
    {
        // The enum order gives the numeric level, so Three sends 3 out of 5.
        PauseAllSound.SetVolume(false, (int)vol, 5);
    }

    void UpdateMusic()
    {
        PauseAllSound.SetVolume(true, (int)vol, 5);
    }
}
