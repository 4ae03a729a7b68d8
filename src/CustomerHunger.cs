/*
 * Decides whether a customer leaves or moves to a table to eat, working through the
 * CustomerInformation on the same object. Leave releases the current furniture when the customer
 * is flagged to leave. FindSeat calls Leave first; otherwise it swaps the customer's destination
 * for a free table seat and queues the customer to eat.
 */
using UnityEngine;

public class CustomerHunger : MonoBehaviour {
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// True exactly when Info.LeaveShop is already set, and no other value is read.
    /// </summary>
    bool IsHungerTooLow()
    {
        if (GetComponent<CustomerInformation>().Info.LeaveShop)
            return true;

        return false;
    }

    public bool Leave()
    {
        if (!IsHungerTooLow())
        {
            return false;
        }

        if (GetComponent<CustomerInformation>().Info.Destination)
        {
            //leave the shop
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().customer = null;
            GetComponent<CustomerInformation>().Info.Destination = null;
            GetComponent<CustomerInformation>().Info.LeaveShop = true;
            GetComponent<CustomerInformation>().WalkingAnimation();
        }

        // Returns true even when there is no destination to release, so callers treat the customer
        // as leaving either way.
        return true;
    }


    public void FindSeat()
    {
        if (Leave())
        {
            return;
        }

        if (!GetComponent<CustomerInformation>().Info.Destination)
        {
            return;
        }


        // A customer who is already eating or queued to eat (QEat) keeps their seat.
        if (GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Eating || GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.QEat)
        {
            return;
        }

        GameObject seat = GetComponent<CustomerInformation>().FindTableSet();
        if (!seat)
        {
            return;
        }

        //if is gaming, remove timer
        if (GetComponent<CustomerInformation>().Info.Destination.GetComponent<Computer>())
        {
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<Computer>().StopUsingComputer();
            // The computer seat is not freed: its customer link stays, it is stored as GamingSeat
            // and it is marked cusseat, so the customer keeps it while eating.
            GetComponent<CustomerInformation>().GamingSeat = GetComponent<CustomerInformation>().Info.Destination;
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().StopDecrease();
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().cusseat = true;
        }
        else
        {
            // Any other furniture is released before Destination is overwritten below, because
            // after that the old furniture can no longer be reached through Info.
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().customer = null;
        }

        //seat
        GetComponent<CustomerInformation>().Info.Destination = seat;

        // The seat is claimed and set to Waiting, and Action becomes QEat, which makes later
        // FindSeat calls return early.
        seat.GetComponent<FurnitureInfo>().customer = this.gameObject;

        seat.GetComponent<FurnitureInfo>().state = FurnitureInfo.State.Waiting;
        
        GetComponent<CustomerInformation>().Info.Action = CustomerFactory.StatesOfAction.QEat;

        GetComponent<CustomerInformation>().UpdateAnimation();

    }
}
