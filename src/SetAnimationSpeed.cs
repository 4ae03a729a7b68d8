using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets clip speeds on the customer's Animation for every clip named in CustomerAnimationList. It
/// needs a parent object with a SpeedControl component.
/// </summary>
public class SetAnimationSpeed : MonoBehaviour {

	public float initspeed;
	private Animation List;
	private string curranimation;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{

	}

    // Create Animation Speed is called when adding the customers
	public void CreateAnimationSpeed(float speed = 4.5f)
	{
		List = this.GetComponent<Animation>();

		// to set animation speed
		for (int i = 0; i < CustomerAnimationList.listofnames.Length; i++) 
		{
			// Every clip first gets the base speed. Clips 0 (walk) and 4 are then scaled by the
			// parent's SpeedControl speed divided by 2.
			List [CustomerAnimationList.listofnames[i]].speed = speed;

			// means is walking animation
			if (i == 0) 
			{
				// For example, base 4.5 with a control speed of 2 gives 4.5 × 1 = 4.5. With a
				// control speed of 4 it gives 9.
				List [CustomerAnimationList.listofnames [i]].speed = speed * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
			}

            if (i == 4)
            {
                // Clip 4 ignores the passed speed and always uses 3 times half the control speed.
                List[CustomerAnimationList.listofnames[i]].speed = 3f * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
            }
        }
	}
		
    // change animation speed is called when the speed is change to ffwd
	public void ChangeAnimationSpeed(float speed = 4.5f)
	{
        List = this.GetComponent<Animation>();
        // to set animation speed
        for (int i = 0; i < CustomerAnimationList.listofnames.Length; i++)
        {
            List[CustomerAnimationList.listofnames[i]].speed = speed;

            // means is walking animation
            if (i == 0)
            {
                List[CustomerAnimationList.listofnames[i]].speed = speed * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
            }

            if (i == 4)
            {
                List[CustomerAnimationList.listofnames[i]].speed = 3f * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
            }
        }
    }

    // updateanimation is called when any animaitons are completed, which switches back to walking
    public void UpdateAnimation()
    {
        List = this.GetComponent<Animation>();

        // to set animation speed
        for (int i = 0; i < CustomerAnimationList.listofnames.Length; i++)
        {
            // This resets to initspeed rather than the speed passed earlier, so initspeed must
            // hold the intended base.
            List[CustomerAnimationList.listofnames[i]].speed = initspeed;

            // means is walking animation
            if (i == 0)
            {
                List[CustomerAnimationList.listofnames[i]].speed = initspeed * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
            }

            if (i == 4)
            {
                List[CustomerAnimationList.listofnames[i]].speed = 3f * (transform.parent.gameObject.GetComponent<SpeedControl>().speed / 2);
            }
        }
    }

}
