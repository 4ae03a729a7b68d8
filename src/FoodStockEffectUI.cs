/*
 * Flies a UI image toward a target object, fades it out on the way and destroys it on arrival.
 * Start records the starting distance. Each frame moves x and y separately, sets the alpha from
 * the remaining distance and checks for exact arrival.
 */
using UnityEngine;
using UnityEngine.UI;

public class FoodStockEffectUI : MonoBehaviour
{
    public GameObject target;

    /// <summary>
    /// initdis is the straight-line distance at Start and the divisor for the fade; speed is in
    /// units per unscaled second.
    /// </summary>
    float initdis, speed;
    // Start is called before the first frame update
    void Start()
    {
        float x = target.transform.position.x - transform.position.x;
        x *= x;
        float y = target.transform.position.y - transform.position.y;
        y *= y;
        initdis = Mathf.Sqrt(x + y);
        speed = 80;
    }

    // Update is called once per frame
    void Update()
    {
        // Holds still while paused, where the unscaled step below would divide by zero.
        if (Time.timeScale <= 0) return;
        UpdateXposition();
        UpdateYposition();
        // Moving before fading means the alpha reaches zero on the frame the image lands, just
        // before the arrival check.
        UpdateOpacity();
        Destroy();
    }

    void UpdateOpacity()
    {
        float x = target.transform.position.x - transform.position.x;
        x *= x;
        float y = target.transform.position.y - transform.position.y;
        y *= y;
        float dis = Mathf.Sqrt(x + y);
        // Alpha is the fraction of the starting distance still left: halfway there gives 0.5.
        GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,
                                                GetComponent<Image>().color.g,
                                                GetComponent<Image>().color.b,
                                                   dis / initdis);
    }
    /// <summary>
    /// This parameterless method belongs to the class; the call inside, with an argument, resolves
    /// to Unity's Object.Destroy.
    /// </summary>
    void Destroy()
    {
        // Exact equality is reachable because the move methods snap each axis onto the target once
        // it is within one unit.
        if (transform.position.x == target.transform.position.x)
        {
            if (transform.position.y == target.transform.position.y)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Each axis moves on its own. While both still differ, the image travels diagonally at about
    /// 113 units per second (80 times the square root of two), then straight along the remaining
    /// axis.
    /// </summary>
    void UpdateXposition()
    {
        if (transform.position.x < target.transform.position.x)
        {
            if (target.transform.position.x - transform.position.x < 1)
            {
                transform.position = new Vector3(target.transform.position.x,
                                                                            transform.position.y,
                                                                            transform.position.z);
            }
            else
            {
                // Dividing by timeScale undoes the scaling in deltaTime, so the flight keeps
                // real-time pace: at timeScale 2, a 0.016 s real frame reports 0.032 and still
                // moves 0.016 × 80 = 1.28 units.
                transform.position +=
                    new Vector3(Time.deltaTime / Time.timeScale * speed, 0, 0);
            }
        }
        else if (transform.position.x > target.transform.position.x)
        {

            if (transform.position.x - target.transform.position.x < 1)
            {
                transform.position = new Vector3(target.transform.position.x,
                                                                            transform.position.y,
                                                                            transform.position.z);
            }
            else
            {
                transform.position -=
                    new Vector3(Time.deltaTime / Time.timeScale * speed, 0, 0);
            }
        }
    }
    void UpdateYposition()
    {

        if (transform.position.y < target.transform.position.y)
        {
            if (target.transform.position.y - transform.position.y < 1)
            {
                transform.position = new Vector3(transform.position.x,
                                                                            target.transform.position.y,
                                                                            transform.position.z);
            }
            else
            {
                transform.position +=
                    new Vector3(0, Time.deltaTime / Time.timeScale * speed, 0);
            }
        }
        else if (transform.position.y > target.transform.position.y)
        {

            if (transform.position.y - target.transform.position.y < 1)
            {
                transform.position = new Vector3(transform.position.x,
                                                                            target.transform.position.y,
                                                                            transform.position.z);
            }
            else
            {
                transform.position -=
                    new Vector3(0, Time.deltaTime / Time.timeScale * speed, 0);
            }
        }
    }

}
