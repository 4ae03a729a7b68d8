using UnityEngine;

/// <summary>
/// Countdown from m_range. It only runs after StartTimer and goes below zero unless stopped.
/// </summary>
public class Timer : MonoBehaviour 
{
	public float m_time; //Current time
	public float m_range;//Time interval between 0 and m_range
	private bool m_start;//True when start
	
	void Awake()
	{
		m_range = 10.0f;

	}
	void Start () 
	{
		m_time = m_range;
		m_start = false;
	}
	void Update () 
	{
		if (m_start)
			m_time -= Time.deltaTime;
	}
	
	public void StartTimer()//Start timer count down from m_range - 0
	{
		m_start = true;
	}
	public void StopTimer()//Stop timer from counting down from m_range - 0
	{
		m_start = false;
	}
	public void ResetTimer()//Reset timer to m_range 
	{
		m_time = m_range;
	}
	public bool TimerEnd()//Check timer if it reaches 0
	{
		// The test is strictly below zero, so m_time == 0 does not count as ended yet.
		if(m_time < 0)
			return true;
		return false;
	}
	public void SetRange(float time)
	{
		m_range = time;
		m_time = m_range;
	}


}
