/*
 * Shared movement and job logic for technicians, waiters and cleaners. Awake creates a resting
 * place at the spawn point and applies tag-specific settings, and Start creates an empty target
 * transform for navigation. Subclasses drive a job by calling CallWorker once and then Work every
 * frame until it returns true, which sends the worker back to rest. Experience and level grow with
 * each finished job, and Update plays the idle animation on arriving at rest and hides the
 * level-up particle after three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class Worker : MonoBehaviour {
    CreateNavMesh m_nav;
    public RestingPlace m_rp;
    LightGlow m_glow;
    Animation m_ani;
    ParticleEffect m_p;
    ParticleEffect m_pLvl;

    public int m_level;
    public float m_experience;
    public Timer m_timer;
    public GameObject m_parentObj;
    List<Collider> m_col;

    bool m_glowExist;

    public bool m_busy;
    public bool m_goingBack;
    public bool m_working;
    public bool m_cannotReach;
    public bool m_noTrash;
    public bool m_moving;
    public bool m_reachRest;

    float m_count = 3f;

    protected Worker () {}

    /// <summary>
    /// Coroutine: sets m_moving, then after one second clears it only if the position is exactly
    /// unchanged; any movement at all leaves it true.
    /// </summary>
    public IEnumerator CheckMoving() {
        m_moving = true;
        Vector3 startPos = transform.position;
        yield return new WaitForSeconds (1.0f);
        Vector3 finalPos = transform.position;

        if (startPos.x == finalPos.x
            && startPos.y == finalPos.y
            && startPos.z == finalPos.z)
        {
            m_moving = false;
        }
    }


    protected virtual void Awake () {
        m_busy = false;
        m_glowExist = false;
        m_goingBack = false;
        m_level = 1;
        m_col = new List<Collider> ();
        m_experience = 0;
        m_parentObj = GameObject.FindGameObjectWithTag ("ParentNavObject");

        m_nav = GetComponent<CreateNavMesh> ();
        m_glow = GetComponentInChildren<LightGlow> ();
        m_timer = GetComponent<Timer> ();
        m_ani = GetComponentInChildren<Animation> ();

        ParticleEffect[] pd = GetComponentsInChildren<ParticleEffect>();

        // Child particles are picked by object name, not tag. Thoughts shows while a job is
        // pending, and LevelPart shows after a level-up.
        foreach (ParticleEffect o in pd) {
            if (o.name == "Thoughts") {
                m_p = o;
            } 
            if (o.name == "LevelPart") {
                m_pLvl = o;
            }
        }

        // Each worker gets its own resting place, spawned at its starting position under the
        // shared navigation parent, so SendWorkerToRest returns it there.
        GameObject go = (GameObject)Instantiate (Resources.Load ("WorkerRest"));
        m_rp = go.GetComponent<RestingPlace> ();
        go.transform.parent = m_parentObj.transform;
        go.transform.position = this.transform.position;

        if (!m_nav) {
            m_nav = gameObject.AddComponent<CreateNavMesh> ();
        }
        if (!m_timer) {
            m_timer = gameObject.AddComponent<Timer> ();
        }

        // Only technicians glow while dispatched; cleaners and waiters instead get timer m_range
        // values of 3 and 2.
        switch (gameObject.tag) {
            case "Technician":
                SetGlowExist (true);
                break;
            case "Cleaner":
                m_timer.m_range = 3f;
                break;
            case "Waiter":
                m_timer.m_range = 2f;
                break;  
        }
    }

    protected virtual void Start () {
        // The navigation target is a separate empty object, which CallWorker moves onto each job's
        // target.
        m_nav.m_target = new GameObject ().transform;
        m_nav.m_target.parent = m_parentObj.transform;
        if (m_ani) {
            m_ani ["WalkingState"].speed = 4f;
		}
    }

    protected virtual void Update () {
        if (m_goingBack && IsReached ()) {
            if (m_ani) {
                m_ani.Play ("IdleState");
            }
            m_goingBack = false;
        }

        // m_count runs down from 3 seconds only while the level particle is on, then resets for
        // the next level-up.
        if (m_pLvl.IsEnabled ()) {
            m_count -= Time.deltaTime;
            if (m_count <= 0f) {
                m_count = 3f;
                m_pLvl.SetEnable (false);
            }
        }
    }

    public void CallWorker (GameObject target) {
        m_busy = true;
        // Clearing m_goingBack keeps Update from switching to the idle animation while the worker
        // walks to the job.
        m_goingBack = false;
        m_rp.SetOccupied (false);
        if (m_ani) {
            m_ani.Play ("WalkingState");
        }
      m_nav.m_target.position = target.transform.position;
      m_nav.m_targetObj = target;
      m_nav.GoToDestination ();
      if (m_p) {
          m_p.SetEnable (true);
        }
        if (m_glowExist) {
            m_glow.SetEnable (true);
        }
    }

    public void SendWorkerToRest () {
        if (m_p) {
            m_p.SetEnable (false);
        }

        if (m_glowExist) {
            m_glow.SetEnable (false);
        }
        m_rp.SetOccupied (true);
        if (m_ani) {
            m_ani.Play ("WalkingState");
        }
        m_nav.GoToDestination (m_rp.gameObject.transform);
        m_goingBack = true;
        m_busy = false;
        m_working = false;
    }

    public bool IsWorkerBusy () {
        return m_busy;
    }

    public CreateNavMesh GetNavMesh () {
        return m_nav;
    }

    public bool IsGlowExist () {
        return m_glowExist;
    }
    public void SetGlowExist (bool bull) {
        m_glowExist = bull;
    }

    /*
     Working function for this specific worker. 
     returns true if worker has finished its job.
     false if just sending the worker to the appropriate destination.
     */
    public bool Work () {
        // Until the worker is within 1.8 units of the target, it only flags m_cannotReach and
        // returns false. A missing target transform abandons the job and sends the worker to rest.
        if (!IsWithinRadius ()) {
            if (!m_nav.m_target) {
                m_busy = false;
                SendWorkerToRest ();
                return false;
            }
            m_cannotReach = true;
            return false;
        } else {
            m_cannotReach = false;
        }

        m_working = true;
        if (m_ani) {
            m_ani.Play ("WorkingState");
		}
        // StartTimer is called on every frame in range. The job ends on the first frame the
        // timer's m_time drops below 0, and that frame also stops and resets the timer for the
        // next job.
        m_timer.StartTimer ();
        if (m_timer.m_time < 0) {
            m_timer.StopTimer ();
            m_timer.ResetTimer ();
            UpdateExperience ();
            SendWorkerToRest ();
            m_working = false;
            return true;
        }
        return false;
    }

    bool IsWithinRadius () {
        float dist = Vector3.Distance (m_nav.m_target.position, this.transform.position);
        if (dist <= 1.8f) {
            return true;
        }
        return false;
    }

    bool IsReached () {
        float dist = Vector3.Distance (this.transform.position, m_rp.gameObject.transform.position);
        if (dist <= 0.2f) {
            m_reachRest = true;
            return true;
        }
        m_reachRest = false;
        return false;
    }

    public int GetLevel () {
        return m_level;
    }

    void UpdateExperience () {
        // Level 1 gains 25 per job, so the fourth job reaches 100 and moves to level 2 at 0. Level
        // 2 gains 10, so ten more jobs reach level 3, where experience is pinned at 100.
        switch (m_level) { 
        case 1:
            m_experience += 25f;
            break;
        case 2:
            m_experience += 10f;
            break;
        case 3:
            m_experience = 100f;
            break;
        default:
            break;
        }

        if (m_level == 3) {
            return;
        }

        // Experience resets to 0 on level-up, or stays full on reaching level 3; any overshoot past
        // 100 is discarded.
        if (m_experience >= 100f) {
            m_experience = m_level == 2 ? 100f : 0;
            m_level++;
            if (m_pLvl) {
                m_pLvl.SetEnable (true);
            }
        }
    }

    public void TrashMsg (List<Collider> colobj) {
        m_col = colobj;
    }

    public void ComMsg (List<Collider> colobj) {
        m_col = colobj;
    }

    public void DineMsg (List<Collider> colobj) {
        m_col = colobj;
    }

    void CheckDone () {
        bool ret = true;

        // An empty list means there is nothing to wait on, so the worker is not released here.
        if (m_col.Count == 0) {
            return;
        }

        // Destroyed colliders compare as null, so the job counts as done only when every collider
        // in the list is gone.
        foreach (Collider o in m_col) {
            if (o) {
                ret = false;
            }
        }

        if (ret) {
            m_busy = false;
            m_col.Clear ();
            SendWorkerToRest ();
        }
    }
}
