/*
 * Technician that works through its own queue of computers, one at a time. Each frame, Update runs
 * the base worker logic, lets a technician of level 2 or higher queue a bursting computer itself
 * when the queue is empty, and calls ClearQ to dispatch to or keep working on the head entry. A
 * finished fix restores condition according to level, and a level 3 technician then queues
 * bursting computers close by.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tech : Worker {

    /// <summary>
    /// This field is static, so it totals the fixes of all technicians together.
    /// </summary>
    public static int m_noOfFix = 0;
    LinkedList<Computer> m_q = new LinkedList<Computer> ();

    public Tech () {}

    void Update () {
        base.Update ();
        if (m_q.Count == 0) {
            AutoAddQ ();
        }
        ClearQ ();
    }

    public void AddQ (Computer t) {
        m_q.AddLast (t);
    }

    void ClearQ () {
        if (m_q.Count == 0) {
            return;
        }

        // A destroyed computer compares as null under Unity's object equality and is simply
        // dropped.
        Computer val = m_q.First.Value;
        if (!val) {
            m_q.RemoveFirst ();
            return;
        }

        if (m_busy) {
            // Work is called every frame while busy and returns true only on the frame the job
            // ends. It has already raised experience by then, so a level 1 technician whose fourth
            // fix levels it up applies FixCondition(2), a full repair.
            if (Work ()) {
                m_noOfFix++;
                val.SetIsFixing (false);
                m_q.RemoveFirst ();
                val.FixCondition (m_level);

                if (!val.IsSurrounding () && m_level == 3) {
                    UpdateSurroundings ();
                }
            }
        } else {
            // A computer being fixed by someone else or occupied by a present user is dropped
            // rather than waited on; its click is re-armed so the player can call again.
            if (!m_busy && !val.IsFixing () && val.IsAvailableToFix ())
            {
                CallWorker(val.gameObject);
                // Marking the computer as fixing also marks its furniture occupied, so another
                // technician that reaches it at the head of its own queue drops it.
                val.SetIsFixing(true);
            }
            // if the computer that the technician is going to fix is being busy...
            else
            {
                m_q.RemoveFirst();
                val.GetComponentInChildren<MouseHoverOnCom>().m_called = false;
            }
        }
    }

    void AutoAddQ () {
        if (m_level <= 1) {
            return;
        }

        // Each of the three tiers is picked with equal chance, since the int Random.Range excludes
        // 3. One random set is tried and put at the front only if it is bursting, free and not
        // being fixed.
        int rand = Random.Range (0, 3);

        switch (rand) {
            case 0:
                GameObject[] best = GameObject.FindGameObjectsWithTag ("BestComSet");
                if (best.Length == 0) {
                    return;
                }
                Computer bestCom = best [Random.Range (0, best.Length)].GetComponent<Computer> ();
                if (!bestCom.IsFixing () && bestCom.IsAvailableToFix() && bestCom.IsBursting()) {
                    m_q.AddFirst (bestCom);
                }
                break;
            case 1:
                GameObject[] avg = GameObject.FindGameObjectsWithTag ("AvgComSet");
                if (avg.Length == 0) {
                    return;
                }
                Computer avgCom = avg [Random.Range (0, avg.Length)].GetComponent<Computer> ();
                if (!avgCom.IsFixing () && avgCom.IsAvailableToFix () && avgCom.IsBursting ()) {
                    m_q.AddFirst (avgCom);
                }
                break;
            case 2:
                GameObject[] poor = GameObject.FindGameObjectsWithTag ("PoorComSet");
                if (poor.Length == 0) {
                    return;
                }
                Computer poorCom = poor [Random.Range (0, poor.Length)].GetComponent<Computer> ();
                if (!poorCom.IsFixing () && poorCom.IsAvailableToFix () && poorCom.IsBursting ()) {
                    m_q.AddFirst (poorCom);
                }
                break; 
        }
    }

    void UpdateSurroundings () {
        Vector3 pos = this.transform.position;
        float radius = 2;

        Collider[] hitColliders = Physics.OverlapSphere (pos, radius);

        foreach (Collider c in hitColliders) {

            if (c.tag == "BestComSet" || c.tag == "AvgComSet" || c.tag == "PoorComSet") {
                Computer cp = c.gameObject.GetComponent<Computer> ();
                if (!cp.IsFixing () && cp.IsAvailableToFix() && cp.IsBursting()) {
                    cp.SetIsSurrounding (true);
                    m_q.AddFirst (cp);
                }
            }
        }
    }
}
