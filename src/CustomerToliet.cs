using UnityEngine;

public class CustomerToliet : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// The check reads LeaveShop only; there is no bladder value involved.
    /// </summary>
    private bool IsBladderTooLow()
    {
        if (GetComponent<CustomerInformation>().Info.LeaveShop)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true whenever the customer is leaving. The destination is released only if one is
    /// set.
    /// </summary>
    public bool Leave()
    {
        if (!IsBladderTooLow())
            return false;
        
        //Stops the Customer from using the computer/table and makes them leave the shop
        if (GetComponent<CustomerInformation>().Info.Destination)
        {
            // The furniture is freed before the destination is cleared so that others can claim it
            // at once.
            GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().customer = null;
            GetComponent<CustomerInformation>().Info.Destination = null;
            GetComponent<CustomerInformation>().Info.LeaveShop = true;

            GetComponent<CustomerInformation>().WalkingAnimation();
        }

        return true;
    }

    public void FindToliet()
    {
        //If I leave then no need to do anything, if not, see if I need to look for a toilet
        if (Leave())
            return;

        // A customer without a destination is not sent to a toilet.
        if (!GetComponent<CustomerInformation>().Info.Destination)
        {
            return;
        }

        //if he is going to a toilet already ignore making him go
        if (GetComponent<CustomerInformation>().Info.Destination.tag != "Toilet")
        {
            // The toilet search starts from the storey of the first computer saved, not the
            // customer's own storey.
            var toilet = GetComponent<CustomerStoreyChecker>().FindSameStoreyEquipment(CustomerStoreyChecker.FindType.Toilet,GetComponent<CustomerStoreyChecker>().GetCompLvl());
            if (toilet)
            {
                if (GetComponent<CustomerInformation>().Info.Destination.GetComponent<Computer>())
                {
                    GetComponent<CustomerInformation>().Info.Destination.GetComponent<Computer>().StopUsingComputer();
                    // The computer is kept as GamingSeat and marked cusseat, so the customer can
                    // return to it after the toilet.
                    GetComponent<CustomerInformation>().GamingSeat = GetComponent<CustomerInformation>().Info.Destination;
                    GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().cusseat = true;
                }
                GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().StopDecrease();
                // The toilet is claimed and set to Waiting straight away, so other searches that
                // need Normal will skip it.
                toilet.GetComponent<FurnitureInfo>().customer = this.gameObject;
                toilet.GetComponent<FurnitureInfo>().state = FurnitureInfo.State.Waiting;
                GetComponent<CustomerInformation>().Info.Destination = toilet;
                GetComponent<CustomerInformation>().Info.Action = CustomerFactory.StatesOfAction.QToilet;
                GetComponent<CustomerInformation>().UpdateAnimation();
            }
        }
    }

}
