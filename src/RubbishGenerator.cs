/*
 * Makes a customer drop litter on a timer while gaming, eating or using the toilet, and works out
 * how much all the litter in the scene lowers happiness. Update returns early during an unfinished
 * tutorial or once the customer is leaving. ThrowRubbish only acts while the RubbishSpam flag in
 * Cheats is set. Spawned pieces are placed at the customer and parented under the object tagged
 * TrashList; the tutorial variant instead hands its piece back to the caller unparented.
 */
using UnityEngine;

public class RubbishGenerator : MonoBehaviour {

    public GameObject Paper;
    public GameObject JuiceBox;

    public float time;
    /// <summary>
    /// Seconds until the next drop, rerolled to a value from 15 to 39 by SetEndTime.
    /// </summary>
    public float timeend;

    //for walking
    public float walkthrowtime;
    public float walkthrowend;

    public GameObject TrashList;

    //how trash affect the dispositions in % for all
    public static float PerTrashAffect;

	// Use this for initialization
	void Start () {
        TrashList = GameObject.FindGameObjectWithTag("TrashList");
        SetEndTime();
        PerTrashAffect = 0.1f;//10%
    }
	
	// Update is called once per frame
	void Update () {
        if (CafeTutorialQuest.Tutorial && !CafeTutorialQuest.NormalTutorialDone)
        {
            return;
        }
	    if(GetComponent<CustomerInformation>().Leave())
        {
            return;
        }

        if (GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Gaming
            || GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Eating
            || GetComponent<CustomerInformation>().Info.Action == CustomerFactory.StatesOfAction.Toilet
            )
        {
            ThrowRubbish();
        }
	}

    private void ThrowRubbish()
    {
        if (!Cheats.RubbishSpam)
            return;

        // The timer only advances on frames where the customer is in one of the three actions, and
        // it resets only after a drop.
        if(time >= timeend)
        {
            int selectedtrash;
            //toilet area does not throw rubbish bottle
            if (GetComponent<CustomerInformation>().Info.Action != CustomerFactory.StatesOfAction.Toilet)
            {
                // The integer overload gives 0 for paper or 1 for a juice box.
                selectedtrash = UnityEngine.Random.Range(0, 2);
            }
            else
            {
                selectedtrash = 0;
            }

            switch (selectedtrash)
            {
                case 0:                    
                    //paper litter
                    var num = UnityEngine.Random.Range(0, 4);
                    //randomize color
                    GameObject temp = GameObject.Instantiate(Paper);
                    // Each axis is scaled independently between 0.3 and 1, so pieces vary in
                    // shape.
                    temp.transform.localScale = new Vector3(UnityEngine.Random.Range(0.3f, 1f), UnityEngine.Random.Range(0.3f, 1f), UnityEngine.Random.Range(0.3f, 1f));
                    temp.transform.position = this.transform.position;
                    // num runs from 0 to 3, and 0 takes the default branch.
                    switch (num)
                    {
                        case 1:
                            temp.GetComponent<Renderer>().material.color = Color.white;
                            break;
                        case 2:
                            temp.GetComponent<Renderer>().material.color = Color.blue;
                            break;
                        case 3:
                            temp.GetComponent<Renderer>().material.color = Color.gray;
                            break;
                        default:
                            temp.GetComponent<Renderer>().material.color = Color.grey;
                            break;
                    }
                    
                    // Rerolls both the drop timer and the walking timer, not only this one.
                    SetEndTime();
                    time = 0;

                    temp.transform.SetParent(TrashList.transform);
                    break;
                case 1:
                    GameObject temp1 = GameObject.Instantiate(JuiceBox);
                    temp1.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
                    temp1.transform.position = this.transform.position;
                    var renderers = temp1.GetComponentsInChildren<Renderer>();
                    for (int index = 0; index < renderers.Length; index++)
                    {
                        // Each child renderer gets its own random opaque colour; Range(0, 256)
                        // yields 0 to 255, which fits a byte.
                        renderers[index].material.color = new Color32((byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), (byte)UnityEngine.Random.Range(0, 256), 255);
                    }

                    SetEndTime();
                    time = 0;

                    temp1.transform.SetParent(TrashList.transform);

                    break;
            }

        }
        else
        {
            time += Time.deltaTime;
        }
        
    }
    
    /// <summary>
    /// Spawns one paper piece at the customer with a larger minimum scale of 0.6. It returns the
    /// piece without parenting it or touching the drop timers, leaving placement to the caller.
    /// </summary>
    public GameObject throwRubbishTutorial()
    {
        var num = UnityEngine.Random.Range(0, 4);
        //randomize color
        GameObject temp = GameObject.Instantiate(Paper);
        temp.transform.localScale = new Vector3(UnityEngine.Random.Range(0.6f, 1f), UnityEngine.Random.Range(0.6f, 1f), UnityEngine.Random.Range(0.6f, 1f));
        temp.transform.position = this.transform.position;
        switch (num)
        {
            case 1:
                temp.GetComponent<Renderer>().material.color = Color.white;
                break;
            case 2:
                temp.GetComponent<Renderer>().material.color = Color.blue;
                break;
            case 3:
                temp.GetComponent<Renderer>().material.color = Color.gray;
                break;
            default:
                temp.GetComponent<Renderer>().material.color = Color.grey;
                break;
        }

        return temp;
    }

    /// <summary>
    /// Walking counterpart of ThrowRubbish with its own timer; the piece it spawns is not parented
    /// under TrashList.
    /// </summary>
    private void WalkThrowRubbish()
    {
        if (walkthrowtime >= walkthrowend)
        {
            var num = UnityEngine.Random.Range(0, 4);
            //randomize color
            GameObject temp = GameObject.Instantiate(Paper);
            temp.transform.localScale = new Vector3(UnityEngine.Random.Range(0.3f, 1f), UnityEngine.Random.Range(0.3f, 1f), UnityEngine.Random.Range(0.3f, 1f));
            temp.transform.position = this.transform.position;
            switch (num)
            {
                case 1:
                    temp.GetComponent<Renderer>().material.color = Color.white;
                    break;
                case 2:
                    temp.GetComponent<Renderer>().material.color = Color.blue;
                    break;
                case 3:
                    temp.GetComponent<Renderer>().material.color = Color.gray;
                    break;
                default:
                    temp.GetComponent<Renderer>().material.color = Color.grey;
                    break;
            }

            SetEndTime();
            walkthrowtime = 0;

        }
        else
        {
            walkthrowtime += Time.deltaTime;
        }
    }

    private void SetEndTime()
    {
        timeend = UnityEngine.Random.Range(15, 40);
        walkthrowend = UnityEngine.Random.Range(15, 40);
    }

    public void UpdateTrashEffectsOnHappiness()
    {
        //set initial affect
        var initialaffect = GetPercentageAffecting();

        // Worked example: 20 Trash objects give 20 × 0.1 = 2, and with StatsDefault at 100,
        // happiness drops by 2 / 100 × 100 = 2. Each call subtracts again, so repeated calls keep
        // lowering happiness.
        GetComponent<CustomerInformation>().Info.Happiness = GetComponent<CustomerInformation>().Info.Happiness - ((initialaffect/ 100f) * (int)GetComponent<CustomerInformation>().Info.StatsDefault);
    }

    public static float GetPercentageAffecting()
    {
        var temp = UnityEngine.GameObject.FindGameObjectsWithTag("Trash");

        // Counts only the objects tagged Trash that are active at the moment of the call.
        return (temp.Length * PerTrashAffect);
    }
}
