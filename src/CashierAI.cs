/*
 * Runs a cashier's animation and state machine. Payments queued through NewCustomerToServe are
 * paid through ShopStats.Profit while in Serve, and the cashier then moves through Thanks and
 * Thanked back to Idle. Each Update first looks for a Thief-tagged object that is stealing; that
 * locks the cashier in Shocked and halts serving until the thief is gone. The current state is a
 * static field, so every cashier instance shares it.
 */
using UnityEngine;
using System.Collections.Generic;
public class CashierAI : MonoBehaviour
{
    /// <summary>
    /// CollectAmount and Tips are parallel queues: index 0 of each belongs to the same customer, so
    /// they are added and removed together.
    /// </summary>
    List<float> CollectAmount;
    List<float> Tips;

    public enum State
    {
        Idle,
        Serve,
        Thanks,
        Thanked,
        Shocked
    }

    public static State currstate;

    // Use this for initialization
    public Animation anim;
    public GameObject register;
	public GameObject smile,shock;
    void Start()
    {
        CollectAmount = new List<float>();
        Tips = new List<float>();
        currstate = State.Idle;
        register = GameObject.FindGameObjectWithTag("Register");
        // Speeds are set by clip name, so these names must match the Animation's clips; Serve
        // plays at four times speed so payments are taken quickly.
        anim["CashierServeState"].speed = 4;
        anim["CashierIdleState"].speed = 1;
        anim["CashierThankState"].speed =  1;
        anim["CashierShockState"].speed = 2;
    }

    // Update is called once per frame
    void Update()
    {
		Thief ();
        ServeCustomer();
    }

    public void NewCustomerToServe (float amt,float tip)
    {
        CollectAmount.Add(amt);
        Tips.Add(tip);
    }
	void Thief(){
		// With no thief in the scene, a Shocked cashier recovers to Idle and swaps the shock face
		// back to the smile.
		if (!ThiefHere ()) {
			if (currstate == State.Shocked) {
				currstate = State.Idle;
				anim.Play ("CashierIdleState");
				smile.SetActive(true);
				shock.SetActive(false);
			}
			return;
		}
		// Only a thief whose ThiefAI reports stealing shocks the cashier; a thief that is present
		// but not stealing leaves the state unchanged.
		if (GameObject.FindGameObjectWithTag ("Thief").GetComponent<ThiefAI>().stealing) {
            if (!anim.IsPlaying("CashierShockState"))
                anim.Play("CashierShockState");
            if (currstate != State.Shocked)
            {
                currstate = State.Shocked;
                smile.SetActive(false);
                shock.SetActive(true);
            }
		}
	}
	bool ThiefHere(){
		return GameObject.FindGameObjectWithTag ("Thief");
	}
    void ServeCustomer()
    {
        // While Shocked, queued payments wait untouched until Thief restores Idle.
        if (currstate == State.Shocked)
            return;
        if (CollectAmount.Count == 0)
        {
            // With the queue empty, the cashier steps from Thanks to Thanked once the serve clip
            // ends, then to Idle once the thank clip ends.
            if (currstate == State.Thanks)
            {
                if (anim.IsPlaying("CashierServeState"))
                    return;
                currstate = State.Thanked;
                if (!anim.IsPlaying("CashierThankState"))
                    anim.Play("CashierThankState");
            }
            else if(currstate == State.Thanked)
            {
                if (!anim.IsPlaying("CashierThankState"))
                {
                    currstate = State.Idle;
                    if (!anim.IsPlaying("CashierIdleState"))
                        anim.Play("CashierIdleState");
                }
            }
            else
            {
                if (!anim.IsPlaying("CashierIdleState"))
                    if (currstate == State.Idle)
                        anim.Play("CashierIdleState");
            }
        }
        else if (CollectAmount.Count > 0)
        {
            if (currstate == State.Idle)
            {
                currstate = State.Serve;
                if (!anim.IsPlaying("CashierServeState"))
                    anim.Play("CashierServeState");
            }
            else if (currstate == State.Serve)
            {
                // Snapshot arrays are read only at index 0, the oldest queued customer.
                float[] a = CollectAmount.ToArray();
                float[] b = Tips.ToArray();
                // While the serve clip plays, only a lone last customer is paid. With more queued,
                // nothing is paid until the clip ends, and then one customer is paid per frame.
                // Example: three queued after the clip ends pays two over two frames, then the
                // third through the final branch, which sets Thanks.
                if (anim.IsPlaying("CashierServeState")) 
                {
                    if (CollectAmount.Count == 1)
                    {
                        GameObject.Find("ShopInfo").GetComponent<ShopStats>().Profit(a[0], register, b[0]);
                        CollectAmount.RemoveAt(0);
                        Tips.RemoveAt(0);
                        currstate = State.Thanks;
                    }
                }
                else  if (CollectAmount.Count>1)
                {
                    GameObject.Find("ShopInfo").GetComponent<ShopStats>().Profit(a[0], register, b[0]);
                    CollectAmount.RemoveAt(0);
                    Tips.RemoveAt(0);
                } 
                else
                {
                    GameObject.Find("ShopInfo").GetComponent<ShopStats>().Profit(a[0], register, b[0]);
                    CollectAmount.RemoveAt(0);
                    Tips.RemoveAt(0);
                    currstate = State.Thanks;
                }
            }
            else if (currstate == State.Thanks) 
            {
                // A customer arriving during Thanks restarts the serve clip only after the
                // previous one finishes.
                if (anim.IsPlaying("CashierServeState"))
                    return;
                if (!anim.IsPlaying("CashierServeState"))
                {
                    currstate = State.Serve;
                    anim.Play("CashierServeState");
                }
            }
            else if (currstate == State.Thanked)
            {
                // Likewise from Thanked, serving resumes only after the thank clip has ended.
                if (!anim.IsPlaying("CashierThankState"))
                {
                    currstate = State.Serve;
                    if (!anim.IsPlaying("CashierServeState"))
                        anim.Play("CashierServeState");
                }
            }
        }
    }
}
