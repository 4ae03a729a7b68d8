/*
 * Keeps one shared volume level and applies it to every AudioSource at start. Each frame it pauses
 * or resumes all sources except those tagged ButtonEffects, following GameController.GamePause.
 * SetVolume sets the volume of either the BGM-tagged sources or all the others.
 */
using UnityEngine;

public class PauseAllSound : MonoBehaviour
{
	public static float m_vol = 0.60f;
	// Use this for initializatio
	void Start ()
	{
		AudioSource[] list = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		for (int i = 0; i < list.Length; ++i)
			list[i].volume = m_vol;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(GameController.GamePause)
		{
			AudioSource[] list = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			for (int i = 0; i < list.Length; ++i)
			{
				if (list[i].gameObject.tag == "ButtonEffects")
					continue;
				list[i].Pause();
			}
		}
		else
		{
			AudioSource[] list = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
			for (int i = 0; i < list.Length; ++i)
			{
				if (list[i].gameObject.tag == "ButtonEffects")
					continue;
				list[i].UnPause();
			}
		}
	}
	
	public static void SetVolume(bool isBGM, int volLvl, int noOfSeg)
	{
		// The volume is the level's share of the segments: level 3 of 5 segments gives 0.2 × 3 =
		// 0.6. m_vol takes the new value whichever group is being set, and PlayBGM reads it as its
		// fade target.
		float vol = (1.0f / noOfSeg) * volLvl;
		m_vol = vol;
		if (volLvl == 0)
			vol = 0f;

		AudioSource[] list = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
		for (int i = 0; i < list.Length; ++i)
		{
			if (isBGM)
			{
				if(list[i].gameObject.tag == "BGM")
					list[i].volume = vol;
			}
			else
			{
				if (list[i].gameObject.tag != "BGM")
					list[i].volume = vol;
			}
		}
	}
}
