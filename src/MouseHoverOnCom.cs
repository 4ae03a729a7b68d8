/*
 * Extends the hover glow for computers: the glow colour shows the condition band, and the hover
 * particle shows whether the computer can be fixed right now. Clicking queues the computer on a
 * technician, preferring an idle one at a similar height. m_called then blocks further clicks
 * until Computer.SetIsFixing or Tech.ClearQ clears it. Update disables the collider of a computer
 * at condition 0 or below, which stops its mouse events.
 */
using UnityEngine;
using System.Collections.Generic;

public class MouseHoverOnCom : MouseHover {
    Tech m_tech;
    GameObject[] m_go;
    Computer m_com;
    BoxCollider m_bc;

    Material m_matFix;
    Material m_matNoFix;

    public static bool tutorialClicked;
    public bool m_called;
    List<Tech> m_tmp = new List<Tech> ();

    void Awake () {
        m_matFix = (Material)Resources.Load ("Particles/TechFix");
        m_matNoFix = (Material)Resources.Load ("Particles/TechNoFix");
    }

    new void Start () {
        base.Start ();
        tutorialClicked = false;
        m_go = GameObject.FindGameObjectsWithTag ("Technician");
        m_com = GetComponentInParent<Computer> ();
        m_bc = GetComponent<BoxCollider> ();
    }

    void Update() {
        if (m_com.GetCondition () <= 0) {
            m_bc.enabled = false;
        } else {
            m_bc.enabled = true;
        }
    }
    // hovering over the computer. change the color depending on the spoiling.
    void OnMouseEnter () {
        // Returning here skips base.OnMouseEnter, so the pointer is not recorded as inside.
        if (ShopStats.Closed || GameController.IsGamePause())
        {
            return;
        }
        if (!enabled)
        {
            return;
        }
        base.OnMouseEnter ();
        if (AutoPlayCheat.m_block)
        {
            return;
        }

        // change the light color of the glow depending on the condition of the computer.
        if (m_com.IsBursting ()) {
            GetGlow ().m_light.color = Color.red;
        } else if (m_com.IsNormalCondition ()) {
            GetGlow ().m_light.color = Color.yellow;
        } else if (m_com.IsGoodCondition ()) {
            GetGlow ().m_light.color = Color.white;
        }

        if (m_com.IsAvailableToFix ()) {
            if (GetParticle ()) {
                GetParticle ().ChangeMaterial (m_matFix);
                GetParticle ().SetEnable (true);
            }
        } else {
            if (GetParticle ()) {
                GetParticle ().ChangeMaterial (m_matNoFix);
                GetParticle ().SetEnable (true);
            }
        }
    }

    // calling the technician to fix up the spoiled computer
    void OnMouseDown () {
        if (ShopStats.Closed)
        {
            return;
        }
        if (!enabled)
        {
            return;
        }
        if (AutoPlayCheat.m_block)
        {
            return;
        }
        if (m_com.IsSpoiled ()) {
            return;
        }
        // if this function is already called, then just return.
        if (m_called) {
            return;
        }

        m_go = GameObject.FindGameObjectsWithTag ("Technician");
        // Candidates are idle technicians whose local y differs by under 2. For example, a
        // computer at y 3.0 and a technician at y 4.5 differ by 1.5, so that technician qualifies.
        foreach (GameObject g in m_go) {
            if ((Mathf.Abs (this.transform.localPosition.y - g.transform.localPosition.y)) < 2f) {
                Tech t = g.GetComponent<Tech> ();
                if (!t.IsWorkerBusy ()) {
                    m_tmp.Add (t);
                }
            }
        }

        // If no idle technician is nearby, a random technician from the whole scene is used, busy
        // or not, and the computer waits in its queue.
        if (m_tmp.Count == 0) {
            m_tech = m_go [Random.Range (0, m_go.Length)].GetComponent<Tech> ();
        } else {
            m_tech = m_tmp [Random.Range (0, m_tmp.Count)];
        }

        m_tech.AddQ (m_com);
        m_tmp.Clear ();
        m_called = true;
        tutorialClicked = true;
    }

    // check whether the workers are all busy.
    bool IsWorkersBusy () {
        // Returns true when every technician is busy, and also when none exist.
        m_go = GameObject.FindGameObjectsWithTag ("Technician");
        bool busy = true;
        for (int i = 0; i < m_go.Length; i++) {
            if (!m_go [i].GetComponent<Worker> ().IsWorkerBusy ()) {
                busy = false;
            }
        }
        return busy;
    }
}
