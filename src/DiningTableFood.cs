 /*
  * Shows one randomly chosen dessert on a dining table and eats it away piece by piece as the
  * seated customer's hunger rises. FurnitureInfo on the same object calls ShowFood when eating
  * starts, UpdateFood on each hunger increase, and HideFood when no customer is present. ShowFood
  * sets objnow, and UpdateFood reads it to pick the dessert whose pieces it hides. HideFood
  * re-enables every piece's renderer before deactivating both desserts, so the next ShowFood
  * always starts with a whole dessert.
  */
 using UnityEngine;

public class DiningTableFood : MonoBehaviour {
    /// <summary>
    /// Cake and IceCream are the parent objects switched on and off with SetActive; the other
    /// fields are child pieces whose MeshRenderer is disabled to show them eaten.
    /// </summary>
    public GameObject Cake;
    public GameObject IceCream;
    public GameObject Cakeobj;
    public GameObject CakeCherry;

    public GameObject IceCreamScroop1;
    public GameObject IceCreamScroop2;
    public GameObject IceCreamScroop3;
    public GameObject IceCreamScroop4;
    public GameObject IceCreamCherry;
    /// <summary>
    /// True while the ice cream is the served dessert and false for the cake; UpdateFood relies on
    /// ShowFood having set it.
    /// </summary>
    public bool objnow;

    // Use this for initialization
    void Start() {
       
    }
	
	// Update is called once per frame
	void Update () {
        // Requires a FurnitureInfo on the same GameObject, and resets the food every frame for as
        // long as the table has no customer.
        if (!gameObject.GetComponent<FurnitureInfo>().customer)
        {
            HideFood();

        }
	}
    public void UpdateFood(GameObject cus)
    {
        // A StatsDefault of zero would give infinity or NaN.
        double hung = cus.GetComponent<CustomerInformation>().Info.NeedsStats[(int)CustomerFactory.NeedsType.Hunger] /(int)cus.GetComponent<CustomerInformation>().Info.StatsDefault*100;
        if (!objnow) {
            // Each call disables at most one renderer, the one for the highest band reached.
            // Pieces hidden by earlier calls stay hidden until HideFood, so the dessert shrinks as
            // hunger climbs over successive calls.
            if (hung >=100)
            {
                Cakeobj.GetComponent<MeshRenderer>().enabled = false;

            }
            else if (hung > 50) {
                CakeCherry.GetComponent<MeshRenderer>().enabled = false;
            }
        }
        else
        {
            if (hung >= 100)
            {
                IceCreamScroop4.GetComponent<MeshRenderer>().enabled = false;

            }
            else if (hung > 80) {
                IceCreamScroop3.GetComponent<MeshRenderer>().enabled = false;

            }
            else if (hung > 70)
            {
                IceCreamScroop2.GetComponent<MeshRenderer>().enabled = false;

            }
            else if (hung > 60)
            {
                IceCreamScroop1.GetComponent<MeshRenderer>().enabled = false;

            }
            else if (hung > 50)
            {
                IceCreamCherry.GetComponent<MeshRenderer>().enabled = false;
            }

        }
    }
    public void HideFood() {
        // Restores every piece first, so parts eaten during the last meal are visible again the
        // next time a dessert is activated.
        Cakeobj.GetComponent<MeshRenderer>().enabled = true;
        CakeCherry.GetComponent<MeshRenderer>().enabled = true;

        IceCreamScroop1.GetComponent<MeshRenderer>().enabled = true;
        IceCreamScroop2.GetComponent<MeshRenderer>().enabled = true;
        IceCreamScroop3.GetComponent<MeshRenderer>().enabled = true;
        IceCreamScroop4.GetComponent<MeshRenderer>().enabled = true;
        IceCreamCherry.GetComponent<MeshRenderer>().enabled = true;
        
        Cake.SetActive(false);
        IceCream.SetActive(false);
    }
    public void ShowFood() {
        // The integer overload excludes the upper bound, so this is 0 or 1, an even choice between
        // cake and ice cream.
        int random = UnityEngine.Random.Range(0,2);
        if (random == 0) {
            CakeColours();
            Cake.SetActive(true);
            objnow = false;
        }
        else {
            IceCreamColours();
            IceCream.SetActive(true);
            objnow = true;
        }

        // Food stock only drops while an event is running; FurnitureInfo makes a waiting customer
        // leave once stock would go below zero.
        if (CafeEvents.EventTurnOn)             //If the event is on
            CafeEvents.FoodStock--;
        GameObject.Find("ShopInfo").GetComponent<CafeQuests>().UpdateCurrentQuest(CafeQuests.TypeOfQuest.CustomerToServe, 1);
        // Achievement progress is not counted during the tutorial.
        if(!ShopStats.tutorial)
            CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.FoodServed].Current++;

        // Advances the first tutorial quest only while it is the accepted hungry-customers quest,
        // and never beyond its ObjectiveComplete target.
        if (CafeTutorialQuest.ListofQuests[0].Quest == TutorialQuests.TypeOfQuest.HungryCustomers && CafeTutorialQuest.ListofQuests[0].Accepted)
            if(CafeTutorialQuest.ListofQuests[0].Objective < CafeTutorialQuest.ListofQuests[0].ObjectiveComplete)
                    CafeTutorialQuest.ListofQuests[0].Objective ++;
    }

    void IceCreamColours()
    { 
        // Each child piece is coloured on its own: the bowl gets a plate colour, "Cherry 1" keeps
        // its current colour, and every other piece gets an independent random flavour colour.
        MeshRenderer[] CakePieces = IceCream.GetComponentsInChildren<MeshRenderer>();

        for (int i = 0; i < CakePieces.Length; i++)
            switch (CakePieces[i].name)
            {
                case "Bowl":
                    RandomPlateColor(CakePieces[i]);
                    break;
                case "Cherry 1":
                    break;
                default:
                    RandomColor(CakePieces[i]);
                    break;
            }
    }

    void RandomColor(MeshRenderer obj) {
        
        // Range(0, 4) yields 0 to 3, so one of the four cases always runs. Assigning through
        // .material changes this renderer's own material instance rather than the shared asset.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                obj.material.color = Color.white;
                break;
            case 1:
                obj.material.color = new Color32(78,46,40,255);
                break;
            case 2:
                obj.material.color = new Color32(255,51,153,255);
                break;
            case 3:
                obj.material.color = new Color32(255, 130,67,255);
                break;
        }
    }

    void CakeColours() {
        // One random flavour is picked for the whole cake, unlike the ice cream, whose scoops vary
        // independently.
        MeshRenderer[] CakePieces = Cake.GetComponentsInChildren<MeshRenderer>();

        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                for (int i = 0; i < CakePieces.Length; i++)
                    switch (CakePieces[i].name)
                    {
                        default:
                            break;
                        case "Plate":
                            RandomPlateColor(CakePieces[i]);
                            break;
                        case "Cake 1":
                            // Assumes the "Cake 1" renderer has at least two materials; indexes 0
                            // and 1 receive the two colours of the chosen flavour.
                            CakePieces[i].materials[0].color = Color.white;
                            CakePieces[i].materials[1].color = new Color32(255, 200, 142, 255);
                            break;
                    }
                break;
            case 1:
                for (int i = 0; i < CakePieces.Length; i++)
                    switch (CakePieces[i].name)
                    {
                        default:
                            break;
                        case "Plate":
                            RandomPlateColor(CakePieces[i]);
                            break;
                        case "Cake 1":
                            CakePieces[i].materials[0].color = new Color32(78, 46, 40, 255);
                            // Only this flavour changes the second material; the other three cases
                            // give it the same colour.
                            CakePieces[i].materials[1].color = new Color32(52, 30, 21, 255);
                            break;
                    }
                break;
            case 2:
                for (int i = 0; i < CakePieces.Length; i++)
                    switch (CakePieces[i].name)
                    {
                        default:
                            break;
                        case "Plate":
                            RandomPlateColor(CakePieces[i]);
                            break;
                        case "Cake 1":
                            CakePieces[i].materials[0].color = new Color32(255, 51, 153, 255);
                            CakePieces[i].materials[1].color = new Color32(255, 200, 142, 255);
                            break;
                    }
                break;
            case 3:
                for (int i = 0; i < CakePieces.Length; i++)
                    switch (CakePieces[i].name)
                    {
                        default:
                            break;
                        case "Plate":
                            RandomPlateColor(CakePieces[i]);
                            break;
                        case "Cake 1":
                            CakePieces[i].materials[0].color = new Color32(255, 130,67, 255);
                            CakePieces[i].materials[1].color = new Color32(255,200,142,255);
                            break;
                    }
                break;
        }
    }

    void RandomPlateColor(MeshRenderer obj) {

        // Picks one of four plate colours uniformly, used both for the cake's plate and the ice
        // cream's bowl.
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                obj.material.color = Color.white;
                break;
            case 1:
                obj.material.color = new Color32(128, 0, 128, 255);
                break;
            case 2:
                obj.material.color = Color.blue;
                break;
            case 3:
                obj.material.color = Color.cyan;
                break;
        }
    }
}
