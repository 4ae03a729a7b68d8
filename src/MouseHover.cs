/*
 * Gives a hoverable object a light glow while the pointer is over it. Start picks the hover
 * particle and makes sure a LightGlow exists. The mouse callbacks record whether the pointer is
 * inside, and Update keeps the glow off while the shop is closed or the game is paused.
 */
using UnityEngine;

public class MouseHover : MonoBehaviour {

    LightGlow m_glow;
    ParticleEffect m_p;
    bool m_inside;

	protected virtual void Start () {
        m_glow = GetComponent<LightGlow>();
        ParticleEffect[] pd = GetComponentsInChildren<ParticleEffect>();

        // The first child particle not tagged Explosion or Smoke becomes the hover particle, since
        // Computer uses those two tags for its damage effects.
        foreach (ParticleEffect o in pd)
        {
            if (o.CompareTag("Explosion") || o.CompareTag("Smoke"))
            {
                continue;
            }
            m_p = o;
            break;
        }

        if (!m_glow)
        {
            m_glow = gameObject.AddComponent<LightGlow>();
        }
        if (m_p)
        {
            m_p.SetEnable(false);
        }
	}
	
	void Update () {
        if (ShopStats.Closed || GameController.IsGamePause())
        {
            m_glow.SetEnable(false);
            return;
        }
        // Re-lights the glow after a pause ends or the shop opens while the pointer is still
        // inside, since OnMouseEnter will not fire again.
        if (m_inside) {
            m_glow.SetEnable(true);
        }
    }

    protected virtual void OnMouseEnter() {
        if (!enabled)
        {
            return;
        }
        if (AutoPlayCheat.m_block)
        {
            return;
        }
        // This is recorded before the closed or paused check, so Update can light the glow once
        // play resumes.
        m_inside = true;
        if (ShopStats.Closed || GameController.IsGamePause())
        {
            return;
        }
        m_glow.SetEnable(true);
    }

    void OnMouseExit() {
        if (!enabled)
        {
            return;
        }
        m_inside = false;
        m_glow.SetEnable(false);
        if (m_p)
        {
            m_p.SetEnable(false);
        }
    }

    public LightGlow GetGlow()
    {
        return m_glow;
    }

    public ParticleEffect GetParticle()
    {
        return m_p;
    }
}
