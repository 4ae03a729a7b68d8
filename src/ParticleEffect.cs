/*
 * Starts the particle system playing at start but with emission off, so SetEnable only controls
 * whether new particles appear. ChangeMaterial swaps the renderer's material, and IsEnabled
 * reports the emission state.
 */
using UnityEngine;

public class ParticleEffect : MonoBehaviour
{
	ParticleSystem m_part;
	
	private void Awake()
	{
		m_part = GetComponent<ParticleSystem>();
	}
	
	// Use this for initialization
	void Start ()
	{
		m_part.Play();
		// The emission module is a struct handle onto the live system, so setting enabled on this
		// local copy still changes the system.
		var emission = m_part.emission;
		emission.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void SetEnable(bool bull)
	{
		if (bull)
		{
			var emission = m_part.emission;
			emission.enabled = true;
		}
		else
		{
			var emission = m_part.emission;
			emission.enabled = false;
		}
	}

	public void ChangeMaterial(Material mat)
	{
		gameObject.GetComponent<ParticleSystemRenderer>().material = mat;
	}
	
	public bool IsEnabled()
	{
		return m_part.emission.enabled;
	}
}
