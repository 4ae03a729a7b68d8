/*
 * Grows the object by real elapsed time each frame, dividing out the time scale. It fades the
 * Image once scale passes 0.5 and destroys the object past 1.2, freezing while paused.
 */
using UnityEngine;
using UnityEngine.UI;
public class CafeAchievementEffect : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        float time = (Time.timeScale>0)? (Time.deltaTime /Time.timeScale) : 0;
        transform.localScale += new Vector3(time,time,time);
        if (transform.localScale.x > 0.5f)
        {
            Image image = GetComponent<Image>();
            image.color -= new Color(0, 0, 0, time);
        }

        if (transform.localScale.x > 1.2f && transform.localScale.y > 1.2f )
            Destroy(gameObject);
	}
}
