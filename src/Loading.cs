/*
 * Drives a loading screen. A coroutine starts an async scene load, or any AsyncOperation the
 * caller supplies, and stores it in m_async. Once StartingLoadingBar has set m_loading, Update
 * copies that operation's progress into the fill bar and the percentage label every frame. Awake
 * finds the UI elements by object name, so they must already be in the scene at that point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Loading : MonoBehaviour
{
	private AsyncOperation m_async;
	private bool m_loading;
	private Image m_bar;
	private Image m_background;
	private Text m_progress;
	
	private void Awake()
	{
		m_async = null;
		m_loading = false;
		m_bar = GameObject.Find("BarFull").GetComponent<Image>();
		m_background = GameObject.Find("LoadingScreen").GetComponent<Image>();
		m_progress = GameObject.Find("Progress").GetComponent<Text>();
	}

	private void Update()
	{
		DisplayLoadingBar();
	}

	public IEnumerator LoadLevel(string levelName)
	{
		m_async = SceneManager.LoadSceneAsync(levelName);
		yield return m_async;
	}

	public delegate AsyncOperation MemFun();
	public IEnumerator SomeHandler(MemFun fun)
	{
		m_async = fun();
		yield return m_async;
	}
	
	public float GetProgress()
	{
		return m_async.progress;
	}

	public void StartingLoadingBar()
	{
		if (m_background)
			m_background.enabled = true;
		if (m_progress)
			m_progress.enabled = true;
		m_loading = true;
		m_bar.enabled = true;
		GameObject.Find("Bar").GetComponent<Image>().enabled = true;
	}

	public void DisplayLoadingBar()
	{
		if(m_loading)
		{
			// load the bar
			m_bar.fillAmount = m_async.progress;
			float percentage = m_async.progress * 100;
			// A progress of 0.456 shows as "45%", because the int cast drops the fraction rather
			// than rounding.
			m_progress.text = (int)percentage + "%";
		}
	}
}
