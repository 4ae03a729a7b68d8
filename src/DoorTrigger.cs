/*
 * Sets the parent door's pose every frame from game state and passes collisions to DoorBehaviour.
 * A door tied to a toilet stands at zero rotation while the toilet's first child reports inc, and
 * is otherwise swung to its direction side. Other doors close and return to zero position when the
 * shop is shut with no customers left, and otherwise sit open at local z -1.5.
 */
using UnityEngine;

public class DoorTrigger : MonoBehaviour {

    public GameObject Toilet;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        CheckIfToiletHasCustomer();
    }

    void CheckIfToiletHasCustomer()
    {
        if (Toilet) { 
            // Occupancy is read from the toilet's first child, so that child must carry
            // FurnitureInfo.
            if(Toilet.transform.GetChild(0).GetComponent<FurnitureInfo>().inc)
                transform.parent.transform.localEulerAngles = Vector3.zero;
            else
                transform.parent.transform.localEulerAngles = new Vector3(0, (transform.parent.GetComponent<DoorBehaviour>().direction) ? 90 : -90, 0);

        }else if (!ShopStats.StatsofGame.IsOpen() && CustomerFactory.totalcustomers == 0)
        {
            // Resetting local position to zero brings the door back from its open offset.
            transform.parent.transform.localEulerAngles = Vector3.zero;
            transform.parent.transform.localPosition = Vector3.zero;
        }
        else
        {
            // A door is swung to its set side only as it opens; standing open, it keeps the swing a
            // player gives it.
            if (transform.parent.transform.localPosition != new Vector3(0, 0, -1.5f))
                transform.parent.transform.localEulerAngles = new Vector3(0, (transform.parent.GetComponent<DoorBehaviour>().direction) ? 90 : -90, 0);
            transform.parent.transform.localPosition = new Vector3(0, 0, -1.5f);
        }
    }
    void OnCollisionEnter(Collision obj)
    {
        // A player swings only non-toilet doors; customers swing any door.
        if (obj.gameObject.name == "Player" && !Toilet)
            transform.parent.GetComponent<DoorBehaviour>().UpdateDoorAnimation(obj.gameObject);
        else if(obj.gameObject.tag == "Customer")
            transform.parent.GetComponent<DoorBehaviour>().UpdateDoorAnimation(obj.gameObject);
    }

    void OnCollisionExit(Collision obj)
    {
        if (obj.gameObject.name == "Player" && !Toilet)
        {
            if (obj.gameObject.transform.position.x < transform.position.x)
            {
                if (transform.position.x - obj.gameObject.transform.position.x > 1)
                    return;
            }
            else if (obj.gameObject.transform.position.x > transform.position.x)
            {
                if (obj.gameObject.transform.position.x - transform.position.x > 1)
                    return;
            }
        }
    }
}
