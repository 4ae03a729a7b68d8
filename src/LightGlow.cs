/*
 * Wraps the object's Light: Awake switches it off, and SetEnable turns it on or off.
 */
using UnityEngine;

public class LightGlow : MonoBehaviour
{
	public Light m_light;

	void Awake()
	{
		m_light = GetComponent<Light>();
		m_light.enabled = false;
	}

	public void SetEnable(bool bull)
	{
		m_light.enabled = bull;
	}
}
