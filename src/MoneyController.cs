/*
 * Animates the money display: the amount text blinks, the coin icon pulses, and coin popups spawn
 * in a paced stream. Other code drives it through the static fields and methods, which start
 * timers that Update counts down.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyController : MonoBehaviour
{
    public Text MoneyText;
    Vector3 MoneySize;
    public static float MoneyEffectEnd;
    public static float MoneyEffectTime;
    /// <summary>
    /// True shows the blinking text green and false shows it red; of the methods here, only
    /// MoneyStartNegativeEffect sets it.
    /// </summary>
    public static bool togglecol;
    /// <summary>
    /// Popups still to spawn, capped at ten when drained.
    /// </summary>
    public static int MoneyEarn;
    public static float MoneyEarnTime;
    public static float MoneyEarnTimeEnd;
    public GameObject MoneyEffectUI;
    public RawImage Coin;
    public static float CoinEffectEnd;
    public static float CoinEffectTime;
    // Start is called before the first frame update
    void Start()
    {
        CoinEffectEnd = MoneyEffectEnd = 1f;
        MoneyEffectTime = 0;
        MoneySize = MoneyText.transform.localScale;
        MoneyEarn = 0;
        MoneyEarnTime = 0;
        MoneyEarnTimeEnd = .2f;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateMoneyEffect();
        UpdateCoinEffect();
        UpdateMoneyAdded();
    }

    public static void MoneyStartNegativeEffect()
    {
        MoneyStartMoneyEffect();
        togglecol = false;
    }
    /// <summary>
    /// Both effects run for one second, using the end values set in Start.
    /// </summary>
    public static void MoneyStartMoneyEffect()
    {
        MoneyEffectTime = MoneyEffectEnd;
        CoinEffectTime = CoinEffectEnd;
    }
    void UpdateCoinEffect()
    {
        if (CoinEffectTime > 0)
        {
            // Grows by deltaTime on each axis and snaps back to one at 1.4, a pulse of about 0.4 s
            // of game time that repeats until the timer runs out.
            if (Coin.transform.localScale.x >= 1.4f)
            {
                Coin.transform.localScale = Vector3.one;
            }
            else
            {
                Coin.transform.localScale += new Vector3(Time.deltaTime, Time.deltaTime,
                                                Time.deltaTime);
            }
            CoinEffectTime -= Time.deltaTime;
        }
        else Coin.transform.localScale = Vector3.one;
    }
    void UpdateMoneyEffect()
    {
        if (MoneyEffectTime > 0)
        {
            MoneyText.GetComponent<Text>().color = togglecol ? Color.green : Color.red;

            MoneyEffectTime -= Time.deltaTime;
            // Switching the scale between zero and its stored size each frame makes the text blink
            // at frame rate.
            if (MoneyText.transform.localScale.x > 0)
            {
                MoneyText.transform.localScale = Vector3.zero;
            }
            else
            {
                MoneyText.transform.localScale = MoneySize;
            }
        }
        else
        {
            MoneyText.transform.localScale = MoneySize;
            // Outside the effect, the text is red while money is below zero.
            if (ShopStats.OverallInfo.Money >= 0) MoneyText.GetComponent<Text>().color = Color.white;
            else MoneyText.GetComponent<Text>().color = Color.red;
        }
    }

    void UpdateMoneyAdded()
    {
        if (MoneyEarn > 0)
        {
            if (MoneyEarn > 10)
            {
                MoneyEarn = 10;
            }
            if (MoneyEarnTime <= 0)
            {
                // Each popup is a clone of MoneyEffectUI, placed under the template's parent and
                // activated. At one per 0.2 unscaled seconds, a capped queue of ten drains in
                // about two seconds.
                var obj = Instantiate(MoneyEffectUI, MoneyEffectUI.transform.parent.transform);
                obj.SetActive(true);
                MoneyEarnTime = MoneyEarnTimeEnd;
                MoneyEarn -= 1;
            }
            else
            {
                MoneyEarnTime -= (Time.timeScale > 0 ? Time.deltaTime / Time.timeScale : 0);
            }
        }

        else if (MoneyEarnTime != 0) MoneyEarnTime = 0;
    }
}
