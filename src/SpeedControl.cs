/*
 * Sets a character's walking speed on Start and passes it to both its animation and its nav mesh
 * movement. Customers get a speed by age type, and those not just passing by move 1.5 times
 * faster.
 */
using UnityEngine;

public class SpeedControl : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Awake () {

	}

    void Start()
    {
        // Objects without CustomerInformation keep the inspector speed. An adult who is not
        // passing by ends at 2.5 × 1.5 = 3.75.
        if (GetComponent<CustomerInformation>())
        {
            if (GetComponent<CustomerInformation>().Info.Type == CustomerFactory.CustomerType.Teen)
                speed = 3;
            else if (GetComponent<CustomerInformation>().Info.Type == CustomerFactory.CustomerType.Adult)
                speed = 2.5f;
            else if (GetComponent<CustomerInformation>().Info.Type == CustomerFactory.CustomerType.Senior)
                speed = 2;
            if (!GetComponent<CustomerInformation>().Info.PassBy)
                SetIncSpeed();
            else
                SetDefaultSpeed();
         }
        else
            SetDefaultSpeed();
    }

    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// The animation component is looked up on the first child; without it, only the nav speed is
    /// set.
    /// </summary>
    public void SetDefaultSpeed()
    {
        if (transform.GetChild(0).gameObject.GetComponent<SetAnimationSpeed>())
        {
            
            transform.GetChild(0).gameObject.GetComponent<SetAnimationSpeed>().ChangeAnimationSpeed(speed);
          
        }
        GetComponent<CreateNavMesh>().SetSpeed(speed);
    }

    void SetIncSpeed()
    {
        // Here both the scaled animation speed and the scaled nav speed are applied only when the
        // first child carries SetAnimationSpeed.
        if (transform.GetChild(0).gameObject.GetComponent<SetAnimationSpeed>())
        {
            transform.GetChild(0).gameObject.GetComponent<SetAnimationSpeed>().CreateAnimationSpeed(speed * 1.5f);      
            GetComponent<CreateNavMesh>().SetSpeed(speed * 1.5f);
        }
    }
}
