using UnityEngine;

/// <summary>
/// A computer whose condition drops while in use; quality comes from its tag and sets the maximum
/// condition.
/// </summary>
public class Computer : MonoBehaviour {
    public Timer m_timer;
    public enum Quality { Poor, Average, Best };
    public Quality m_quality;

    Glow m_glow;
    ParticleEffect[] m_po;
    ParticleEffect m_p;
    FadeGameObjects m_fo;
    FurnitureInfo m_fur;
    AudioSource m_sound;

    bool m_spoiled;
    bool m_fixing;
    public int m_condition;
    int m_maxcon;
    int m_deduct;
    bool m_surrounding;
	// Use this for initialization
	void Awake () {
        m_sound = GetComponent<AudioSource> ();

        // Max condition by tag: Poor 50, Average 80, Best 100; an unknown tag is treated as Poor.
        switch (gameObject.tag) {
            case "PoorComSet":
                m_quality = Quality.Poor;
                m_maxcon = 50;
                m_condition = 50;
                break;
            case "AvgComSet":
                m_quality = Quality.Average; 
                m_maxcon = 80;
                m_condition = 80;
                break;
            case "BestComSet":
                m_quality = Quality.Best;
                m_maxcon = 100;
                m_condition = 100;
                break;
            default:
                m_quality = Quality.Poor;
                m_maxcon = 50;
                m_condition = 50;
                break;
        }
        m_spoiled = false;
        m_fixing = false;
        m_surrounding = false;
        // Each timer expiry while in use removes 5 points, e.g. a Best computer lasts 20 expiries
        // from full.
        m_deduct = 5;
    }
	
	void Start () {
        m_timer = GetComponent<Timer> ();
        m_glow = GetComponentInChildren<Glow> ();
        m_po = GetComponentsInChildren<ParticleEffect>();
        m_fo = GetComponent<FadeGameObjects>();
        m_fur = GetComponent<FurnitureInfo>();
        

        // Smoke is the default effect, since Update calls m_p.SetEnable every frame and needs it
        // set.
        foreach (ParticleEffect o in m_po) {
            if (o.CompareTag("Smoke"))
            {
                m_p = o;
                break;
            }
        }
    }
	
	void Update() {
        if (!m_fo)
        {
            return;
        }

        // Once faded out at zero the explosion is switched off; a faded computer with condition
        // restored fades back in and counts as not spoiled.
        if (m_fo.IsFaded() && m_condition <= 0)
        {

            foreach (ParticleEffect o in m_po)
            {
                 
                if (o.CompareTag("Explosion"))
                {
                    m_p = o;
                    break;
                }
            }
            m_p.SetEnable(false);
        }
        else if (m_fo.IsFaded() && m_condition > 0) {
            m_fo.FadeIn();
            m_spoiled = false;
        }

        // The first frame at zero starts the fade-out once; m_spoiled keeps it from restarting
        // every frame.
        if (m_condition <= 0)
        {
            m_p.SetEnable(false);

            if (!m_spoiled)
            {
                m_fo.FadeOut();
            }
            m_spoiled = true;

            foreach (ParticleEffect o in m_po)
            {
                if (o.CompareTag("Explosion"))
                {
                    m_p = o;
                    break;
                }
            }
            m_p.SetEnable(!m_fo.IsFaded());
        }
        else if (IsBursting())
        {
            m_p.SetEnable(false);
            
            foreach (ParticleEffect o in m_po)
            {
                if (o.CompareTag("Smoke"))
                {
                    m_p = o;
                    break;
                }
            }
            m_p.SetEnable(true);

        }
        else
        {
            m_p.SetEnable(false);
        }
	}

    // called when the computer is being used on...
    public void UsingComputer () {
        if (m_spoiled)
        {
            return;
        }
        // start sound effect for computer
        if (gameObject.activeInHierarchy && m_sound && !m_sound.isPlaying) {
            m_sound.Play ();
        }

        // start the timer
        m_timer.StartTimer ();

        // set glow to active
        m_glow.SetEnable (true);

        // check whether timer has comsumed enough units.
        if (m_timer.m_time < 0) {
            m_timer.ResetTimer ();

            // reduce condition by the reduction point.
            if (m_condition > 0){
                m_condition -= m_deduct;
            }
        } 
    }

    // called when we stop using the computer.
    public void StopUsingComputer () {

        // stops using up the computer.
        m_timer.StopTimer ();

        // turn off glow
        m_glow.SetEnable (false);

        // stop the faulty sound.
        if (m_sound) {
            m_sound.Stop ();
        }
    }

    // whether computer is spoiled
    public bool IsSpoiled() {
        return m_spoiled;
    }

    // returns whether the computer is being fix.
    public bool IsFixing () {
        return m_fixing;
    }

    // sets whether computer is being fixed, used by technician to indicate fixing mode.
    public void SetIsFixing (bool bull) {
        m_fixing = bull;
        // Each change of fixing state re-arms the click handler so the player can call a
        // technician again.
        GetComponentInChildren<MouseHoverOnCom> ().m_called = false;

        // Furniture state is left untouched while its user is away.
        if (m_fixing && !m_fur.IsAway ()) {
            m_fur.state = FurnitureInfo.State.Occupied;
            m_fur.customer = this.gameObject;
        } else if (!m_fixing && !m_fur.IsAway ()) {
            m_fur.state = FurnitureInfo.State.Unoccupied;
            m_fur.customer = null;
        }

    }

    // indicates whether the computer is free to be fixed: unoccupied, or its user is away.
    public bool IsAvailableToFix () {
        if (m_fur.state == FurnitureInfo.State.Unoccupied || m_fur.IsAway ()) {
            return true;
        } else {
            return false;
        }
    }
    public void SetIsSurrounding (bool bul) {
        m_surrounding = bul;
    }

    public bool IsSurrounding() {
        return m_surrounding;
    }

    // this is called when the new computer is being replaced to add the new
    // condition to the game.
    public void ReplaceCom () {
        m_condition = m_maxcon; // increase the new condition to the max.
    }

    // gets the condition of the computer.
    public int GetCondition () {
        return m_condition;
    }


    /// <summary>
    /// Level 1 restores a third of max rounded down, capped at max: Average 80 adds 26. Levels 2
    /// and 3 restore fully; other levels change nothing.
    /// </summary>
    public void FixCondition(int level)
    {
        
        int add = m_maxcon;
        
        switch (level)
        {

            // if the technican that goes to fix the computer does not have the highest level.
            case 1:
                add /= 3;
                m_condition += add;
                if (m_condition > m_maxcon)
                {
                    m_condition = m_maxcon;
                }
                break;
            // level is lvl2, 
            case 2:
                m_condition = m_maxcon;
                break;
            // max level, this is called when the fix function is called by the level 3 worker only.
            case 3:
                m_condition = m_maxcon;
            break;
        }
    }
    public void FixToMaxCondition()
    {
        m_condition = m_maxcon;
    }

    public int GetMaxCondition()
    {
        return m_maxcon;
    }

    // indicates whether computerb is bursting or not.
    // condition is 0% - 30%, bursting is true.
    public bool IsBursting () {

        // Zero is spoiled rather than bursting; a negative condition still counts as bursting.
        if (m_condition == 0) {
            return false;
        }

        // Thresholds use integer division: for max 80, bursting is 1-26, normal 27-40, good 41-80.
        if (m_condition <= (m_maxcon / 3)) {
            return true;
        }
        return false;
    }

    // means that the condition of the computer is between 30% to 50%
    public bool IsNormalCondition () {
        if (m_condition <= (m_maxcon / 2) && m_condition > (m_maxcon /3)) {
            return true;
        } 
        return false;
    }

    // means that the condition of the computer is between 50% to 100%
    public bool IsGoodCondition () {
        if (m_condition <= m_maxcon && m_condition > (m_maxcon / 2)) {
            return true;
        }
        return false;
    }

    // used during cheats to burst the computer.
        public void BurstCom () {
        m_condition = 0;
    }

    // used during cheats to show smoke the computer.
    public void SmokeCom () {
        m_condition = m_maxcon / 3;
    }
}
