/*
 * Creates its own AudioSource in Awake and loads m_audio into it at start; Play and Stop do
 * nothing when no clip is assigned.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	private AudioSource m_sound;

	public AudioClip m_audio;
	 
	private void Awake()
	{
		m_sound = gameObject.AddComponent<AudioSource>();
	}

	void Start()
	{
		if (!m_audio)
			return;
		m_sound.clip = m_audio;
	}

	public void Play()
	{
		if (!m_audio)
			return;
		
		m_sound.Play();
	}

	public void Stop()
	{
		if (!m_audio)
			return;

		m_sound.Stop();
	}

	void Update()
	{
	}
}
