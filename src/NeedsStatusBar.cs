using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the customer's needs and thoughts in the shared info panel while the mouse hovers over
/// this customer. It also plays the hover particle effect.
/// </summary>
public class NeedsStatusBar : MonoBehaviour {

	public GameObject HelpUI;

	//camera
	private Camera cam;

    // for particle when hover on customer
    public ParticleSystem sys;

	public bool isNotAvailable;

	/// <summary>
	/// This is static, so it is shared across all customers. Start on any customer resets it for
	/// all of them.
	/// </summary>
	public static bool isSelected;
	private bool isHover;

	private float timeshow;
	private float timeend;

	private string thought;

	public Material infomat;

	// Use this for initialization
	void Start () {

		isNotAvailable = false;
		isSelected = false;

		HelpUI = GameObject.FindGameObjectWithTag ("CustomerInfo");
		cam = GameObject.FindGameObjectWithTag ("PlayerCam").GetComponent<Camera> ();

        // Stop and Clear make sure the hover particles are not visible until the first hover.
        sys.Stop();
        sys.Clear();

		// A thought stays on screen for 5 seconds of unscaled-by-code Time.deltaTime before a new
		// one is picked.
		timeend = 5;
		timeshow = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Pausing always hides the panel, even when the mouse is still over the customer.
		if (GameController.IsGamePause ())
        {
			HideInfo ();
			return;
		}

		if (isHover) 
		{
			OnMouseHover();
		}
	}

	/// <summary>
	/// Refreshes the panel every frame while hovering. Unlike ShowInfo, it passes this object to
	/// the panel and rotates the thought text on a timer.
	/// </summary>
	private void UpdateTextInBox()
	{
		string line = string.Empty;

		double hunger = 0;
		double bladder = 0;
		double sanitary = 0;

		if (!this.GetComponent<CustomerInformation> ().Leave ())
		{
			// for health status, we only account the health
			hunger = this.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Hunger] / (int)(this.GetComponent<CustomerInformation>().Info.StatsDefault);

			// for bladder, we only account the bladder
			bladder = this.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Bladder] / (int)(this.GetComponent<CustomerInformation>().Info.StatsDefault) ;


            // the sanitary changes depending on how filhthy each furniture is
            sanitary = (100f - RubbishGenerator.GetPercentageAffecting()) / 100f;

			// we do not clear the thoughts until it reaches 0
			for (int i = 0; i < 6; i++)
			{
				line += "\n" ;
			}

			// When the timer runs out, a new thought is picked and the timer restarts at 5.
			// Otherwise the cached thought is reused, so it does not flicker between
			// random picks.
			if (timeshow <= 0) 
			{
				thought = this.GetComment();
				line += "\n" + thought;
				timeshow = timeend;
			}
			else 
			{
				line += "\n" + thought;
				timeshow -= Time.deltaTime;
			}

            HelpUI.GetComponent<CustomerNeedsScript>().ShowInfo(line, this.GetComponent<CustomerInformation>().Info.Type, hunger, bladder, sanitary , thought, true, this.gameObject);
        }
        else
        {
            //do the happiness
            line = "Happiness: " + (this.GetComponent<CustomerInformation>().Info.Happiness / 100).ToString("P1");

            // The wording here differs from the face thresholds: above 70 is positive, 50 to 70 is
            // neutral, and below 50 is negative.
            if (this.GetComponent<CustomerInformation>().Info.Happiness > 70)
            {
                line += "\nI love to come back again.";
            }

            else if (this.GetComponent<CustomerInformation>().Info.Happiness >= 50)
            {
                line += "\nI might come back if I want to.";
            }

            else
            {
                line += "\nI do not really like it here";
            }

            HelpUI.GetComponent<CustomerNeedsScript>().ShowInfo(line, this.GetComponent<CustomerInformation>().Info.Type, hunger, bladder, sanitary, string.Empty, false, this.gameObject);
        }
	}

	// this is to be called first before updating anything related to showing infor to UI
	public void CustomerSelected()
	{
		// check if we actually clicked 
		if (Input.GetMouseButtonDown (0)) 
		{
			// if we clicked, we shall cast the laser for a few milliseconds
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);

			// will return information about the object being collided
			RaycastHit hit;
			
			// if the ray is pointing towards a certain direction
			bool isHit = Physics.Raycast(ray, out hit);
			
			// means a collision had occurred
			if(isHit)
			{
				// checks if the object is a customer
				if(hit.transform.tag == "Customer")
				{
					Debug.DrawLine(this.transform.position , hit.transform.position, Color.red);
					this.ShowInfo();
				}
				else
				{
					HideInfo();
				}
			}
			else
			{
				HideInfo();
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// hides the UI when the mouse is released
			HideInfo ();
		}
	}

	/// <summary>
	/// One-shot display on hover entry. It passes null for the object, so the panel gets no
	/// reference to this customer, unlike the per-frame update.
	/// </summary>
	public void ShowInfo()
	{
        // check if game is pass and if its pass by, no text here
        if (GameController.IsGamePause()
            || this.GetComponent<CustomerInformation>().Info.PassBy)
        {
            HideInfo();
            return;
        }

		// Marks the tutorial step that asks the player to hover over a customer. It only does this
		// at tutorial stage 9 and only once.
		if (CafeTutorialQuest.currtutorial == 9 && !CafeTutorialQuest.havehovercustomer)
		{
			CafeTutorialQuest.havehovercustomer = true;
		}

        // to get the data such as customer type, image and details of needs
        // this needs to be updated in onmousehover() too because we need to also calculate the time

        double hunger = 0;
        double bladder = 0;
        double sanitary = 0;

        string line = string.Empty;

        // if the customer has not left but still in the cafe
        if (!this.GetComponent<CustomerInformation>().Leave())
        {
            // this is for updating the UI needs
            // we would like to check the needs', happiness to overall display on UI

            // for health status, we only account the health
            hunger = this.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Hunger] / (int)(this.GetComponent<CustomerInformation>().Info.StatsDefault);

            line = this.GetComponent<CustomerInformation>().Info.Type.ToString() + "\n";

            line += "Needs' Satisfaction\n";

            // for bladder, we only account the bladder
            bladder = this.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Bladder] / (int)(this.GetComponent<CustomerInformation>().Info.StatsDefault);
            // the sanitary bar shows the shop's rubbish, as the per-frame update does
            sanitary = (100f - RubbishGenerator.GetPercentageAffecting()) / 100f;

            string comment = GetComment();
            line += "\n" + comment;

            HelpUI.GetComponent<CustomerNeedsScript>().ShowInfo(line, this.GetComponent<CustomerInformation>().Info.Type, hunger, bladder, sanitary, comment, true, null);
        }


        // if the customer has left, showing the ratings he/she gives
        else
        {   
            //do the happiness
            line = "Happiness: " + (this.GetComponent<CustomerInformation>().Info.Happiness / 100).ToString("P1");

            if (this.GetComponent<CustomerInformation>().Info.Happiness > 70)
            {
                line += "\nI love to come back again.";
            }

            else if (this.GetComponent<CustomerInformation>().Info.Happiness >= 50)
            {
                line += "\nI might come back if I want to.";
            }

            else
            {
                line += "\nI do not really like it here";
            }

            HelpUI.GetComponent<CustomerNeedsScript>().ShowInfo(line, this.GetComponent<CustomerInformation>().Info.Type, hunger, bladder, sanitary, string.Empty, false, null);
        }
	}

	/// <summary>
	/// Picks a thought from the customer's current action and the state of its destination. It
	/// returns null for gaming without a destination and for any action not listed here. The index
	/// and range arguments select entries in AllThoughts.
	/// </summary>
	private string GetComment()
	{
		if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.Gaming) 
		{
			// if there is a destination
			if (this.GetComponent<CustomerInformation> ().Info.Destination != null) 
			{
				// if the computer is spoilt, it says it was broken
				if (this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<Computer> ().IsSpoiled ()) 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Game, 0, true, 2, 5);
				}
				//if it is rate F, it says the mouse and keyboard is unsanitary
				else if (this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().rate == FurnitureInfo.Rating.Poor) 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Game, 2, false, 0, 0);
				}
				//if it is rate M, it says the mouse and keyboard is dirty
				else if (this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().rate == FurnitureInfo.Rating.Average) 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Game, 1, false, 0, 0);
				}
				//if it is rate A, it says the mouse and keyboard is clean
				else 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Game, 0, false, 0, 0);
				}
			}
		} 

		// if he is not gaming
		else 
		{
			// if it is queueing for the chair
			if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.QGame) 
			{
				return AllThoughts.GetAThought (AllThoughts.ThoughtType.Game, 0, true, 6, 9);
			}

			// if is is queueing for toilet
			else if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.QToilet) 
			{
				// if bladder is more than 25
				if (this.GetComponent<CustomerInformation> ().Info.NeedsStats [(int)CustomerFactory.NeedsType.Bladder] > 25)
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Bladder, 0, true, 0, 3);
				}

				// if it is 25 or less
				else 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Bladder, 0, true, 3, 6);
				}
			}
				
			// if it is using the toilet
			else if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.Toilet) 
			{
				return AllThoughts.GetAThought (AllThoughts.ThoughtType.Bladder, 0, true, 6, 8);
			}

			// if he is queueing to buy food
			else if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.QEat) 
			{
				return AllThoughts.GetAThought (AllThoughts.ThoughtType.Hunger, 0, true, 0, 5);
			}

			// if he starts eating
			else if (this.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.Eating) 
			{
				// if it is supposed to eat
				if (!this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().wait) 
				{
					// if it is rate F, it says the chair is unsanitary
					if (this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().rate == FurnitureInfo.Rating.Poor) 
					{
						return AllThoughts.GetAThought (AllThoughts.ThoughtType.Hunger, 4, false, 0, 0);
					}
					//if it is rate M, it says the chair is dirty
					else if (this.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().rate == FurnitureInfo.Rating.Average) 
					{
						return AllThoughts.GetAThought (AllThoughts.ThoughtType.Hunger, 5, false, 0, 0);
					}
					//if it is rate A, it says the chair is clean
					else 
					{
						return AllThoughts.GetAThought (AllThoughts.ThoughtType.Hunger, 6, false, 0, 0);
					}
				}

				// if the customer has to wait for a chair
				else 
				{
					return AllThoughts.GetAThought (AllThoughts.ThoughtType.Hunger, 0, true, 7, 11);
				}
			}
		}
		return null;
	}

	// this is for hiding the customer info UI
	public void HideInfo()
	{
		HelpUI.GetComponent<CustomerNeedsScript>().HideInfo();
	}

	// if the collider of the customer touches something, it will still will be able to register the collision for ray casting
	// needs to be checked with the door as well 
	void OnCollisionEnter(Collision collider)
	{
		//it ignores the collison for all other gameobjects other than the door
		if (collider.gameObject.name != "Door") 
		{
			Physics.IgnoreCollision (collider.gameObject.GetComponent<Collider>(), this.GetComponent<Collider> (), true);
		}

		// if is the door, it will allow the collision
		else 
		{
			Physics.IgnoreCollision (collider.gameObject.GetComponent<Collider>(), this.GetComponent<Collider> (), false);
		}
	}

    // when the mouse is hover over
    // needs to be inside the gameobject
    // this is here so we can show which customer is which
    // the if statement checks if the mouse hover position is also hit by the ray
    // this avoids the all objects in the back to get detected due to colliders
    void OnMouseEnter()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);

        // will return information about the object being collided
        RaycastHit hit;

        // if the ray is pointing towards a certain direction
        bool isHit = Physics.Raycast(ray, out hit);

        // means a collision had occurred
        if (isHit)
        {
            // Update refreshes the panel only while the ray hits.
            isHover = true;
            isSelected = true;

            // call the function to display infor on UI to stay on screen
            if (!isNotAvailable)
            {
                this.ShowInfo();
            }

            // Passers-by never keep hover particles. If the particles are already playing for one,
            // they are stopped and cleared.
            if (this.sys.isPlaying == false && !this.GetComponent<CustomerInformation>().Info.PassBy)
            {
                this.sys.Play();
            }
            else if (this.sys.isPlaying == true && this.GetComponent<CustomerInformation>().Info.PassBy)
            {
                this.sys.Stop();
                this.sys.Clear();
            }
        }

        else
        {
            HideInfo();

            if (this.sys.isStopped == false)
            {
                this.sys.Stop();
                this.sys.Clear();
            }
        }
    }

    void OnMouseHover()
    {
        // As on entry, no panel for a customer that is unavailable or walking past.
        if (!GameController.IsGamePause() && !isNotAvailable && !this.GetComponent<CustomerInformation>().Info.PassBy)
        {
            this.UpdateTextInBox();
        }
    }

    /// <summary>
    /// Leaving the customer stops the per-frame refresh, hides the panel and clears the particles.
    /// </summary>
    void OnMouseExit()
	{
		isHover = false;

		HideInfo ();

        if (this.sys.isStopped == false)
        {
            this.sys.Stop();
            this.sys.Clear();
        }
    }
}
