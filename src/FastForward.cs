/*
 * Sets the global Time.timeScale to 1, 2, 3, 4 or 5, which scales every deltaTime-based update.
 * Each call replaces the previous value.
 */
using UnityEngine;

public class FastForward : MonoBehaviour {

	// Use this for initialization
	public FastForward () 
	{
	
	}
	
    public void SetDefaultSpeed()
    {
        Time.timeScale = 1f;
    }

    public void SetFastSpeed2x()
    {
        Time.timeScale = 2f;
    }

    public void SetFastSpeed3x()
    {
        Time.timeScale = 3f;
    }

    public void SetFastSpeed4x()
    {
        Time.timeScale = 4f;
    }

    public void SetFastSpeed5x()
    {
        Time.timeScale = 5f;
    }
}
