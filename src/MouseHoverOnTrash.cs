using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends clicked Trash to a Cleaner, preferring one on the same storey.
/// </summary>
public class MouseHoverOnTrash : MouseHover
{
    private GameObject[] m_go;
    private Cleaner m_cleaner;
    private Trash m_trash;
    private List<Cleaner> m_tmp = new List<Cleaner>();

    void Awake()
    {
    }

    void Start()
    {
        base.Start();
        m_go = GameObject.FindGameObjectsWithTag("Cleaner");
        m_trash = GetComponent<Trash>();
    }
    void Update()
    {
    }
    void OnMouseEnter()
    {
        if (!enabled)
            return;
        //Do not appear if the Trash is cleaned
        if (m_trash.IsCleaned())
            return;

        base.OnMouseEnter();
    }
    void OnMouseDown()
    {
        if (ShopStats.Closed)
            return; //Cannot click through opacity planes if store is closed

        if (!enabled)
            return;

        //Cannot click if under autoplay
        if (AutoPlayCheat.m_block)
            return;

        //Do not do anything if the Trash is cleaned
        if (m_trash.IsCleaned())
            return;

        //Update gameObject list of Cleaners
        m_go = GameObject.FindGameObjectsWithTag("Cleaner");

        //Find Cleaners that are in the same level as the trash
        m_tmp.Clear();
        foreach (GameObject go in m_go)
        {
            //Same level if y positions are the same
            if (Mathf.Abs(this.transform.localPosition.y - go.transform.localPosition.y) < 2.0f)
            {
                m_tmp.Add(go.GetComponent<Cleaner>());
            }
        }
        //If no Cleaner is in the same layer as thr Trash, find a random Cleaner
        if (m_tmp.Count == 0)
        {
            // With no Cleaners at all, Random.Range(0, 0) returns 0 and indexing the empty array
            // fails.
            m_cleaner = m_go[Random.Range(0, m_go.Length)].GetComponent<Cleaner>();
        }
        else
        {
            //Get a random Cleaner that is in the same layer
            m_cleaner = m_tmp[Random.Range(0, m_tmp.Count)];
        }

        //Add Cleaner to the Trash queue
        m_cleaner.AddQ(m_trash);
    }
    bool IsWorkersBusy()
    {
        //Update Cleaner list
        m_go = GameObject.FindGameObjectsWithTag("Cleaner");
        for (int i = 0; i < m_go.Length; i++)
        {
            if (!m_go[i].GetComponent<Worker>().IsWorkerBusy())
                return false;
        }
        return true;
    }
}
