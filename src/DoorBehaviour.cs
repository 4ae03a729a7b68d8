using UnityEngine;

public class DoorBehaviour : MonoBehaviour {

	public GameObject pos;
	public bool direction;
    private bool swap;
	// Use this for initialization
	void Start () {
        swap = false;
	}
	
	// Update is called once per frame
	void Update () {
        // Doors without a NoWaterSign sibling skip all sign handling.
        if (!pos.transform.parent.Find("NoWaterSign"))
            return;
        GameObject waterSign = pos.transform.parent.Find("NoWaterSign").gameObject;
        if (CafeEvents.eventnow == CafeEvents.Events.WaterDown) {
			if (!waterSign.activeSelf)
				waterSign.SetActive (true);
		}
		else if(waterSign.activeSelf)
            waterSign.SetActive (false);

        // The swap flag reverses direction at the alpha limits, making the sign fade in and out.
        if (waterSign.GetComponent<SpriteRenderer>().color.a <= 0)
        {
            swap = true;
        }
        else if (waterSign.GetComponent<SpriteRenderer>().color.a >= 1)
        {
            swap = false;
        }
        // Dividing by timeScale keeps the blink rate the same at x2 and x3, about one second per
        // fade, and holds still while paused.
        if (Time.timeScale > 0)
            waterSign.GetComponent<SpriteRenderer>().color += new Color(0, 0, 0, ((swap) ? (Time.deltaTime / Time.timeScale) : -(Time.deltaTime / Time.timeScale)));
	}


	public void UpdateDoorAnimation(GameObject obj){

		// Only the player opens the door away from them; a door swings to the side opposite the
		// player.
		if (obj.name == "Player") {
			if (obj.transform.position.x > transform.position.x) {
				transform.localEulerAngles = new Vector3(0,(direction)? 90 : -90,0);
			}  else if (obj.transform.position.x < transform.position.x) {
				transform.localEulerAngles = new Vector3(0,(direction)? -90 : 90,0);
			}
		}
	}

	public void StopDoorAnimation(){
	}
}
