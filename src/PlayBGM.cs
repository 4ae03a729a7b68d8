/*
 * Plays random clips from m_audio one after another on the object's AudioSource. Each clip fades
 * in over its first half and fades out near its end. While the current clip is named mainmenubgm,
 * playback is held back for about twenty frames after Start. Nothing advances while the game is
 * paused.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayBGM : MonoBehaviour
{
	private AudioSource m_sound;
	public List<AudioClip> m_audio = new List<AudioClip>();
	float m_wait = 0.0f;

	private float m_main = 1.0f;
	private void Awake()
	{
		m_sound = GetComponent<AudioSource>();
		m_sound.volume = 0f;
	}

	void Start()
	{
		Random.InitState(42);
		m_main = 1.0f;
	}

	void Update()
	{
		if(m_sound.clip.name == "mainmenubgm")
		{
			m_main -= 0.05f;
			if (m_main > 0.0f)
				return;
		}

	    if (!GameController.IsGamePause())
	    {
            if (m_audio.Count == 0)
                return;

            if (!m_sound.isPlaying)
	        {
	            m_sound.clip = m_audio[Random.Range(0, m_audio.Count)];
	            m_sound.Play();
	            m_sound.volume = 0f;
	            m_wait = m_sound.clip.length;
	        }

	        m_wait -= Time.deltaTime;

	        // m_wait counts down from the clip length, and at zero a new random clip starts from
	        // silence. For a 120 s clip, the volume rises 0.01 per frame while more than 60 s
	        // remain, up to m_vol. It then falls 0.005 per frame in the last m_vol × 10 seconds,
	        // which is 6 s at the default 0.6.
	        if (m_wait <= 0.0f)
	        {
	            // Time to change
	            m_sound.clip = m_audio[Random.Range(0, m_audio.Count)];
	            m_sound.Play();
	            m_sound.volume = 0f;
	            m_wait = m_sound.clip.length;
	        }
	        else if (m_wait > m_sound.clip.length / 2.0f)
	        {
	            // if start to run then increase volume untill is exceed normal
	            if (m_sound.volume < PauseAllSound.m_vol)
	            {
					m_sound.volume += 0.01f;
	            }
	        }
	        else if (m_wait <= PauseAllSound.m_vol * 10.0f)
	        {
	            // Decrease the sound volume
				m_sound.volume -= 0.005f;
			}
		}

		
	}
}
