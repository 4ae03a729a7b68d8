/*
 * Flies a coin image toward a target object and removes it on arrival. Start records the starting
 * straight-line distance. On each unpaused frame, x and y move separately by a fixed step, and
 * opacity is set to the fraction of that distance still left. The object is destroyed once both
 * axes equal the target's. The target's position is read every frame, so a moving target is
 * followed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinUIEffect : MonoBehaviour {

    public GameObject target;
    /// <summary>
    /// Straight-line distance in x and y to the target at Start, used as the denominator for
    /// opacity.
    /// </summary>
    float initdis;
    float speed;

    // Use this for initialization
    void Start () {
        float x = target.transform.position.x - transform.position.x;
        x *= x;
        float y = target.transform.position.y - transform.position.y;
        y *= y;
        initdis = Mathf.Sqrt(x + y);
        // Units per real second along each axis.
        speed = 100;
    }
	
	// Update is called once per frame
	void Update () {
        // While the game is paused, the coin does not move, fade or disappear.
        if (GameController.IsGamePause())
            return;
        UpdateXposition();
        UpdateYposition();
        UpdateOpacity();
        Destroy();
    }

    void UpdateOpacity()
    {
        float x = target.transform.position.x - transform.position.x;
        x *= x;
        float y = target.transform.position.y - transform.position.y;
        y *= y;
        float disfromTarget = Mathf.Sqrt(x + y);
        // With initdis at 200 and 50 units left, alpha becomes 50 / 200 = 0.25, so the coin fades
        // as it nears the target; z plays no part in either distance.
        GetComponent<RawImage>().color = new Color(GetComponent<RawImage>().color.r,
                                                    GetComponent<RawImage>().color.g,
                                                    GetComponent<RawImage>().color.b,
                                                    (disfromTarget / initdis));
    }

    void Destroy()
    {
        // Exact equality works because each axis snaps to the target's value once within one unit
        // or one step.
        if (transform.position.x == target.transform.position.x)
        {
            if(transform.position.y == target.transform.position.y)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Each axis moves separately, so paths run diagonally first and then straight. Snapping within
    /// one unit, or one step when a step is longer, stops overshoot and jitter.
    /// </summary>
    void UpdateXposition()
    {
        if(transform.position.x < target.transform.position.x)
        {
            // Dividing by timeScale undoes Unity's scaling of deltaTime, so the coin keeps the
            // same pace at any game speed. For a real frame of 0.02 s the step is 2 units, and a
            // gap under 2 snaps straight to the target.
            if(target.transform.position.x - transform.position.x < Mathf.Max(1f, Time.deltaTime / Time.timeScale * speed))
            {
                transform.position = new Vector3(target.transform.position.x, transform.position.y, transform.position.z) ;
            }
            else
            {
                // No step is taken while timeScale is zero.
                if (Time.timeScale > 0)
                    transform.position += new Vector3((Time.deltaTime / Time.timeScale) * speed, 0, 0);
            }
        }
        else if(transform.position.x > target.transform.position.x)
        {
             // Mirror of the branch above, for a coin to the right of the target.
             if (transform.position.x - target.transform.position.x < Mathf.Max(1f, Time.deltaTime / Time.timeScale * speed))
            {
                transform.position = new Vector3(target.transform.position.x, transform.position.y, transform.position.z);
            }
            else
            {
                if (Time.timeScale > 0)
                    transform.position -= new Vector3((Time.deltaTime / Time.timeScale) * speed, 0, 0);
            }
        }
    }
    void UpdateYposition()
    {
        if (transform.position.y < target.transform.position.y)
        {
            if (target.transform.position.y - transform.position.y < Mathf.Max(1f, Time.deltaTime / Time.timeScale * speed))
            {
                transform.position = new Vector3(transform.position.x ,target.transform.position.y, transform.position.z);
            }
            else
            {
                if (Time.timeScale > 0)
                    transform.position += new Vector3( 0,(Time.deltaTime / Time.timeScale) * speed, 0);
            }
        }
        else if (transform.position.y > target.transform.position.y)
        {
            if (transform.position.y - target.transform.position.y < Mathf.Max(1f, Time.deltaTime / Time.timeScale * speed))
            {
                transform.position = new Vector3(transform.position.x, target.transform.position.y, transform.position.z);
            }
            else
            {
                if (Time.timeScale > 0)
                    transform.position -= new Vector3(0, (Time.deltaTime / Time.timeScale) * speed, 0);
            }
        }
    }
}
