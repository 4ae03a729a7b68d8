/*
 * Tracks tutorial progress as flag arrays, one per track, kept in static structs so every script
 * reads the same state. Awake builds each array sized by its EndOfTutorial value, with all flags
 * false. Each progress check marks at most one step per call through UpdateList, which sets the
 * flag and sets Time.timeScale to 0, freezing the game at every completed step. The customer track
 * advances in a fixed order by scanning objects tagged Customer. The movement track accepts its
 * keys in any order and finishes once every flag is true.
 */
using System.Linq;
using UnityEngine;

public class GameTutorial : MonoBehaviour {

    /// <summary>
    /// Flags are indexed by States. EndOfTutorial only sizes the array, which gives nine customer
    /// steps.
    /// </summary>
    public struct CustomerTutorial
    {
        public bool[] listofStates;
        public enum States
        {
            EnterCafe = 0,
            UseComp, 
            Hungry,
            Toilet,
            Serve,
            Served,
            Pay,
            Leaving,
            Leave,
            EndOfTutorial
        }
    };

    public struct EmployeeTutorial
    {
        public bool[] listOfHires;
        public enum States
        {
           Technician = 0,
           Waiter,
           Cleaner,
           EndOfTutorial
        }
    };

    public struct BuildTutorial
    {
        public bool[] listOfBuild;
        public enum States
        {
            Categories = 0,
            ControlIntros,
            BuildComp,
            BuildDining,
            BuildToilet,
            EndOfTutorial
        }
    }

    /// <summary>
    /// listOfMovement holds the five movement flags. CompareTutorial is an all-true array of the
    /// same length that serves as the finished pattern. TutorialDone stops further checks once the
    /// two match.
    /// </summary>
    public struct PlayerMovementTutorial
    {
        public bool[] listOfMovement;
        public bool TutorialDone;

        public enum States
        {
            W = 0,
            S,
            A,
            D,
            RightClick,
            EndOfTutorial
        }

        public bool[] CompareTutorial;
    }

    /// <summary>
    /// Inspector switch, copied to the static TutorialOn in Awake.
    /// </summary>
    public bool TurnTutorialOn = false;
    public static bool TutorialOn;

    public GameObject[] CustomerHelpPage;
    public GameObject[] EmployeeHelpPage;
    public GameObject[] BuildModeHelpPage;
    public GameObject[] PlayerModeHelpPage;

    public static CustomerTutorial TutorialOnCustomer;
    public static EmployeeTutorial TutorialOnEmployee;
    public static BuildTutorial TutorialOnBuild;
    public static PlayerMovementTutorial TutorialOnMovement;

    /// <summary>
    /// Mouse position from the previous frame, used to require that the mouse is moving when the
    /// right-click step is taken.
    /// </summary>
    Vector3 mousepos;
    
    // Use this for initialization
    void Awake()
    {
       InitializeLists();
    }

    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    /// <summary>
    /// Advances the customer track by at most one step per call. Each branch is reached only when
    /// all earlier flags are set, so UseComp is checked only after EnterCafe. A step is marked when
    /// any Customer-tagged object is in the matching action. If none is, the call changes nothing
    /// and the same step is checked next time.
    /// </summary>
    void CustomerModeTutorial()
    {
        if(!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.EnterCafe])
        {
            // EnterCafe needs CustomerFactory to have counted at least one customer.
            if(CustomerFactory.totalcustomers > 0)
            {
                UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.EnterCafe);
            }
            else
            {
                return;
            }
        }
        else if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.UseComp])
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < objs.Length; ++i)
            {
                if (objs[i].GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Gaming)
                {
                    UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.UseComp);
                    return;
                }
            }
        }
        else if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Hungry] ||
                 !TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Toilet] ||
                 !TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Serve] ||
                 !TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Served])
        {
            // Hungry, Serve, Served and Toilet share one branch, but inside it they are taken one
            // at a time in this order: queued to eat, eating, eating at a destination whose
            // FurnitureInfo.wait is false, then queued for the toilet.
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Customer");
            if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Hungry])
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    if (objs[i].GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.QEat)
                    {
                        UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Hungry);
                        return;
                    }
                }
            }
            else if(!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Serve])
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    if (objs[i].GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Eating)
                    {
                        UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Serve);
                        return;
                    }
                }
            }
            else if(!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Served])
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    // Destination is tested for null before its FurnitureInfo is read.
                    if (objs[i].GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Eating
                        && objs[i].GetComponent<CustomerInformation>().Info.Destination 
                        && !objs[i].GetComponent<CustomerInformation>().Info.Destination.GetComponent<FurnitureInfo>().wait)
                    {
                        UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Served);
                        return;
                    }
                }
            }
            else if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Toilet])
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    if (objs[i].GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.QToilet)
                    {
                        UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Toilet);
                        return;
                    }
                }
            }
        }
        else if(!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Pay])
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < objs.Length; ++i)
            {
                // Pay needs a leaving customer who spent more than zero. The next step, Leaving,
                // needs one who spent exactly zero.
                if(objs[i].GetComponent<CustomerInformation>().Info.LeaveShop &&
                objs[i].GetComponent<CustomerInformation>().Info.TotalSpent > 0.0)
                {
                    UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Pay);
                    return;
                }
            }
        }
        else if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Leaving])
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < objs.Length; ++i)
            {
                if (objs[i].GetComponent<CustomerInformation>().Info.LeaveShop &&
                objs[i].GetComponent<CustomerInformation>().Info.TotalSpent == 0.0)
                {
                    UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Leaving);
                    return;
                }
            }
        }
        else if (!TutorialOnCustomer.listofStates[(int)CustomerTutorial.States.Leave])
        {
            GameObject[] objs = GameObject.FindGameObjectsWithTag("Customer");
            for (int i = 0; i < objs.Length; ++i)
            {
                // Leave needs a leaving customer that has a destination, has visited set and has
                // entered clear.
                if (objs[i].GetComponent<CustomerInformation>().Info.LeaveShop &&
                 objs[i].GetComponent<CustomerInformation>().Info.Destination &&
                 objs[i].GetComponent<CustomerInformation>().visited &&
                 !objs[i].GetComponent<CustomerInformation>().entered)
                {
                    UpdateList(TutorialOnCustomer.listofStates, (int)CustomerTutorial.States.Leave);
                    return;
                }
            }
        }
    }

    void EventsTutorial()
    {
    }

    void WorkersModeTutorial()
    {
        
    }

    void BuildModeTutorial()
    {
        
    }

    /// <summary>
    /// Runs only while the movement track is unfinished and CafeTutorialQuest.currtutorial is 2.
    /// Each call marks at most one of W, S, A or D on its key press, in any order, then returns.
    /// The track is marked done on the first call after all five flags match CompareTutorial.
    /// </summary>
    public void PlayerModeTutorial()
    {
        if (TutorialOnMovement.TutorialDone || CafeTutorialQuest.currtutorial != 2)
            return;

        if(TutorialOnMovement.listOfMovement.SequenceEqual(TutorialOnMovement.CompareTutorial))
        {
            TutorialOnMovement.TutorialDone = true;
            return;
        }

        if(!TutorialOnMovement.listOfMovement[(int)PlayerMovementTutorial.States.W] && Input.GetKeyDown(KeyCode.W))
        {
            UpdateList(TutorialOnMovement.listOfMovement, (int)PlayerMovementTutorial.States.W);
            return;
        }

        if (!TutorialOnMovement.listOfMovement[(int)PlayerMovementTutorial.States.S] && Input.GetKeyDown(KeyCode.S))
        {
            UpdateList(TutorialOnMovement.listOfMovement, (int)PlayerMovementTutorial.States.S);
            return;
        }

        if (!TutorialOnMovement.listOfMovement[(int)PlayerMovementTutorial.States.A] && Input.GetKeyDown(KeyCode.A))
        {
            UpdateList(TutorialOnMovement.listOfMovement, (int)PlayerMovementTutorial.States.A);
            return;
        }

        if (!TutorialOnMovement.listOfMovement[(int)PlayerMovementTutorial.States.D] && Input.GetKeyDown(KeyCode.D))
        {
            UpdateList(TutorialOnMovement.listOfMovement, (int)PlayerMovementTutorial.States.D);
            // Recording the mouse position here gives the right-click check its first reference
            // point.
            mousepos = Input.mousePosition;
            return;
        }

        // Runs whenever no key step was marked this call, even before W, S, A and D are done.
        if (!TutorialOnMovement.listOfMovement[(int)PlayerMovementTutorial.States.RightClick])
        {
            // Screen distance in pixels, ignoring z. Example: last frame (100,100) and now
            // (103,104) gives 5, so a right-click now counts; a still mouse gives 0 and does not.
            Vector3 distance = Input.mousePosition - mousepos;
            float dist = Mathf.Sqrt(distance.x*distance.x + distance.y*distance.y);

            if(Input.GetMouseButtonDown(1) && dist > 1.0f)
            {
                UpdateList(TutorialOnMovement.listOfMovement, (int)PlayerMovementTutorial.States.RightClick);
                return;
            }

            // Updated on every call without a qualifying click, so the test always compares
            // against the previous call.
            mousepos = Input.mousePosition;
        }
    }

    /// <summary>
    /// Shared by all tracks. Arrays are references, so writing into the passed array changes the
    /// static struct's array directly. Setting timeScale to 0 pauses the game at every completed
    /// step.
    /// </summary>
    void UpdateList(bool[] list, int index)
    {
        list[index] = true;

        Time.timeScale = 0;
    }

    void InitializeLists()
    {
        // Static state is rebuilt in every Awake, so loading the scene again restarts all tracks.
        TutorialOn = TurnTutorialOn;
        TutorialOnCustomer = new CustomerTutorial();
        // The explicit false fill matches the default bool value of a new array.
        TutorialOnCustomer.listofStates = new bool[(int)CustomerTutorial.States.EndOfTutorial];
        for (int i = 0; i < TutorialOnCustomer.listofStates.Length; ++i)
        {
            TutorialOnCustomer.listofStates[i] = false;
        }

        TutorialOnEmployee = new EmployeeTutorial();
        TutorialOnEmployee.listOfHires = new bool[(int)EmployeeTutorial.States.EndOfTutorial];
        for (int i = 0; i < TutorialOnEmployee.listOfHires.Length; ++i)
        {
            TutorialOnEmployee.listOfHires[i] = false;
        }
        
        TutorialOnBuild = new BuildTutorial();
        TutorialOnBuild.listOfBuild = new bool[(int)BuildTutorial.States.EndOfTutorial];
        for (int i = 0; i < TutorialOnBuild.listOfBuild.Length; ++i)
        {
            TutorialOnBuild.listOfBuild[i] = false;
        }

        TutorialOnMovement = new PlayerMovementTutorial();
        TutorialOnMovement.listOfMovement = new bool[(int)PlayerMovementTutorial.States.EndOfTutorial];
        // CompareTutorial is filled with true so SequenceEqual succeeds only once all five
        // movement flags are set.
        TutorialOnMovement.CompareTutorial = new bool[(int)PlayerMovementTutorial.States.EndOfTutorial];
        for (int i = 0; i < TutorialOnMovement.listOfMovement.Length; ++i)
        {
            TutorialOnMovement.listOfMovement[i] = false;
            TutorialOnMovement.CompareTutorial[i] = true;
        }
        TutorialOnMovement.TutorialDone = false;
    }
}
