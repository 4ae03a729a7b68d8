using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A worker that handles Trash from a queue, one at a time; the first entry is always the one being
/// worked on.
/// </summary>
public class Cleaner : Worker
{
    private LinkedList<Trash> m_q = new LinkedList<Trash>();

    void Update()
    {
        base.Update();

        //Auto cleaning mode activated if queue is empty
        if (m_q.Count == 0)
            AutoAddQ();

        ClearQ();
    }

    /*
     * Add trash in queue
     */
    public void AddQ(Trash t)
    {
        //Add trash in the back of holder queue
        m_q.AddLast(t);
    }

    /*
     * Work on the queue of trash
     * A worker cleans one piece of trash at a time
    */
    void ClearQ()
    {
        //If no trash in queue, break
        if (m_q.Count == 0)
            return;

        //Get trash in front of queue
        Trash tmp = m_q.First.Value;

        /*
         * Remove trash that is gone or already cleaned from the queue
        */
        if (tmp == null || tmp.IsCleaned())
        {
            m_q.RemoveFirst();
            return;
        }
        //Cleaner is not cleaning, call worker to this direction 
        if (!m_busy && !tmp.IsCleaning())
        {
            CallWorker(tmp.gameObject);
            tmp.SetCleaning(true);
        }
        else if (m_busy)
        {
            //If Cleaner reaches the Trash, Clean it 
            if (Work())
            {
                //Trash is cleaned
                tmp.SetCleaned(true);

                //Update surrounding nearby trash, only works when the cleaner is level 3
                if (m_level == 3 && !tmp.IsSurrounding())
                    UpdateSurroundings();
            }
        }
        else
        {
            m_q.RemoveFirst();
        }


    }
    void AutoAddQ()
    {
        //Auto add trash to queue
        //Only works when cleaner is level 2 or higher
        if (m_level > 1)
        {
            GameObject[] go = GameObject.FindGameObjectsWithTag("Trash");
            if (go.Length == 0)
                return;
            Trash tmp = go[Random.Range(0, go.Length)].GetComponent<Trash>();

            //Do not put in the queue if the trash is already under maintain
            if (!tmp.IsCleaning() && !tmp.IsCleaned())
                m_q.AddFirst(tmp);
        }
    }
    /// <summary>
    /// Looks within a radius of 1 around the Cleaner, which is standing at the Trash it just
    /// cleaned.
    /// </summary>
    void UpdateSurroundings()
    {
        //Lookup trash close to the cleaned trash
        Collider[] surroundingTrash = Physics.OverlapSphere(transform.position, 1.0f);
        for (int i = 0; i < surroundingTrash.Length; i++)
        {
            if (surroundingTrash[i].tag == "Trash")
            {
                Trash tmp = surroundingTrash[i].gameObject.GetComponent<Trash>();

                //Do not add the Trash in queue if it is surrounding because the Cleaner has cleaned it already
                //Or the Trash is being cleaned by other Cleaner
                if (!tmp.IsCleaning() && !tmp.IsCleaned())
                {
                    tmp.SetIsSurrounding(true);
                    // AddFirst puts nearby Trash ahead of items the player queued.
                    m_q.AddFirst(tmp);
                }
            }
        }

    }
}
