using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hovering shows a table's serve state, and clicking it queues the table's Serving on a Waiter.
/// </summary>
public class MouseOverTable : MouseHover
{

    private GameObject[] m_go;
    private Waiter m_waiter;
    private Serving m_ser;

    private Material m_matServe;
    private Material m_matNoServe;

    private List<Waiter> m_tmp = new List<Waiter>();

    void Awake()
    {
        // Resources.Load needs these materials under a Resources folder at Particles/Serve and
        // Particles/NoServe.
        m_matServe = (Material)Resources.Load("Particles/Serve");
        m_matNoServe = (Material)Resources.Load("Particles/NoServe");
    }

    void Start()
    {
        base.Start();
        m_go = GameObject.FindGameObjectsWithTag("Waiter");
        m_ser = GetComponentInParent<Serving>();
    }
    void Update()
    {
    }
    void OnMouseEnter()
    {
        //Do not appear if closed
        if (ShopStats.Closed)
            return;

        if (!enabled)
            return;

        base.OnMouseEnter();

        //Cannot click if under autoplay
        if (AutoPlayCheat.m_block)
            return;

        //Toggle table information based on status
        if (m_ser.IsWaiting())
        {
            if (GetParticle())
            {
                GetParticle().ChangeMaterial(m_matServe);
                GetParticle().SetEnable(true);
            }
        }
        else
        {
            if (GetParticle())
            {
                GetParticle().ChangeMaterial(m_matNoServe);
                GetParticle().SetEnable(true);
            }
            GetGlow().SetEnable(false);
        }
    }
    public bool CheckIsServing()
    {
        return m_ser.IsServing();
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

        //Only serve if the table is not being served
        if (m_ser.IsServing())
            return;

        //Update gameObject list of Waiters
        m_go = GameObject.FindGameObjectsWithTag("Waiter");

        //Find Waiters that are in the same level as the table
        foreach (GameObject go in m_go)
        {
            //Same level if y positions are the same
            if (Mathf.Abs(this.transform.localPosition.y - go.transform.localPosition.y) < 2.0f)
            {
                Waiter tmpWait = go.GetComponent<Waiter>();

                //Only add to the list if the Waiter in the same level is not busy
                if (!tmpWait.IsWorkerBusy())
                {
                    m_tmp.Add(tmpWait);
                }
            }
        }

        //Assign a random Waiter if there is none in the same layer
        if (m_tmp.Count == 0)
        {
            m_waiter = m_go[Random.Range(0, m_go.Length)].GetComponent<Waiter>();
        }
        else
        {
            //Get a random waiter in the same layer that is not busy
            m_waiter = m_tmp[Random.Range(0, m_tmp.Count)];
        }

        /*
         * Final step is to assign the Waiter to the table
         * With no free Waiter in the same layer, assign the table to the first Waiter that is not currently busy
         * If none is free, add the table to the last Waiter and it will Q
         */

        for (int i = 0; i < m_go.Length && m_tmp.Count == 0; i++)
        {
            m_waiter = m_go[i].GetComponent<Waiter>();
            if (!m_waiter.IsWorkerBusy())
            {
                m_waiter.AddQ(m_ser);//Add to the server queue
                return;
            }
        }
        m_waiter.AddQ(m_ser);//Add to the server queue
        // The early return above comes only with no same-storey candidate, so the list is empty
        // for the next click either way.
        m_tmp.Clear();



    }
    bool IsWorkersBusy()
    {
        //Update Waiter list
        m_go = GameObject.FindGameObjectsWithTag("Waiter");
        for (int i = 0; i < m_go.Length; i++)
        {
            if (!m_go[i].GetComponent<Worker>().IsWorkerBusy())
                return false;
        }
        return true;
    }
}
