/*
 * Runs the cafe's random trouble events and the Famous special event, together with the service,
 * food-stock and expansion buttons tied to them. Update drives everything each frame: it refreshes
 * the buttons and event icons first, then, while events are on and the shop is open, EventUpdates
 * either starts an event or advances the current one through its handler. Pests or low stock start
 * an event at once; otherwise a random roll follows a 60-second cooldown during hours 12 to 21.
 * Each handler sets up its event on its first call, marks affected furniture through
 * FurnitureInfo.EventOn, and puts eventnow back to None when its condition clears. The shared
 * state sits in static fields that Awake resets, so other scripts can read and change the current
 * event, the stock and the service calls.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The public non-static fields are serialized scene references and sprites. The static fields
/// carry the event, stock and service state and are all reset by Awake.
/// </summary>
public class CafeEvents : MonoBehaviour
{
    /// <summary>
    /// One enum serves both slots: eventnow takes the trouble values, and specialeventnow is only
    /// compared here against None and Famous.
    /// </summary>
    public enum Events { None, Thief, PowerDown, WaterDown, LowFood, Hackers, CloggedToilets, RodentsInfestion, Famous }

    /// <summary>
    /// The current trouble event. Only one runs at a time, and None lets EventUpdates start a new
    /// one.
    /// </summary>
    public static Events eventnow, specialeventnow;

    /// <summary>
    /// Master switch read by Update. While it is false, any running event is wound down each frame
    /// and no new one starts.
    /// </summary>
    public static bool EventTurnOn;

    /// <summary>
    /// Direction of the event icon's alpha pulse in UpdateEventState: true fades out, false fades
    /// back in.
    /// </summary>
    public static bool effect;
    /// <summary>
    /// Cooldown between events: EventJustEndTime is reset to 0 when an event starts and counts up
    /// by deltaTime only while no event runs, until it reaches EventJustEndTimeEnd (60 s).
    /// </summary>
    public static float EventJustEndTime, EventJustEndTimeEnd;

    public GameObject EventUI,SpecialEventUI;

    public Sprite ThiefImg, NoPowerImg, NoWaterImg, HackersImg, LowFoodImg, NoFoodImg, FamousImg, CloggedToiletImg, RodentInfestionImg;

    /// <summary>
    /// When true, AutoCall answers the current event with its service while the shop is open.
    /// </summary>
    public static bool auto;

    /// <summary>
    /// Its NPCNotificationController is told about new events and about service NPCs arriving or
    /// leaving.
    /// </summary>
    public GameObject NPCNotification;
 
    /// <summary>
    /// Set by CreateThief. The Thief event lasts until this is false again.
    /// </summary>
    public static bool ThiefHere;
    /// <summary>
    /// Objects tagged Entry, gathered once in Start, so entries added later are not seen.
    /// CreateThief spawns the thief at one of them.
    /// </summary>
    private GameObject[] exits;

    public static bool PoliceCalled;
    /// <summary>
    /// Awake gives the police timer a 5 s span, but CallPolice restarts PoliceTime at 0 with a 1 s
    /// span.
    /// </summary>
    public static float PoliceTime, PoliceTimeEnd;

    /// <summary>
    /// Power outage timer. ShutDownTimeEnd is drawn when the outage starts, and the instance flag
    /// ShutDown records that the computers have been switched off.
    /// </summary>
    private static float ShutDownTime, ShutDownTimeEnd; private bool ShutDown;
    /// <summary>
    /// Water outage counterpart of the power fields, applied to toilets instead of computers.
    /// </summary>
    private static float WaterDownTime, WaterDownTimeEnd; private bool WaterDown;
    /// <summary>
    /// Set once LowFoodEvent has taken up the current LowFood event, and cleared when the stock is
    /// back to 10 or more.
    /// </summary>
    private static bool LowFood;

    /// <summary>
    /// Stock starts at 50 of 100. A FoodStock under 10 starts a LowFood event at once, and at 0 the
    /// stock panel blinks red.
    /// </summary>
    public static int FoodStock, MaxFoodStock, SizeOfExpansion, MaxSizeOfExpansion;
    public static double PerFoodStockCost;
    public static double CostOfExpansion;

    /// <summary>
    /// Delivery timer. CallDeliveryMan restarts it with a span of 3 to 5 whole seconds.
    /// </summary>
    public static float DeliveryTime, DeliveryTimeEnd;
    /// <summary>
    /// True from the moment of a call. It keeps CallDeliveryMan and AutoCall from ordering again
    /// and keeps the order button from being re-enabled, until it is cleared.
    /// </summary>
    public static bool Ordered;
    /// <summary>
    /// Units in the current order, which is the gap to MaxFoodStock at the time of the call.
    /// </summary>
    public static int OrderAmt;

    /// <summary>
    /// Expansion progress: ordered units add to OrderAmountToExpand. Reaching
    /// OrderTotalAmountToExpand grants ExpansionAllowed and multiplies the threshold by
    /// ExpansionScale, giving 50, 150, 450 and so on.
    /// </summary>
    public static int OrderAmountToExpand, OrderTotalAmountToExpand, ExpansionScale;
    public static bool ExpansionAllowed;

    private bool Hackers;
    /// <summary>
    /// Set when the IT service is called. The arrival span is redrawn as 3 to 5 s on each call.
    /// </summary>
    public static bool ITCalled;
    public static float ITArrivalTime, ITArrivalTimeEnd;
    
    private static bool CloggedToilet;
    public static bool PlumberCalled;
    public static float PlumberArrivalTime, PlumberArrivalTimeEnd;
    
    private static bool RodentInfestion;
    /// <summary>
    /// Regrowth timer. While pests remain, RodentInfestionEvent spawns another one every 15 s.
    /// </summary>
    private static float RodentInfestionTime, RodentInfestionTimeEnd;
    public static bool PestControlCalled;
    public static float PestControlTime, PestControlTimeEnd;
    /// <summary>
    /// Pests is the prefab spawned at each infestation step. PestsList is its parent and is looked
    /// up by name in Awake.
    /// </summary>
    public GameObject Pests, PestsList;

    /// <summary>
    /// Length of the running Famous event, set to 30 s when it starts.
    /// </summary>
    private static float FamousTime, FamousTimeEnd;
    public static float FamousParticleTime, FamousParticleTimeEnd;
    public ParticleSystem SpecialEventSystem, SpecialEventSystem1;
    private static bool Famous;
    /// <summary>
    /// FamousTotal over FamousRequiredTotal (10) sets the grey level of the special-event icon.
    /// FamousEvent zeroes FamousTotal when the event begins.
    /// </summary>
    public static int FamousTotal, FamousRequiredTotal;
    /// <summary>
    /// 0.5 while Famous runs and 1 otherwise. This class only writes it.
    /// </summary>
    public static float FamousScale;
    /// <summary>
    /// Set once the Famous icon has been applied. Only Awake clears it.
    /// </summary>
    public static bool SpecialEventActivate;
    public GameObject SpecialEventUIEffect;


    //Buttons
    public GameObject OrderFoodStockBtn, CallPlumberBtn, CallPestControlBtn, CallPoliceBtn, CallITBtn;
    /// <summary>
    /// True until expansion is first allowed. After that, only Awake sets it again.
    /// </summary>
    public static bool lockedexpansion;
    public GameObject ExpandFoodStockBtn;
    public Sprite LockedBtnImage, ExpandFoodStockBtnImage, LockedExpandFoodStockBtnImage;

    /// <summary>
    /// Each service stays locked until CreateEventNow first starts its event. A locked button shows
    /// LockedBtnImage and has no sprite-swap transition.
    /// </summary>
    public static bool LockedPlumber, LockedPestControl, LockedPolice, LockedIT;
    /// <summary>
    /// Makes sure each service's first call during the tutorial Events quest counts once toward its
    /// objective.
    /// </summary>
    public static bool FirstCallPlumber, FirstCallPestControl, FirstCallPolice, FirstCallIT;
    /// <summary>
    /// Sprites for unlocked call buttons by index: 0 police, 1 plumber, 2 pest control, 3 IT. The
    /// array needs at least four entries.
    /// </summary>
    public Sprite[] CallImgs;

    public GameObject FoodStockUIEffect;
    /// <summary>
    /// Pending copies of the stock-up effect. UpdateFoodStockIncreaseEffect spawns one every 0.1 s
    /// of real time.
    /// </summary>
    public static int FoodStockEffectToAdd;
    public static float FoodStockEffectTime, FoodStockEffectTimeEnd;
    public static float FoodStockNoneTime, FoodStockNoneTimeEnd;
    /// <summary>
    /// Direction of the expand button's pulse: true brightens it, false darkens it.
    /// </summary>
    private bool FoodStockBtnEffect;
    /// <summary>
    /// Phase of the empty-stock blink: false fades the panel toward red, true fades it back toward
    /// white.
    /// </summary>
    private bool FoodStockEffect;

    /// <summary>
    /// Found by tag in Start. While the shop is closed, it is hidden along with the pests in build
    /// mode.
    /// </summary>
    private GameObject trashlist;



    /// <summary>
    /// Resets every static to its start value, because static fields keep their values across scene
    /// loads. It runs before Start, which looks up the scene objects that the handlers use.
    /// </summary>
    private void Awake()
    {
        specialeventnow = eventnow = Events.None;

        EventTurnOn = true;
        // Starting the cooldown full lets the first roll happen as soon as the shop is open during
        // event hours.
        EventJustEndTime = EventJustEndTimeEnd = 60f;

        //Effect
        effect = true;

        if (EventUI)
        {
            EventUI.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }

        if (SpecialEventSystem)
        {
            SpecialEventSystem.Stop();
            SpecialEventSystem.Clear();
            SpecialEventSystem1.Stop();
            SpecialEventSystem1.Clear();
        }


        auto = false;

        LockedIT = LockedPolice = LockedPestControl = LockedPlumber = true;
        FirstCallIT = FirstCallPolice = FirstCallPestControl = FirstCallPlumber = false;

        //Police
        ThiefHere = false;
        PoliceCalled = false;
        PoliceTime = 0f; PoliceTimeEnd = 5f;

        //Unavailable
        //Power
        ShutDownTime = ShutDownTimeEnd = 0f; ShutDown = false;
        //Water
        WaterDownTime = WaterDownTimeEnd = 0f; WaterDown = false;
        //Low Food Stock
        LowFood = false;
        FoodStock = 50;
        MaxFoodStock = 100; 
        CostOfExpansion = 200f;
        SizeOfExpansion = 10; 
        MaxSizeOfExpansion = 1000;
        PerFoodStockCost = 5f;

        //Deliverman
        DeliveryTime = 0f;
        DeliveryTimeEnd = 10f;
        Ordered = false;
        OrderAmt = 0;

        OrderAmountToExpand = 0;
        // The first expansion needs 50 ordered units, and each grant multiplies the target by 3.
        OrderTotalAmountToExpand = 50;
        ExpansionScale = 3;
        ExpansionAllowed = false;
        lockedexpansion = true;

        //IT Guy
        Hackers = false;
        ITCalled = false;
        ITArrivalTime = 0f;
        ITArrivalTimeEnd = 5f;
        

        //Plumber
        CloggedToilet = false;
        PlumberCalled = false;
        PlumberArrivalTime = 0f;
        PlumberArrivalTimeEnd = 5f;

        //Pest Control
        RodentInfestion=false;
        PestControlCalled = false;
        PestControlTime = PestControlTimeEnd = 0f;
        RodentInfestionTime = RodentInfestionTimeEnd = 0f;
        // This replaces any inspector value with the object named MyPests.
        PestsList = GameObject.Find("MyPests");


        //Special Event
        FamousParticleTime = FamousParticleTimeEnd = 0f;
        FamousTime = FamousTimeEnd = 0;
        Famous = false;
        FamousTotal = 0; FamousRequiredTotal = 10;
        FamousScale = 1f;
        SpecialEventActivate = false;

        //Effect
        FoodStockEffectToAdd = 0; 
        FoodStockEffectTime = 0f;FoodStockEffectTimeEnd = 0.10f;
        FoodStockBtnEffect = false;

        FoodStockNoneTime = 0f;FoodStockNoneTimeEnd = 1f;
        FoodStockEffect = false;
    }

    void Start()
    {
        // Looked up once here. CreateThief indexes this array, so it must be filled before the
        // first Thief event.
        exits = GameObject.FindGameObjectsWithTag("Entry");
        trashlist = GameObject.FindGameObjectWithTag("TrashList");
    }
    
    /// <summary>
    /// Per-frame driver. The UI refreshers run first and read the event state left by the previous
    /// frame, and the event logic runs after them.
    /// </summary>
    void Update()
    {
        // During the tutorial, neither the UI nor the events update.
        if (ShopStats.tutorial)
        {
            return;
        }

        
        UpdateBtns();
        UpdateFoodStockBtn();
        UpdateFoodStockFeedback();
        UpdateFoodStockIncreaseEffect();
        UpdateEventState();
        UpdateSpecialEventState();

        if (EventTurnOn)
        {
            // Events advance only while the shop is open, and not during the normal tutorial until
            // it is done.
            if (ShopStats.StatsofGame.IsOpen() && !(CafeTutorialQuest.Tutorial && !CafeTutorialQuest.NormalTutorialDone))
            {
                // Pests hidden by build mode while the shop was closed are shown again whenever
                // events run.
                if (!PestsList.activeSelf)
                {
                    PestsList.SetActive(true);
                }
                EventUpdates();
                SpecialEventsUpdates();
            }
            else
            {
                // Closing the shop ends the Famous event: its scale goes back to normal and the
                // next one starts its own timer. FamousTotal stays as it is.
                // UpdateSpecialEventState clears the particles and UI while closed.
                if(specialeventnow != Events.None)
                {
                    SpecialEventUIEffect.SetActive(false);
                    specialeventnow = Events.None;
                    Famous = false;
                    FamousScale = 1f;
                }

                // While the shop is closed, build mode hides the pests and trash, and normal mode
                // shows them again.
                if (CurrentMode.inBuildMode)
                {
                    if (PestsList.activeSelf)
                    {
                        PestsList.SetActive(false);
                    }
                    if (trashlist.activeSelf)
                    {
                        trashlist.SetActive(false);
                    }
                }
                else
                {
                    if (!PestsList.activeSelf)
                    {
                        PestsList.SetActive(true);
                    }
                    if (!trashlist.activeSelf)
                    {
                        trashlist.SetActive(true);
                    }
                }
            }


        }
        else
        {
            // Reset everything
            if(eventnow != Events.None)
            {
                // With events switched off, the current event is wound down. Jumping the outage
                // timer to its end makes the handler take its finishing branch, which clears
                // EventOn on the computers or toilets. For example, with ShutDownTimeEnd at 20,
                // ShutDownTime becomes 20 and PowerShutDown switches the computers back on.
                if (ShutDown || WaterDown)
                {
                    if (ShutDown)
                    {
                        ShutDownTime = ShutDownTimeEnd;
                        PowerShutDown();
                    }
                    else if(WaterDown)
                    {
                        WaterDownTime = WaterDownTimeEnd;
                        WaterShutDown();
                    }
                    eventnow = Events.None;
                }
                else if (eventnow != Events.Thief)
                {
                    if (eventnow == Events.RodentsInfestion)
                    {
                        // Every pest in the scene is destroyed, so the infestation cannot restart
                        // itself through the pest check in EventUpdates.
                        GameObject[] pests = GameObject.FindGameObjectsWithTag("Pest");
                        for (int i = 0; i < pests.Length; i++)
                        {
                            Destroy(pests[i].gameObject);
                        }
                    }
                    // The event's own flags go too, so the next such event sets itself up afresh;
                    // each piece drops its EventOn once it is free (FurnitureInfo).
                    Hackers = CloggedToilet = LowFood = RodentInfestion = false;
                    eventnow = Events.None;
                }
            }

            if(specialeventnow != Events.None)
            {
                // Unlike the closing-shop path, this also zeroes FamousTotal and stops and clears
                // both particle systems.
                if (specialeventnow == Events.Famous)
                {
                    FamousTime = FamousTimeEnd;
                    FamousTotal = 0;
                    Famous = false;
                    FamousScale = 1f;
                    SpecialEventSystem.Stop();
                    SpecialEventSystem.Clear();
                    SpecialEventSystem1.Stop();
                    SpecialEventSystem1.Clear();
                    SpecialEventUIEffect.SetActive(false);
                }
                specialeventnow = Events.None;
            }
        }


    }

    /// <summary>
    /// Starts or advances the trouble event. Update calls it only while events are on and the shop
    /// is open.
    /// </summary>
    void EventUpdates()
    {
        // Is there no current event? (Event calamity)
        if (eventnow == Events.None)
        {
            // Pests, or a stock under 10, start an event at once, even during the cooldown or
            // outside hours. This path resets the cooldown but does not count toward quests or
            // achievements as CreateEventNow does.
            if (GameObject.FindGameObjectWithTag("Pest"))
            {
                eventnow = Events.RodentsInfestion;
                NPCNotification.GetComponent<NPCNotificationController>().UpdateEventInfo();
                EventJustEndTime = 0f;
                return;
            }
            else if (FoodStock < 10)
            {
                eventnow = Events.LowFood;
                NPCNotification.GetComponent<NPCNotificationController>().UpdateEventInfo();
                EventJustEndTime = 0f;
                return;
            }
        }
        // If currently there is none, wait until EventJustEndTime reaches EventJustEndTimeEnd so the event won't spam
        if (eventnow == Events.None && EventJustEndTime < EventJustEndTimeEnd)
        {
            // The cooldown counts game time, since deltaTime follows timeScale.
            EventJustEndTime += Time.deltaTime;
        }

        // If there is no event and the hour is after 11 and before 22, start an event
        else if (eventnow == Events.None && ShopStats.StatsofGame.GetCurrentHrs() > 11 && ShopStats.StatsofGame.GetCurrentHrs() < 22)
        {
            if (GameObject.FindGameObjectWithTag("Pest"))
            {
                eventnow = Events.RodentsInfestion;
                NPCNotification.GetComponent<NPCNotificationController>().UpdateEventInfo();
            }
            else if (FoodStock < 10)
            {
                eventnow = Events.LowFood;
                NPCNotification.GetComponent<NPCNotificationController>().UpdateEventInfo();
            }
            else
            {
                // Each frame makes one roll, and most rolls start nothing, so the chance repeats
                // every frame until one lands.
                CreateEventNow();
            }
        }
        // Otherwise, go on with the current event update
        else
        {
            // Each handler returns at once unless eventnow is its own event, so only one of them
            // does work. A handler that ends its event leaves None for those after it.
            Thief();
            PowerShutDown();
            WaterShutDown();
            ComputersHack();
            LowFoodEvent();
            CloggingToilet();
            RodentInfestionEvent();

            // Runs after the handlers, so it sees the event as they left it this frame.
            AutoCall();

            // If it is not during specfied hours and there is no current event but EventJustEndTime has reached EventJustEndTimeEnd, reset EventJustEndTime
            if (eventnow == Events.None && EventJustEndTime >= EventJustEndTimeEnd)
            {
                // Outside event hours, this restarts the cooldown each time it fills. Once the
                // hours return, a roll may still have to wait up to 60 s.
                EventJustEndTime = 0f;
            }
        }
    }

    void CreateEventNow()
    {
        // Integer Random.Range excludes its top, so eventnum runs from 0 to 508. Thief takes 481
        // to 485 (5 values), Hackers 492 to 496 (5), CloggedToilets 502 to 504 (3) and
        // RodentsInfestion 505 to 507 (3). Every other value starts nothing. Each event also needs
        // its condition: money, a computer set, a toilet or a dining set. No branch here picks
        // PowerDown or WaterDown.
        int eventnum = Random.Range(0, 509);

        if (eventnum > 480 && eventnum <= 485 && ShopStats.OverallInfo.Money > 0)
        {
            eventnow = Events.Thief;
            CreateThief();
            // The first Thief event unlocks the police service and queues two messages on
            // UnlockedScreen. The other services unlock the same way.
            if (LockedPolice)
            {
                LockedPolice = false;
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Police Service Unlocked!\n(Under MENU -> SERVICES)");
                GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Thief Event Unlocked!\n\nGo to MENU -> SERVICES to call the Policeman!");
            }
        }
        else if (eventnum > 485 && eventnum <= 488 || eventnum > 488 && eventnum <= 491)      //Outage =/= event
        {
            
        }
        else if (eventnum > 491 && eventnum <= 496)
        {
            if (GameObject.FindGameObjectWithTag("PoorComSet") || GameObject.FindGameObjectWithTag("AvgComSet") || GameObject.FindGameObjectWithTag("BestComSet"))
            {
                eventnow = Events.Hackers;
                if (LockedIT)
                {
                    LockedIT = false;
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("IT Service Unlocked!\n(Under MENU -> SERVICES)");
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Hackers Event Unlocked!\n\nGo to MENU -> SERVICES to call the IT Service!");
                }
            }
        }
        else if (eventnum > 496 && eventnum <= 501)
        {
            
        }
        else if (eventnum > 501 && eventnum <= 504)
        {
            if (GameObject.FindGameObjectWithTag("Toilet"))
            {
                eventnow = Events.CloggedToilets;
                if (LockedPlumber)
                {
                    LockedPlumber = false;
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Plumber Service Unlocked!\n(Under MENU -> SERVICES)");
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Toilets Clogged Event Unlocked!\n\nGo to MENU -> SERVICES to call the Plumber!");
                }
            }
        }
        else if (eventnum > 504 && eventnum <= 507)
        {
            if (GameObject.FindGameObjectWithTag("PoorDineSet") || GameObject.FindGameObjectWithTag("AvgDineSet") || GameObject.FindGameObjectWithTag("BestDineSet"))
            {
                eventnow = Events.RodentsInfestion;
                if (LockedPestControl)
                {
                    LockedPestControl = false;
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Pest Control Service Unlocked!\n(Under MENU -> SERVICES)");
                    GameObject.Find("UnlockedScreen").GetComponent<UnlockedItemUI>().NewUnlockItem("Rodent Infestation Event Unlocked!\n\nGo to MENU -> SERVICES to call the Pest Control!");
                }
            }
        }
       

        // Any event started by the roll resets the cooldown and counts one toward the Events quest
        // and the Events achievement.
        if (eventnow != Events.None)
        {
            EventJustEndTime = 0f;
            GetComponent<CafeQuests>().UpdateCurrentQuest(CafeQuests.TypeOfQuest.Events, 1f);
            NPCNotification.GetComponent<NPCNotificationController>().UpdateEventInfo();
            CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.Events].Current ++;
        }
    }
    
    /// <summary>
    /// Only Famous is handled, and FamousEvent checks the value again itself.
    /// </summary>
    void SpecialEventsUpdates()
    {
        if (specialeventnow == Events.None)
        {
            return;
        }
        else
        {
            FamousEvent();
        }
    }

    /// <summary>
    /// Keeps the special-event icon in step with the state each frame. The icon is cleared while
    /// events are off or the shop is closed, shown as grey progress while waiting, and flashes in
    /// colours during Famous.
    /// </summary>
    void UpdateSpecialEventState()
    {
        if (!EventTurnOn || !ShopStats.StatsofGame.IsOpen())
        {
            // The texture doubles as a one-time flag: the particle systems are stopped and cleared
            // only on the frame the texture is removed.
            if (SpecialEventUI.GetComponent<RawImage>().texture)
            {
                SpecialEventUI.GetComponent<RawImage>().texture = null;
                SpecialEventUI.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                SpecialEventSystem.Stop(); SpecialEventSystem.Clear();
                SpecialEventSystem1.Stop(); SpecialEventSystem1.Clear();
            }
            // The icon stays visible while the shop is closed once some progress toward Famous has
            // been made.
            if(FamousTotal == 0 && SpecialEventUI.activeSelf)
            {
                SpecialEventUI.SetActive(false);
            }

            if (SpecialEventUIEffect.activeSelf)
            {
                SpecialEventUI.SetActive(false);
            }
            
        }
        else if (specialeventnow == Events.None)
        {
            if (!SpecialEventUI.GetComponent<RawImage>().texture)
            {
                SpecialEventUI.GetComponent<RawImage>().texture = FamousImg.texture;
            }
            // Brightness shows progress: FamousTotal 4 of 10 gives a grey of 0.4, and 10 of 10
            // gives full white. The float cast keeps integer division from giving 0.
            float grey = (float)FamousTotal / FamousRequiredTotal;
            SpecialEventUI.GetComponent<RawImage>().color = new Color(grey,grey,grey, 1);
            if (!SpecialEventUI.activeSelf)
            {
                SpecialEventUI.SetActive(true);
            }
            if (SpecialEventUIEffect.activeSelf)
            {
                SpecialEventUI.SetActive(false);
            }
        }
        else if (specialeventnow == Events.Famous)
        {
            if ((!SpecialEventUI.GetComponent<RawImage>().texture) != FamousImg.texture)
            {
                SpecialEventUI.GetComponent<RawImage>().texture = FamousImg.texture;
                if (!SpecialEventActivate)
                {
                    SpecialEventActivate = true;
                }
            }

            if (!SpecialEventUIEffect.activeSelf)
            {
                SpecialEventUIEffect.SetActive(true);
            }

            // A new random colour each frame makes the icon flicker. Integer Range excludes its
            // top, so 256 yields 0 to 255, and the effect's alpha stays between 128 and 255.
            SpecialEventUI.GetComponent<RawImage>().color = new Color32((byte)Random.Range(0, 256), (byte)Random.Range(0, 256), (byte)Random.Range(0, 256), 255);

            SpecialEventUIEffect.GetComponent<Image>().color = new Color32((byte)Random.Range(0, 256), (byte)Random.Range(0, 256), (byte)Random.Range(0, 256), (byte)Random.Range(128, 256));

        }
    }

    /// <summary>
    /// Shows the current trouble event's icon on EventUI and pulses its alpha. The icon is cleared
    /// when the shop is closed or no event runs.
    /// </summary>
    void UpdateEventState()
    {
        //If Paused
        if (!ShopStats.StatsofGame.IsOpen())
        {
            if (EventUI.GetComponent<RawImage>().texture)
            {
                EventUI.GetComponent<RawImage>().texture = null;
                    EventUI.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
            }
        }
        else
        {
            //During Event
            switch (eventnow)
            {
                case Events.None:
                    if (EventUI.GetComponent<RawImage>().texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = null;
                            EventUI.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
                    }
                    break;

                case Events.PowerDown:
                    if (EventUI.GetComponent<RawImage>().texture != NoPowerImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = NoPowerImg.texture;
                    }
                    break;

                case Events.WaterDown:
                    if (EventUI.GetComponent<RawImage>().texture != NoWaterImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = NoWaterImg.texture;
                    }
                    break;

                case Events.Hackers:
                    if (EventUI.GetComponent<RawImage>().texture != HackersImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = HackersImg.texture;
                    }
                    break;
 
                case Events.LowFood:
                    // From 1 to 9 it shows the low-food icon, and at 0 the no-food icon.
                    if (EventUI.GetComponent<RawImage>().texture != LowFoodImg.texture && FoodStock<10 && FoodStock>0)
                    {
                        EventUI.GetComponent<RawImage>().texture = LowFoodImg.texture;
                    }
                    else if (EventUI.GetComponent<RawImage>().texture != NoFoodImg.texture && FoodStock == 0)
                    {
                        EventUI.GetComponent<RawImage>().texture = NoFoodImg.texture;
                    }
                    break;
                case Events.Thief:
                    if (EventUI.GetComponent<RawImage>().texture != ThiefImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = ThiefImg.texture;
                    }
                    break;

                case Events.CloggedToilets:
                    if (EventUI.GetComponent<RawImage>().texture != CloggedToiletImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = CloggedToiletImg.texture;
                    }
                    break;
                
                case Events.RodentsInfestion:
                    if (EventUI.GetComponent<RawImage>().texture != RodentInfestionImg.texture)
                    {
                        EventUI.GetComponent<RawImage>().texture = RodentInfestionImg.texture;
                    }
                    break;
            }
            // Alpha moves by 3 per second of game time and flips direction at 0 and 1, so one fade
            // out and back takes about 2/3 s. It can overshoot past 0 or 1 by one frame's step
            // before flipping.
            if (eventnow != Events.None)
            {
                if(EventUI.GetComponent<RawImage>().color.a <= 0f)
                {
                    effect = false;
                }
                else if (EventUI.GetComponent<RawImage>().color.a>= 1f)
                {
                    effect = true;
                }

                EventUI.GetComponent<RawImage>().color += (effect? new Color(0, 0, 0, -Time.deltaTime*3) : new Color(0, 0, 0, Time.deltaTime * 3));

            }
        }   
        
    }

    /// <summary>
    /// Runs the Famous event in three stages: the first call sets it up, later calls count 30 s,
    /// and then it ends and resets the scale and effects.
    /// </summary>
    void FamousEvent()
    {
        if (specialeventnow != Events.Famous)
        {
            return;
        }
        else
        {
            // Setup: FamousTotal starts over, FamousScale drops to 0.5 for the event, the
            // SpecialEvent quest and achievement each count one, and the particle timer restarts
            // with a 30 s span.
            if (!Famous)
            {
                FamousTotal = 0;
                FamousTime = 0f;
                FamousTimeEnd = 30f;
                FamousScale = 0.5f;
                Famous = true;
                GetComponent<CafeQuests>().UpdateCurrentQuest(CafeQuests.TypeOfQuest.SpecialEvent, 1);
                CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.SpecialEvents].Current++;

                FamousParticleTime = 0f;
                FamousParticleTimeEnd = 30f;

                SpecialEventUIEffect.SetActive(true);

            }
            else if (FamousTime < FamousTimeEnd)
            {
                FamousTime += Time.deltaTime;
            }
            else
            {
                // End: the scale returns to 1 and specialeventnow goes back to None. The UI then
                // switches to grey progress in UpdateSpecialEventState.
                FamousScale = 1f;
                specialeventnow = Events.None;
                Famous = false;
                SpecialEventSystem.Stop();
                SpecialEventSystem.Clear();
                SpecialEventSystem1.Stop();
                SpecialEventSystem1.Clear();
                SpecialEventUIEffect.SetActive(false);
            }
        }
        
    }

    /// <summary>
    /// The Thief event ends only once ThiefHere is false. Nothing else in this method clears it.
    /// </summary>
    void Thief()
    {
        if (eventnow != Events.Thief)
        {
            return;
        }
        else if (!ThiefHere)
        {
            eventnow = Events.None; 
        }
    }
    /// <summary>
    /// Marks the thief as present and spawns it through NPCFactory at a random entry that is not a
    /// special creation point.
    /// </summary>
    public void CreateThief()
    {
        ThiefHere = true;

        bool selected = false;
        while (!selected)
        {
            // Draws again until it finds an entry whose CustomerFactory.SpecialCreationPoint is
            // false, so at least one such entry must exist in exits.
            int target = Random.Range(0, exits.Length);
            if (!exits[target].GetComponent<CustomerFactory>().SpecialCreationPoint)
            {
                exits[target].GetComponent<NPCFactory>().CreateThief();
                selected = true;
            }
        }
        NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.Thief, NPCNotificationController.NPCAction.Arrive);

    }
    /// <summary>
    /// Outage in three stages keyed on ShutDown. The start sets EventOn on every computer set of
    /// all three tiers and draws a span of 15 to 29 whole seconds. The middle counts the time, and
    /// the end clears EventOn on the computer sets found then and returns eventnow to None.
    /// </summary>
    void PowerShutDown()
    {
        if (eventnow != Events.PowerDown)
        {
            return;
        }
        else
        {
            if (!ShutDown)
            {
                ShutDownTime = 0f;
                ShutDownTimeEnd = Random.Range(15, 30);

                ShutDown = true;
                
                //Poor Set
                GameObject[] list = GameObject.FindGameObjectsWithTag("PoorComSet");
                UpdateState(list, ShutDown);
                //Average Set
                list = GameObject.FindGameObjectsWithTag("AvgComSet");
                UpdateState(list, ShutDown);
                //Best Set
                list = GameObject.FindGameObjectsWithTag("BestComSet");
                UpdateState(list, ShutDown);
            }
            else if (ShutDownTime < ShutDownTimeEnd)
            {
                ShutDownTime += Time.deltaTime;
            }
            else
            {
                ShutDown = false;
                eventnow = Events.None;
                //Poor Set
                GameObject[] list = GameObject.FindGameObjectsWithTag("PoorComSet");
                UpdateState(list, ShutDown);
                //Average Set
                list = GameObject.FindGameObjectsWithTag("AvgComSet");
                UpdateState(list, ShutDown);
                //Best Set
                list = GameObject.FindGameObjectsWithTag("BestComSet");
                UpdateState(list, ShutDown);
            }
        }
    }

    /// <summary>
    /// Same three stages as PowerShutDown, applied to every toilet, with a span of 15 to 29 whole
    /// seconds.
    /// </summary>
    void WaterShutDown()
    {
        if (eventnow != Events.WaterDown)
        {
            return;
        }
        else 
        if (!WaterDown)
        {
            WaterDownTime = 0f;
            WaterDownTimeEnd = Random.Range(15, 30);

            WaterDown = true;

            GameObject[] list = GameObject.FindGameObjectsWithTag("Toilet");
            UpdateState(list, WaterDown);
        }
        else if (WaterDownTime < WaterDownTimeEnd)
        {
            WaterDownTime += Time.deltaTime;
        }
        else 
        {
            WaterDown = false;
            eventnow = Events.None;
            GameObject[] list = GameObject.FindGameObjectsWithTag("Toilet");
            UpdateState(list, WaterDown);
        }
    }

    /// <summary>
    /// The first call clogs some toilets and sets a 10 s plumber span, which CallPlumber later
    /// redraws at 3 to 5 s. After that, the event lasts while any toilet still has EventOn, and it
    /// ends with the plumber-leaving notice.
    /// </summary>
    void CloggingToilet()
    {
        if (eventnow != Events.CloggedToilets)
        {
            return;
        }
        else
        {
            if (!CloggedToilet)
            {
                CreateCloggedToilets();
                PlumberArrivalTime = 0f;
                PlumberArrivalTimeEnd = 10f;
                CloggedToilet = true;

            }
            else
            {
                GameObject[] list = GameObject.FindGameObjectsWithTag("Toilet");
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].GetComponent<FurnitureInfo>().EventOn)
                    {
                        return;
                    }
                }
                CloggedToilet = false;
                eventnow = Events.None;
                NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.Plumber, NPCNotificationController.NPCAction.Leaving);
            }
        }
    }

    /// <summary>
    /// The first call flags a random number of computers. Each later call scans all three tiers and
    /// ends the event only when no computer set has EventOn.
    /// </summary>
    void ComputersHack()
    {
        if (eventnow != Events.Hackers)
        {
            return;
        }
        else
        {
            if (!Hackers)
            {
                Hackers = true;
                CreateHackedComputers();
                
            }
            else
            {
                GameObject[] list;
                list = GameObject.FindGameObjectsWithTag("PoorComSet");
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].GetComponent<FurnitureInfo>().EventOn)
                    {
                        return;
                    }
                }
                list = GameObject.FindGameObjectsWithTag("AvgComSet");
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].GetComponent<FurnitureInfo>().EventOn)
                    {
                        return;
                    }
                }

                list = GameObject.FindGameObjectsWithTag("BestComSet");
                for (int i = 0; i < list.Length; i++)
                {
                    if (list[i].GetComponent<FurnitureInfo>().EventOn)
                    {
                        return;
                    }
                }
                Hackers = false;
                eventnow = Events.None;
            }
        }
    }

    /// <summary>
    /// The first call only marks the event as taken up. It ends once FoodStock is 10 or more.
    /// </summary>
    void LowFoodEvent()
    {
        if (eventnow != Events.LowFood)
        {
            return;
        }
        else
        {
            if (!LowFood)
            { 
                LowFood = true;
            }
            else
            {
                if(FoodStock >= 10)
                {
                    LowFood = false;
                    eventnow = Events.None;
                }
            }
        }
    }

    /// <summary>
    /// Each step spawns one pest at a random dining set and steals 1 to 3 units of stock. The event
    /// ends when no pest is left, and otherwise takes another step every 15 s. An event started by
    /// an existing pest therefore spawns one more on its first call.
    /// </summary>
    void RodentInfestionEvent()
    {
        if (eventnow != Events.RodentsInfestion)
        {
            return;
        }
        else
        {
            if (!RodentInfestion)
            {
                GameObject[] selection = null;
                // Picks a tier at random. If that tier has no dining sets, RodentInfestion stays
                // false, so the next frame draws again and steals food again.
                int index = Random.Range(0, 3);
                if (index == 0)
                {
                    selection = GameObject.FindGameObjectsWithTag("PoorDineSet");

                }
                else if (index == 1)
                {
                    selection = GameObject.FindGameObjectsWithTag("AvgDineSet");
                }
                else
                {
                    selection = GameObject.FindGameObjectsWithTag("BestDineSet");
                }

                if (selection.Length > 0)
                {
                    int toSelect = Random.Range(0, selection.Length);
                    GameObject go = selection[toSelect];

                    //Instantiate the Rodent
                    GameObject pest = Instantiate(Pests,go.transform.position,Quaternion.identity, PestsList.transform);
                    // Drops the pest 0.25 units below the dining set's position.
                    pest.transform.position = new Vector3(pest.transform.position.x, pest.transform.position.y - 0.25f, pest.transform.position.z);

                    pest.transform.GetChild(0).GetComponent<PestAI>().SaveLvl(selection[toSelect]);
                    RodentInfestion = true;
                    RodentInfestionTime = 0f;
                    RodentInfestionTimeEnd = 15f;
                }

                //Steals some food
                int amt = Random.Range(1, 4);
                // Takes 1 to 3 units without going below zero. Stock 5 with amt 3 leaves 2; stock
                // 2 with amt 3 takes both units, leaving 0.
                FoodStock -= ((FoodStock - amt) > 0) ? amt : FoodStock;
            }
            else
            {
                // No pest left means the infestation is over, and the pest-control NPC is reported
                // as leaving.
                if (!GameObject.FindGameObjectWithTag("Pest"))
                {
                    RodentInfestion = false;
                    eventnow = Events.None;
                    NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.PestControl, NPCNotificationController.NPCAction.Leaving);
                }
                else
                {
                    if (RodentInfestionTime < RodentInfestionTimeEnd)
                    {
                        RodentInfestionTime += Time.deltaTime;
                    }
                    else
                    {
                        // After 15 s with pests still present, the flag drops, so the next frame
                        // spawns another pest and steals again. The infestation keeps growing
                        // until every pest is gone.
                        RodentInfestion = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets EventOn to the given value on every object in the list. Each object needs a
    /// FurnitureInfo component.
    /// </summary>
    private void UpdateState(GameObject[] list, bool EventOn)
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].GetComponent<FurnitureInfo>().EventOn = EventOn;
        }
    }

    /// <summary>
    /// Clogs from 1 up to one less than the toilet count, because integer Range excludes its top;
    /// with a single toilet, Range(1, 1) returns 1. Index 0 is always tried first, and toilets
    /// already flagged are passed over. Below half the count the search jumps to random indexes;
    /// otherwise it walks forward. For example, with 5 toilets and 3 to clog, 3 is not under 5 / 2
    /// = 2, so toilets 0, 1 and 2 are clogged in order.
    /// </summary>
    private void CreateCloggedToilets()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("Toilet");
        int noOfToClogged = Random.Range(1, list.Length);
        int i = 0, j = 0;
        while (i < noOfToClogged)
        {
            if (!list[j].GetComponent<FurnitureInfo>().EventOn)
            {
                list[j].GetComponent<FurnitureInfo>().EventOn = true;
                i++;
            }
            if (noOfToClogged < list.Length / 2)
            {
                j = Random.Range(0, list.Length);
            }
            else 
            {
                j++;
            }
        }
    }

    /// <summary>
    /// For a total of t computers across the three tiers, 1 to t - 1 are hacked, or 1 when t is 1.
    /// Each pass draws a tier and an index. An empty tier or an already flagged computer uses up
    /// the pass without counting, so the loop runs until enough distinct computers are flagged. For
    /// example, with 2 poor and 2 best computers, t is 4, so 1 to 3 are hacked, and draws of the
    /// empty average tier are skipped.
    /// </summary>
    private void CreateHackedComputers()
    {
        GameObject[] list1 = GameObject.FindGameObjectsWithTag("PoorComSet");
        GameObject[] list2 = GameObject.FindGameObjectsWithTag("AvgComSet");
        GameObject[] list3 = GameObject.FindGameObjectsWithTag("BestComSet");

        //It will corrupt a random amount of computers
        int noOfToHack = Random.Range(1, list1.Length + list2.Length + list3.Length);
        int i = 0;
        
        while (i < noOfToHack)
        {
            int listSelect = Random.Range(0, 3);
            int j = 0;

            switch (listSelect)
            {
                case 0:
                    j = Random.Range(0, list1.Length);
                    if (list1.Length == 0)
                    {
                        break;
                    }
                    else if (!list1[j].GetComponent<FurnitureInfo>().EventOn)
                    {
                        list1[j].GetComponent<FurnitureInfo>().EventOn = true;
                        i++;
                    }
                    break;

                case 1:
                    j = Random.Range(0, list2.Length);
                    if (list2.Length == 0)
                    {
                        break;
                    }
                    else if (!list2[j].GetComponent<FurnitureInfo>().EventOn) 
                    {
                        list2[j].GetComponent<FurnitureInfo>().EventOn = true;
                        i++;
                    }
                    break;

                case 2:
                    j = Random.Range(0, list3.Length);
                    if (list3.Length == 0)
                    {
                        break;
                    }
                    else if (!list3[j].GetComponent<FurnitureInfo>().EventOn)
                    {
                        list3[j].GetComponent<FurnitureInfo>().EventOn = true;
                        i++;
                    }
                    break;
            }


        }

    }

    /// <summary>
    /// Sets EventOn on every dining set in all three tiers that is waiting or has no customer. A
    /// set whose customer is not waiting keeps its flag.
    /// </summary>
    private void UpdateLowFoodState(bool EventOn)
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("PoorDineSet");
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].GetComponent<FurnitureInfo>().wait || list[i].GetComponent<FurnitureInfo>().customer == null)
            {
                list[i].GetComponent<FurnitureInfo>().EventOn = EventOn;
            }
        }

        list = GameObject.FindGameObjectsWithTag("AvgDineSet");
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].GetComponent<FurnitureInfo>().wait || list[i].GetComponent<FurnitureInfo>().customer == null)
            {
                list[i].GetComponent<FurnitureInfo>().EventOn = EventOn;
            }
        }

        list = GameObject.FindGameObjectsWithTag("BestDineSet");
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].GetComponent<FurnitureInfo>().wait || list[i].GetComponent<FurnitureInfo>().customer == null)
            {
                list[i].GetComponent<FurnitureInfo>().EventOn = EventOn;
            }
        }
    }

    //Auto Call Services
    public void AutoCall()
    {
        // Continues when auto is on and the shop is open, or whenever AutoPlayCheat.m_autoPlayOn
        // is set. It is called every frame and relies on each Call method's own flag, so a service
        // is requested once until that flag is cleared.
        if (!auto || !ShopStats.StatsofGame.IsOpen())
        {
            if (!AutoPlayCheat.m_autoPlayOn)
            {
                return;
            }
        }


        if (eventnow == Events.LowFood)
        {
            // Orders only when nothing is on the way and the stock is not full.
            if (!Ordered && FoodStock < MaxFoodStock)
            {
                CallDeliveryMan();
            }
        }
        else if (eventnow == Events.CloggedToilets)
        {
            CallPlumber();
        }
        else if (eventnow == Events.RodentsInfestion)
        {
            CallPestControl();
        }
        else if (eventnow == Events.Thief)
        {
            CallPolice();
        }
        else if (eventnow == Events.Hackers)
        {
            CallIT();
        }
    }

    
    //Call Services
    public void CallPolice()
    {
        // Requests the police once until PoliceCalled is cleared, with a 1 s timer. The first such
        // call counts toward the tutorial quest at index 3 when that quest is the accepted Events
        // quest.
        if (!PoliceCalled)
        {
            PoliceCalled = true;
            PoliceTime = 0f;
            PoliceTimeEnd = 1f;

            NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.Police, NPCNotificationController.NPCAction.WillArrive);

            if (!FirstCallPolice && CafeTutorialQuest.ListofQuests[3].Quest == TutorialQuests.TypeOfQuest.Events && CafeTutorialQuest.ListofQuests[3].Accepted)
            {
                FirstCallPolice = true;
                CafeTutorialQuest.ListofQuests[3].Objective++;
            }
        }
    }

    /// <summary>
    /// Orders enough stock to reach MaxFoodStock and adds the amount to the expansion progress. The
    /// Ordered flag makes repeated calls do nothing until it is cleared.
    /// </summary>
    public void CallDeliveryMan()
    {
        if (!Ordered)
        {
            Ordered = true;

            // The order tops the stock up to the maximum, from the order button as in auto mode.
            OrderAmt = MaxFoodStock - FoodStock;

            // Orders during the tutorial do not count toward the food-ordered achievement.
            if (!ShopStats.tutorial)
                CafeAchievements.AchievementList[(int)CafeAchievements.TypeOfAchievement.FoodOrdered].Current += OrderAmt;

            DeliveryTime = 0f;
            // Integer Range excludes 6, so the delivery takes 3, 4 or 5 seconds.
            DeliveryTimeEnd = Random.Range(3, 6);

            // Example: stock 7 of 100 gives an OrderAmt of 93. With the threshold at 50, this
            // allows expansion, zeroes the progress so the extra 43 is dropped, and raises the
            // next threshold to 150.
            OrderAmountToExpand += OrderAmt;
            if(OrderAmountToExpand >= OrderTotalAmountToExpand)
            {
                OrderAmountToExpand = 0;
                OrderTotalAmountToExpand *= ExpansionScale;
                ExpansionAllowed = true;
            }

            NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.DeliveryMan, NPCNotificationController.NPCAction.WillArrive);
        }
    }
    
    /// <summary>
    /// Requests the plumber once until PlumberCalled is cleared, with an arrival span of 3 to 5 s.
    /// It shares the tutorial counting rule with the other services.
    /// </summary>
    public void CallPlumber()
    {
        if (!PlumberCalled)
        {
            PlumberCalled = true;
            PlumberArrivalTime = 0f;
            PlumberArrivalTimeEnd = Random.Range(3, 6);

            NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.Plumber, NPCNotificationController.NPCAction.WillArrive);

            if (!FirstCallPlumber && CafeTutorialQuest.ListofQuests[3].Quest == TutorialQuests.TypeOfQuest.Events && CafeTutorialQuest.ListofQuests[3].Accepted)
            {
                FirstCallPlumber = true;
                CafeTutorialQuest.ListofQuests[3].Objective++;
            }
        }
    }

    /// <summary>
    /// Same pattern for pest control. Arrival takes 3 to 5 s, and the first call can count toward
    /// the tutorial quest.
    /// </summary>
    public void CallPestControl()
    {
        if (!PestControlCalled)
        {
            PestControlCalled = true;
            PestControlTime = 0f;
            PestControlTimeEnd = Random.Range(3, 6);

            NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.PestControl, NPCNotificationController.NPCAction.WillArrive);

            if (!FirstCallPestControl && CafeTutorialQuest.ListofQuests[3].Quest == TutorialQuests.TypeOfQuest.Events && CafeTutorialQuest.ListofQuests[3].Accepted)
            {
                FirstCallPestControl = true;
                CafeTutorialQuest.ListofQuests[3].Objective++;
            }
        }
    }

    /// <summary>
    /// Same pattern for the IT service. Arrival takes 3 to 5 s, and the first call can count toward
    /// the tutorial quest.
    /// </summary>
    public void CallIT()
    {
        if (!ITCalled)
        {
            ITCalled = true;
            ITArrivalTime = 0f;
            ITArrivalTimeEnd = Random.Range(3, 6);

            NPCNotification.GetComponent<NPCNotificationController>().UpdateNPCInfo(NPCNotificationController.NPCs.IT, NPCNotificationController.NPCAction.WillArrive);

            if (!FirstCallIT && CafeTutorialQuest.ListofQuests[3].Quest == TutorialQuests.TypeOfQuest.Events && CafeTutorialQuest.ListofQuests[3].Accepted)
            {
                FirstCallIT = true;
                CafeTutorialQuest.ListofQuests[3].Objective++;
            }
        }
    }


    //Buttons
    void UpdateFoodStockBtn()
    {
        // While expansion is allowed, the button is enabled and pulses; otherwise it is disabled.
        // Its sprite follows the lock state below.
        if (ExpansionAllowed)
        {
            if (lockedexpansion)
            {
                lockedexpansion = false;
            }
            
            // On the frame the button becomes interactable, it is reset to white and the pulse is
            // started through MoreOptionsController.expansioneffect.
            if (!ExpandFoodStockBtn.GetComponent<Button>().interactable)
            {
                ExpandFoodStockBtn.GetComponent<Button>().interactable = true;
                ExpandFoodStockBtn.GetComponent<Image>().color = Color.white;
                FoodStockBtnEffect = false;
                MoreOptionsController.expansioneffect = true;
            }

            if (MoreOptionsController.expansioneffect)
            {
                // The pulse flips direction when the red channel reaches 1 or 0, so from white it
                // first darkens. At real-time speed, one swing from white to black takes about 1
                // s.
                if (ExpandFoodStockBtn.GetComponent<Image>().color.r >= 1f)
                {
                    FoodStockBtnEffect = false;
                }
                else if (ExpandFoodStockBtn.GetComponent<Image>().color.r <= 0f)
                {
                    FoodStockBtnEffect = true;
                }

                float step = (FoodStockBtnEffect) ? Time.deltaTime : -Time.deltaTime;

                // Dividing by timeScale keeps the button pulse at real-time speed when the game is
                // sped up or slowed down, and holds it while paused.
                step = Time.timeScale > 0 ? step / Time.timeScale : 0;

                    ExpandFoodStockBtn.GetComponent<Image>().color += new Color(step, step, step, 0);
            }

        }
        else
        {
            if (ExpandFoodStockBtn.GetComponent<Button>().interactable)
            {
                ExpandFoodStockBtn.GetComponent<Button>().interactable = false;
            }
        }

        // LockedBtnImage shows only before the first unlock. After that, the button shows the
        // expand sprite while expansion is allowed and the locked-expand sprite otherwise.
        if (lockedexpansion)
        {
            if(ExpandFoodStockBtn.GetComponent<Image>().sprite != LockedBtnImage)
            {
                ExpandFoodStockBtn.GetComponent<Image>().sprite = LockedBtnImage;
            }
        }else if (ExpansionAllowed)
        {
            if (ExpandFoodStockBtn.GetComponent<Image>().sprite != ExpandFoodStockBtnImage)
            {
                ExpandFoodStockBtn.GetComponent<Image>().sprite = ExpandFoodStockBtnImage;
            }
        }
        else
        {
            if(ExpandFoodStockBtn.GetComponent<Image>().sprite != LockedExpandFoodStockBtnImage)
            {
                ExpandFoodStockBtn.GetComponent<Image>().sprite = LockedExpandFoodStockBtnImage;
            }
        }

    }
    /// <summary>
    /// Each service button shows LockedBtnImage with no transition until its service unlocks, then
    /// its CallImgs sprite with SpriteSwap. The order and call buttons are then enabled or disabled
    /// from the shop state and the current event.
    /// </summary>
    void UpdateBtns()
    {
        if (LockedPolice) {

            if (CallPoliceBtn.GetComponent<Image>().sprite != LockedBtnImage)
            {
                CallPoliceBtn.GetComponent<Image>().sprite = LockedBtnImage;
            }
            if(CallPoliceBtn.GetComponent<Button>().transition != Selectable.Transition.None)
            {
                CallPoliceBtn.GetComponent<Button>().transition = Selectable.Transition.None;
            }
        
        }
        else
        {
            if (CallPoliceBtn.GetComponent<Image>().sprite != CallImgs[0])
            {
                CallPoliceBtn.GetComponent<Image>().sprite = CallImgs[0];
            }

            if (CallPoliceBtn.GetComponent<Button>().transition == Selectable.Transition.None)
            {
                CallPoliceBtn.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
            }
        }


        if (LockedPlumber)
        {
            if (CallPlumberBtn.GetComponent<Image>().sprite != LockedBtnImage)
            {
                CallPlumberBtn.GetComponent<Image>().sprite = LockedBtnImage;
            }

            if(CallPlumberBtn.GetComponent<Button>().transition != Selectable.Transition.None)
            {
                CallPlumberBtn.GetComponent<Button>().transition = Selectable.Transition.None;
            }
        }
        else
        {
            if (CallPlumberBtn.GetComponent<Image>().sprite != CallImgs[1])
            {
                CallPlumberBtn.GetComponent<Image>().sprite = CallImgs[1];
            }
            if (CallPlumberBtn.GetComponent<Button>().transition == Selectable.Transition.None)
            {
                CallPlumberBtn.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
            }
        }

        if (LockedPestControl)
        {
            if (CallPestControlBtn.GetComponent<Image>().sprite != LockedBtnImage)
            {
                CallPestControlBtn.GetComponent<Image>().sprite = LockedBtnImage;
            }
            if (CallPestControlBtn.GetComponent<Button>().transition != Selectable.Transition.None)
            {
                CallPestControlBtn.GetComponent<Button>().transition = Selectable.Transition.None;
            }
        }
        else
        {
            if (CallPestControlBtn.GetComponent<Image>().sprite != CallImgs[2])
            {
                CallPestControlBtn.GetComponent<Image>().sprite = CallImgs[2];
            }
            if (CallPestControlBtn.GetComponent<Button>().transition == Selectable.Transition.None)
            {
                CallPestControlBtn.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
            }
        }

        if (LockedIT)
        {
            if (CallITBtn.GetComponent<Image>().sprite != LockedBtnImage)
            {
                CallITBtn.GetComponent<Image>().sprite = LockedBtnImage;
            }
            if (CallITBtn.GetComponent<Button>().transition != Selectable.Transition.None)
            {
                CallITBtn.GetComponent<Button>().transition = Selectable.Transition.None;
            }
        }
        else
        {
            if (CallITBtn.GetComponent<Image>().sprite != CallImgs[3])
            {
                CallITBtn.GetComponent<Image>().sprite = CallImgs[3];
            }
            if (CallITBtn.GetComponent<Button>().transition == Selectable.Transition.None)
            {
                CallITBtn.GetComponent<Button>().transition = Selectable.Transition.SpriteSwap;
            }
        }


        // The order button is re-enabled while the shop is open, nothing is ordered and the stock
        // is below the maximum. It is disabled whenever the shop is closed.
        if (!Ordered && ShopStats.StatsofGame.IsOpen())
        {
            if (!OrderFoodStockBtn.GetComponent<Button>().interactable && FoodStock < MaxFoodStock)
            {
                OrderFoodStockBtn.GetComponent<Button>().interactable = true;
                OrderFoodStockBtn.GetComponent<Image>().color = Color.white;
            }
        }
        else if (!ShopStats.StatsofGame.IsOpen())
        {
            if (OrderFoodStockBtn.GetComponent<Button>().interactable)
            {
                OrderFoodStockBtn.GetComponent<Button>().interactable = false;
            }
        }






        //Services Btns
        if (PlumberCalled || !ShopStats.StatsofGame.IsOpen() || eventnow != Events.CloggedToilets)
        {
            if (CallPlumberBtn.GetComponent<Button>().interactable)
            {
                CallPlumberBtn.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            if (ShopStats.StatsofGame.IsOpen() && !CallPlumberBtn.GetComponent<Button>().interactable)
            {
                CallPlumberBtn.GetComponent<Button>().interactable = true;
                CallPlumberBtn.GetComponent<Image>().color = Color.white;
            }
        }


        // Each service button follows the same rule: it is usable only while the shop is open, its
        // own event is current and its service has not been called yet.
        if (PestControlCalled || !ShopStats.StatsofGame.IsOpen() || eventnow != Events.RodentsInfestion)
        {
            if (CallPestControlBtn.GetComponent<Button>().interactable)
            {
                CallPestControlBtn.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            if (ShopStats.StatsofGame.IsOpen() && !CallPestControlBtn.GetComponent<Button>().interactable)
            {
                CallPestControlBtn.GetComponent<Button>().interactable = true;
                CallPestControlBtn.GetComponent<Image>().color = Color.white;
            }
        }

        if (PoliceCalled || !ShopStats.StatsofGame.IsOpen() || eventnow != Events.Thief)
        {
            if (CallPoliceBtn.GetComponent<Button>().interactable)
            {
                CallPoliceBtn.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            if (ShopStats.StatsofGame.IsOpen() && !CallPoliceBtn.GetComponent<Button>().interactable)
            {
                CallPoliceBtn.GetComponent<Button>().interactable = true;
                CallPoliceBtn.GetComponent<Image>().color = Color.white;
            }
        }


        if (ITCalled || !ShopStats.StatsofGame.IsOpen() || eventnow != Events.Hackers)
        {
            if (CallITBtn.GetComponent<Button>().interactable)
            {
                CallITBtn.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            if (ShopStats.StatsofGame.IsOpen() && !CallITBtn.GetComponent<Button>().interactable)
            {
                CallITBtn.GetComponent<Button>().interactable = true;
                CallITBtn.GetComponent<Image>().color = Color.white;
            }
        }
    }

    
    /// <summary>
    /// Spawns pending stock-up effects under FoodStockInfoUI one at a time, one per 0.1 s of real
    /// time. Dividing deltaTime by timeScale gives real time, and the timer freezes at timeScale 0.
    /// For example, a FoodStockEffectToAdd of 5 yields five copies over about 0.5 s. With nothing
    /// pending, the timer keeps rewinding to 0.1, so the first copy can wait up to 0.1 s.
    /// </summary>
    void UpdateFoodStockIncreaseEffect()
    {
        if(FoodStockEffectTime <= 0f && FoodStockEffectToAdd > 0)
        {
            GameObject FoodGO = Instantiate(FoodStockUIEffect, GameObject.Find("FoodStockInfoUI").transform);
            FoodGO.SetActive(true);
            FoodStockEffectToAdd--;
            FoodStockEffectTime = FoodStockEffectTimeEnd;
        }
        else if (FoodStockEffectTime <= 0f)
        {
            FoodStockEffectTime = FoodStockEffectTimeEnd;
        }
        else
        {
            FoodStockEffectTime -= Time.timeScale > 0 ? Time.deltaTime / Time.timeScale : 0;
        }
    }

    /// <summary>
    /// While the stock is 0 or less, the parent Image of FoodStockUIEffect blinks between white and
    /// red as green and blue move by deltaTime per frame, about 1 s each way. Any positive stock
    /// snaps it back to white.
    /// </summary>
    void UpdateFoodStockFeedback()
    {
        if (FoodStock <= 0)
        {
            if (FoodStockEffect == false)
            {
                // The switch needs green and blue clamped to exactly 0, and later back to 1,
                // because the panel is compared with Color.red and Color.white. Red is never
                // changed, and the clamps set alpha to 1.
                if(FoodStockUIEffect.transform.parent.GetComponent<Image>().color == Color.red)
                {
                    FoodStockEffect = true;
                }
                else
                {
                    FoodStockUIEffect.transform.parent.GetComponent<Image>().color -= new Color(0, Time.deltaTime, Time.deltaTime, 0);
                    if(FoodStockUIEffect.transform.parent.GetComponent<Image>().color.g < 0)
                    {
                        FoodStockUIEffect.transform.parent.GetComponent<Image>().color = new Color(FoodStockUIEffect.transform.parent.GetComponent<Image>().color.r, 0, FoodStockUIEffect.transform.parent.GetComponent<Image>().color.b, 1);
                    }
                    if (FoodStockUIEffect.transform.parent.GetComponent<Image>().color.b < 0)
                    {
                        FoodStockUIEffect.transform.parent.GetComponent<Image>().color = new Color(FoodStockUIEffect.transform.parent.GetComponent<Image>().color.r, FoodStockUIEffect.transform.parent.GetComponent<Image>().color.g, 0, 1);
                    }

                }
            }
            else if (FoodStockEffect == true)
            {
                if (FoodStockUIEffect.transform.parent.GetComponent<Image>().color == Color.white)
                {
                    FoodStockEffect = false;
                }
                else
                {
                    FoodStockUIEffect.transform.parent.GetComponent<Image>().color += new Color(0, Time.deltaTime, Time.deltaTime, 0);
                    if (FoodStockUIEffect.transform.parent.GetComponent<Image>().color.g > 1f)
                    {
                        FoodStockUIEffect.transform.parent.GetComponent<Image>().color = new Color(FoodStockUIEffect.transform.parent.GetComponent<Image>().color.r, 1, FoodStockUIEffect.transform.parent.GetComponent<Image>().color.b, 1);
                    }
                    if (FoodStockUIEffect.transform.parent.GetComponent<Image>().color.b > 1f)
                    {
                        FoodStockUIEffect.transform.parent.GetComponent<Image>().color = new Color(FoodStockUIEffect.transform.parent.GetComponent<Image>().color.r, FoodStockUIEffect.transform.parent.GetComponent<Image>().color.g, 1, 1);
                    }

                }
            }
        }
        else
        {
            if (FoodStockUIEffect.transform.parent.GetComponent<Image>().color != Color.white)
            {
                FoodStockUIEffect.transform.parent.GetComponent<Image>().color = Color.white;
            }
            FoodStockEffect = false;
        }
    }
}
