/*
 * Shows a worker's level display while the pointer is over the worker. It is placed at the mouse
 * position on entry, hidden during pauses, and shown again afterwards while the pointer is still
 * inside.
 */
using UnityEngine;

public class MouseHoverOnWorker : MonoBehaviour {

    WorkerLevelUI m_ui;
    bool m_inside;

    void Awake()
    {
        m_ui = GetComponentInChildren<WorkerLevelUI>();
        m_inside = false;
    }

	void Start () {
	
    }
	
	void Update ()
    {
        if (GameController.IsGamePause())
        {
            m_ui.SetEnable(false);
            return;
        }
        if (m_inside)
        {
            m_ui.SetEnable(true);
        }
	}

    void OnMouseEnter()
    {
        if (AutoPlayCheat.m_block)
        {
            return;
        }
        m_inside = true;

        // Update hides the display only for a pause; the closed-shop check applies just on entry.
        if (ShopStats.Closed || GameController.IsGamePause())
        {
            return;
        }
        m_ui.SetEnable(true);
        m_ui.SetPosition(Input.mousePosition);
    }

    void OnMouseExit()
    {
        if (!enabled)
        {
            return;
        }
        m_ui.SetEnable(false);
        m_inside = false;
    }
}
