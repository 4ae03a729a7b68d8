/*
 * Floating amount text that drifts up or down at ten units per second, fades out and destroys
 * itself once TimeEnd seconds have passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyUIEffect : MonoBehaviour
{
    public bool Up;
    float TimeEnd;
    float TimeNow;
    float Speed;
    void Start()
    {
        TimeEnd = 2.5f;
        Speed = 10;
    }

    // Update is called once per frame
    void Update()
    {
        TimeNow += Time.deltaTime;

        GetComponent<RectTransform>().transform.position += Up ? new Vector3(0, Time.deltaTime * Speed, 0) :
                                                                            new Vector3(0, -Time.deltaTime * Speed, 0);
        var color = GetComponent<Text>().color;
        // Alpha falls by 1/TimeEnd per second, so text that starts opaque reaches zero as it is
        // destroyed.
        color.a -= Time.deltaTime / TimeEnd;
        GetComponent<Text>().color = color;
        if (TimeNow > TimeEnd)
        {
            Destroy(gameObject);
        }
    }

    public void UpdateMinusText(double cost)
    {
        Up = false;
        // The C format writes the amount as currency in the current culture.
        GetComponent<Text>().text = "-" + cost.ToString("C");
        GetComponent<Text>().color = Color.red;
        TimeEnd = 3;
    }
    public void UpdateAddText(double income)
    {
        Up = true;
        GetComponent<Text>().text = "+" + income.ToString("C");
        GetComponent<Text>().color = Color.green;
    }
}
