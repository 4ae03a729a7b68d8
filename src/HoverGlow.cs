/*
 * Turns the sibling LightGlow on while the mouse is over this object's collider, unless the shop
 * is closed; leaving the object turns it off.
 */
using UnityEngine;

public class HoverGlow : MonoBehaviour
{
	private LightGlow m_glow;

	// Use this for initialization
	void Start ()
	{
		m_glow = GetComponent<LightGlow>();
	}
	
	private void OnMouseEnter()
	{
		if (ShopStats.Closed)
		{
			return;
		}
		
		m_glow.SetEnable(true);
	}

	private void OnMouseExit()
	{
		m_glow.SetEnable(false);
	}
}
