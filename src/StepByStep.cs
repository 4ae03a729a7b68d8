using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial controller on the player. The static Locked* flags are step gates. Each Unlock call
/// clears only the first flag still set, so steps advance strictly in declaration order. Update
/// watches game state and sets TypeWriter.questCompleted once the current step is met.
/// </summary>
public class StepByStep : MonoBehaviour 
{
	//handles the boolean flags (e.g. checks if player has completed the tasks)

	/*
	 * LIST OF TASKS
	 * 1. MOVE WASD
	 * 2. LOOK AROUND USE MOUSE ROTATE
	 * 3. spawn a customer
	 * 4. customer goes to the com table
	 * 5. select a customer (only when Available)
	 * 6. customer sits at the table (hover over)
	 * 7. click call waiter (hover over)
	 * 8. Wait until food served (hover over)
	 * 9. Finish eating
	 * 9. customer back to com table
	 * 10. customer goes to restroom
	 * 11. customer throws trash
	 * 12. janitor moves(s) trash
	 * 13. customer leaves shop
	 * 14. burst com fixing (hover over Com)
	 * 15. end day (click the time ON)
	 * 16. stats show
	 * 17. Build and Delete
	 */

	//step 1
	//create movement boolean
	//wasd joystick numbers,//make a gui image popup "WASD Moving"
	//set to false if detects wasd keys key code inputs

	//show wasd images
	public GameObject FirstQuest;
	public GameObject wImg, aImg, sImg, dImg;        //wasd images
	/// <summary>
	/// The gates are static, so they persist across scene reloads until Start resets them.
	/// </summary>
	private static bool LockedMove;		//if detected successfully, set to true

	//step 2 LOOK CAROUND
	//mouse move/turn around boolean
	//mouse look joystick,make a gui image popup "Mouse Look"
	//set to false if detects wasd keys key code inputs
	public GameObject SecondQuest;
	public GameObject rightMouseImg;
	private static bool LockedLookAround;		//if detected successfully, set to true
	private bool isClicked;

	private float rotationY = 0F;
	private float viewRange = 90f;


	//step 3 SPAWN CUSTOMER
	public GameObject Entrance;
	private GameObject customerObj;
	private static bool LockedSpawnCustomer;

	//step 4 CUSTOMER ENTER THE CAFE AND GOES TO THE TABLE
	private static bool LockedCustomerAtCom;

	//step 5 SELECT A CUSTOMER
	public GameObject myComTable;
	private static bool LockedSelectCustomer;

	//step 6 customer sits on the table, player hovers over the customer
	public GameObject ThirdQuest;
	private static bool LockedCustomerAtDiningTable;
	public bool HasHovered;

	//step 7 click on call waiter
	private static bool LockedCallWaiter;

	//step 9 goes back to the computer
	public GameObject myDiningTable;
	private static bool LockedFinishedEating;

	//step 10 goes back to the computer
	private static bool LockedBackAtCom;

	//step 11 customer goes to the toilet
	private static bool LockedCustomerAtCubicle;

	//step 12 customer throws rubbish
	private bool inToilet;
	private float timerToThrow;
	private static bool LockedUnlockJanitor;
	private GameObject trash;

	//step 13 janitor disposes trash
	private static bool LockedCustomerThrowTrash;

	//step 14 customer leave the shop
	private static bool LockedCustomerLeft;

	//step 15 fixing com
	private static bool LockedFixCom;

	//step 16 burst com
	private static bool LockedExplodeCom;

	//step 17 end day
	public GameObject eodStatus;
	private static bool LockedEndDay;

	//step 19 build and delete
	private static bool LockedBuild;

	// Use this for initialization
	void Start () {
		ShopStats.tutorial = true;

		//step 2
		rotationY = 0F;
        viewRange = 90f;

		//flags
		//step 1
		LockedMove = true;
		LockedLookAround = true;
		isClicked = false;
		//step 3
		LockedSpawnCustomer = true;
		LockedCustomerAtCom = true;
		LockedSelectCustomer = true;
		LockedCustomerAtDiningTable = true;
		HasHovered = false;
		LockedCallWaiter = true;
		LockedFinishedEating = true;
		LockedBackAtCom = true;
		LockedCustomerAtCubicle = true;
		inToilet = false;
		LockedUnlockJanitor = true;
		LockedCustomerThrowTrash = true;
		LockedCustomerLeft = true;
		LockedFixCom = true;
		LockedExplodeCom = true;
		LockedEndDay = true;
	}

	//TypeWriter.questCompleted is automatically by default true, toggle to false after each clearing of QUEST
	public void Unlock()
	{
		CafeTutorialQuest.currtutorial++;
		if (LockedMove) {
			//activate boost up amount
			ShopStats.OverallInfo.Money = 500;

			FirstQuest.SetActive (true);
			LockedMove = false;
		} else if (LockedLookAround) {
			SecondQuest.SetActive (true);
			LockedLookAround = false;
		} else if (LockedSpawnCustomer) {
            ShopStats.StatsofGame.OpenCafe();
			Entrance.GetComponent<CustomerFactory> ().CreateCustomer (1);
			// This assumes the customer just created is the only object tagged Customer; otherwise
			// any tagged object may be picked.
			customerObj = GameObject.FindGameObjectWithTag ("Customer");
			// The customer is made unselectable, stops making rubbish, and is kept from leaving or
			// passing by, so the scripted sequence controls them.
			customerObj.GetComponent<NeedsStatusBar> ().isNotAvailable = true;
			customerObj.GetComponent<RubbishGenerator> ().enabled = false;
			customerObj.GetComponent<CustomerInformation>().Info.LeaveShop = false;
			customerObj.GetComponent<CustomerInformation>().Info.PassBy = false;
			// Setting this immediately means the spawn step needs no player action.
			TypeWriter.questCompleted = true;
			LockedSpawnCustomer = false;
		} else if (LockedCustomerAtCom) {
			LockedCustomerAtCom = false;
		} else if (LockedSelectCustomer) {
			ThirdQuest.SetActive (true);
			LockedSelectCustomer = false;
		} else if (LockedCustomerAtDiningTable) {
			LockedCustomerAtDiningTable = false;
		} else if (LockedCallWaiter) {
			LockedCallWaiter = false;
		} else if (LockedFinishedEating) {
			LockedFinishedEating = false;
		} else if (LockedBackAtCom) {
			LockedBackAtCom = false;
		} else if (LockedCustomerAtCubicle) {
			LockedCustomerAtCubicle = false;
		} else if (LockedUnlockJanitor) {
			LockedUnlockJanitor = false;
		} else if (LockedCustomerThrowTrash) {
			LockedCustomerThrowTrash = false;
		} else if (LockedCustomerLeft) {
			LockedCustomerLeft = false;
		} else if (LockedFixCom) {
			LockedFixCom = false;
		} else if (LockedExplodeCom) {
			myComTable.GetComponent<Computer>().BurstCom();
			TypeWriter.questCompleted = true;
			LockedExplodeCom = false;
		} else if (LockedEndDay) {
			//show End Day mechanics
			eodStatus.SetActive(true);
			//update End Day time to skip to 24 hours
			ShopStats.StatsofGame.UpdateCafeOpenHours(24);
			TypeWriter.questCompleted = true;
			LockedEndDay = false;
		}
		else if (LockedBuild) {
			LockedBuild = false;
		}
	}

	// Update is called once per frame
	void Update () {
		if (!Input.GetKey ("w") && !Input.GetKey ("a") && !Input.GetKey ("s") && !Input.GetKey ("d")) {
			GetComponent<Rigidbody> ().velocity = Vector3.zero;
		}

		//LOCKED MOVE and completed LOCKED LOOK AROUND
		if (!LockedMove && Time.timeScale > 0) {
			
			if (Input.GetKey ("w")) {
				wImg.SetActive (false);
				// Dividing speed by timeScale keeps walking at 5 units per real second when the
				// game clock is sped up or slowed. With the clock stopped (paused) the player holds
				// still, as this would divide by zero.
				transform.Translate (-Vector3.forward * -(5f/Time.timeScale) * Time.deltaTime);
			}
				
			if (Input.GetKey ("a")) {
				aImg.SetActive (false);
				transform.Translate (-Vector3.left * -(5f/Time.timeScale) * Time.deltaTime);
			}
			if (Input.GetKey ("s")) {
				sImg.SetActive (false);
				transform.Translate (-Vector3.forward * (5f/Time.timeScale) * Time.deltaTime);
			}

			if (Input.GetKey ("d")) {
				dImg.SetActive (false);
				transform.Translate (-Vector3.left * (5f/Time.timeScale) * Time.deltaTime);
			}

			//Boolean part
			//if they press any key, go into next typewriter, which is look around text
			if (LockedLookAround && !wImg.activeSelf && !aImg.activeSelf && !sImg.activeSelf && !dImg.activeSelf) {
				TypeWriter.questCompleted = true; //questCompleted is false
			}
		}
			
		//LOCKED LOOKAROUND and completed LOCKED SpawnCustomer
		if (!LockedLookAround && Input.GetMouseButton (1) && Time.timeScale > 0) { //The player clicks the right mouse button
			// Mouse rotation uses the same timeScale compensation as movement. The total pitch is
			// clamped to plus or minus viewRange.
			float rotationX = Input.GetAxis ("Mouse X") * (5f/Time.timeScale);
			transform.Rotate (0, rotationX, 0);
			rotationY += Input.GetAxis("Mouse Y") * (5f/Time.timeScale);
			rotationY = Mathf.Clamp(rotationY, -viewRange, viewRange);
			GetComponentInChildren<Camera>().transform.localRotation = Quaternion.AngleAxis(-rotationY, Vector3.right);

			//Boolean part
			//if they press any key, go into next typewriter, which is look around text
			rightMouseImg.SetActive (false);
			// isClicked lets this step report completion only once.
			if (LockedSpawnCustomer && !isClicked) {
				isClicked = true;
				TypeWriter.questCompleted = true; //questCompleted is false
			}
		}

		//customer has arrived at the computer
		if (!LockedCustomerAtCom && customerObj) {
			//increase the time always at start
			customerObj.GetComponent<CustomerInformation>().Info.playtime = customerObj.GetComponent<CustomerInformation>().Info.playstarttime;

			if (LockedSelectCustomer && LockedSelectCustomer && customerObj.GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Gaming) { //check customer is at gaming cubicle
				myComTable = customerObj.GetComponent<CustomerInformation>().Info.Destination;
				//sets gaming at 40 and sets eating at 60
				customerObj.GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo> ().StopDecrease();
				// Needs are set to fixed values: index 0 gets 40 and index 1 gets 60. The comment
				// above describes 0 as gaming and 1 as eating.
				customerObj.GetComponent<CustomerInformation>().Info.NeedsStats[0] = 40;
				customerObj.GetComponent<CustomerInformation>().Info.NeedsStats[1] = 60;
				TypeWriter.questCompleted = true; //questCompleted is false
			}
		}

		//LOCKED SELECT CUSTOMER and completed LOCKED SpawnCustomer
		if (!LockedSelectCustomer) {
			if (LockedCustomerLeft) {
				//fix com status bar
				myComTable.GetComponent<Computer>().FixToMaxCondition();
			}
			
			//if clicked on the last customer
			if (customerObj) {
				if (customerObj.GetComponent<NeedsStatusBar> ().isNotAvailable) {
					customerObj.GetComponent<NeedsStatusBar> ().isNotAvailable = false;
					if (NeedsStatusBar.isSelected) {
						customerObj.GetComponent<NeedsStatusBar> ().ShowInfo ();
					}
				}

				//Check player hovers over a customer
				if (NeedsStatusBar.isSelected && !HasHovered) {
					if (customerObj.GetComponent<CustomerInformation> ().Info.Destination) {
						//can be lock as well, lock ta player clicking on 
						customerObj.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().StartDecreaseTutorial();
					}
					HasHovered = true;
				}
					
				//faster speed but still 20 second in each action, adds 80! (toilet 60)
				if (LockedCustomerAtDiningTable && HasHovered && customerObj.GetComponent<CustomerInformation> ().Info.Destination != myComTable) {
					TypeWriter.questCompleted = true; //questCompleted is false
				}
			}
			//end of with customer
		}


		if (!LockedCustomerAtDiningTable && customerObj) { 
			//if selected customer reaches dining table
			if (LockedCallWaiter) {
				customerObj.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo>().WaitForFood();
				if (customerObj.GetComponent<CustomerInformation> ().Info.Action == CustomerFactory.StatesOfAction.Eating) {
					myDiningTable = customerObj.GetComponent<CustomerInformation> ().Info.Destination;
					myDiningTable.GetComponentInChildren<MouseOverTable>().enabled = true;
					TypeWriter.questCompleted = true; //questCompleted is false
				}
			}
		}

		//if eating, he still can hover over the food table and call the waiter
		if (!LockedCallWaiter) {
			//fill up 20% of food status bar, duration 20s
			if (LockedFinishedEating) {
				customerObj.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo>().WaitForFood();
			}
			if (LockedFinishedEating && myDiningTable.GetComponentInChildren<MouseOverTable>().CheckIsServing()) {
				TypeWriter.questCompleted = true; //questCompleted is false
			}
		}
			
		// A destination other than the dining table means eating has finished.
		if (!LockedFinishedEating && LockedBackAtCom && customerObj.GetComponent<CustomerInformation>().Info.Destination != myDiningTable) {
			TypeWriter.questCompleted = true; //questCompleted is false
		}

		if (!LockedBackAtCom && LockedCustomerAtCubicle && customerObj.GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Gaming) {
			customerObj.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().StartDecreaseTutorial();
			TypeWriter.questCompleted = true; //questCompleted is false
		}

		//the first time he goes to toilet, it stops, we shld extend it for 20s
		if (!LockedCustomerAtCubicle) {
			if (LockedUnlockJanitor) {
				//record toilet time and "rubbish" generated until he is done
				//inToilet
				if (customerObj.GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Toilet) {
					inToilet = true;
					timerToThrow = 0;
				} 

				if (inToilet && customerObj.GetComponent<CustomerInformation>().Info.Action != CustomerFactory.StatesOfAction.Toilet) {
					customerObj.GetComponent<CustomerInformation> ().Info.Destination.GetComponent<FurnitureInfo> ().StopDecrease();

					//800 ++, after 20s = 1200, leave toilet at 20s, after 20s, rubbish will appear in toilet , then say come next typewriter script
					if (timerToThrow > 150 && GameObject.FindGameObjectsWithTag("Trash").Length < 1) {
						
						customerObj.GetComponent<RubbishGenerator>().enabled = true;
						trash = customerObj.GetComponent<RubbishGenerator> ().throwRubbishTutorial ();
						// Trash hovering stays disabled until the next step, when it is
						// re-enabled.
						trash.GetComponent<MouseHoverOnTrash> ().enabled = false;

						customerObj.GetComponent<RubbishGenerator>().enabled = false;

						TypeWriter.questCompleted = true; //questCompleted is false
					}

					timerToThrow++;
				}
					
			}
		}


		if (!LockedUnlockJanitor) {
			if (LockedCustomerThrowTrash) {
				trash.GetComponent<MouseHoverOnTrash> ().enabled = true;
				TypeWriter.questCompleted = true; //questCompleted is false
			}
		}

		//after janitor throws trash, he will go to computer
		if (!LockedCustomerThrowTrash && LockedCustomerLeft && GameObject.FindGameObjectsWithTag ("Trash").Length == 0) {
			TypeWriter.questCompleted = true; //questCompleted is false
			if (customerObj) {
				customerObj.GetComponent<CustomerInformation>().Info.LeaveShop = true;
			}
		}


		// A destroyed customerObj compares as null in Unity, so this signals that the customer has
		// left.
		if (!LockedCustomerLeft && LockedFixCom && !customerObj) {
			//activate burst display too
			myComTable.GetComponent<Computer>().SmokeCom();
			myComTable.GetComponentInChildren<MouseHoverOnCom>().enabled = true;

			TypeWriter.questCompleted = true; //questCompleted is false
		}

		//put fix completed into explode com
		if (!LockedFixCom && LockedExplodeCom && MouseHoverOnCom.tutorialClicked) {
			TypeWriter.questCompleted = true; //questCompleted is false
		}

	}
}
