/*
 * Waiter counterpart of the technician queue, holding dining sets instead of computers. Update
 * runs the base worker logic and tops up an empty queue at level 2 and above. ClearQ either sends
 * the waiter to the head set or keeps working it until Work reports completion, which clears the
 * set's serving and waiting flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Waiter : Worker {
    LinkedList<Serving> m_q = new LinkedList<Serving> ();

    public Waiter () {}

    void Update () {
        base.Update ();
        if (m_q.Count == 0) {
            AutoAddQ ();
        }
        ClearQ ();
    }

    public void AddQ (Serving t) {
        m_q.AddLast (t);
    }

    void ClearQ () {
        if (m_q.Count == 0) {
            return;
        }
        Serving val = m_q.First.Value;
        if (!val) {
            m_q.RemoveFirst ();
            return;
        }

        if (m_busy) {
            if (Work ()) {
                val.SetIsServing (false);
                val.SetIsWaiting (false);
                m_q.RemoveFirst ();

                // Sets queued by the surroundings scan are flagged, so finishing one does not
                // start another scan. Only level 3 waiters scan.
                if (!val.IsSurrounding () && m_level == 3) {
                    UpdateSurroundings ();
                }
            }
        } else {
            // A set already being served by another waiter, or no longer waiting, is dropped;
            // there is no click flag to re-arm.
            if (!m_busy && !val.IsServing () && val.IsWaiting ()) {
                CallWorker (val.gameObject);
                val.SetIsServing (true);
            } else {
                m_q.RemoveFirst ();
            }
        }
    }

    void AutoAddQ () {
        if (m_level <= 1) {
            return;
        }

        // Picks one of the three dining tiers with equal chance and tries a single random set from
        // it.
        int rand = Random.Range (0, 3);

        switch (rand) {
            case 0:
                GameObject[] best = GameObject.FindGameObjectsWithTag ("BestDineSet");
                if (best.Length == 0) {
                    return;
                }
                Serving bestSet = best[Random.Range(0, best.Length)].GetComponent<Serving> ();
                if (!bestSet.IsServing () && bestSet.IsWaiting ()) { 
                    m_q.AddFirst (bestSet);
                }
                break;
            case 1:
                GameObject[] avg = GameObject.FindGameObjectsWithTag ("AvgDineSet");
                if (avg.Length == 0) {
                    return;
                }
                Serving avgSet = avg[Random.Range(0, avg.Length)].GetComponent<Serving> ();
                if (!avgSet.IsServing () && avgSet.IsWaiting ()) { 
                    m_q.AddFirst (avgSet);
                }
                break;
            case 2:
                GameObject[] poor = GameObject.FindGameObjectsWithTag ("PoorDineSet");
                if (poor.Length == 0) {
                    return;
                }
                Serving poorSet = poor[Random.Range(0, poor.Length)].GetComponent<Serving> ();
                if (!poorSet.IsServing () && poorSet.IsWaiting ()) { 
                    m_q.AddFirst (poorSet);
                }
                break; 
        }
    }

    void UpdateSurroundings () {
        Vector3 pos = transform.position;
        // Every dining set within 2 units of the waiter that is waiting and unserved goes to the
        // front of the queue, so the last one found is handled first.
        float radius = 2;

        Collider[] hitColliders = Physics.OverlapSphere (pos, radius);

        foreach (Collider c in hitColliders) {
            if (c.tag == "BestDineSet" || c.tag == "AvgDineSet" || c.tag == "PoorDineSet") {
                Serving s = c.gameObject.GetComponent<Serving>();
                if (!s.IsServing () && s.IsWaiting ()) {
                    s.SetIsSurrounding (true);
                    m_q.AddFirst (s);
                }
            }
        }

    }
}
