using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drives floor expansion, storey unlocking and storey switching, and keeps the visible floors,
/// build buttons, cameras and up/down buttons matched to CurrentLevel and TotalUnlockedLevels.
/// </summary>
public class StoreExpansion : MonoBehaviour
{

    //Lists
    public List<GameObject> DeleteButtons;
    /// <summary>
    /// E1Walls to E4Walls are hidden in step with Expansion1 to Expansion4 so the new floor area
    /// can take furniture.
    /// </summary>
    public List<GameObject> E1Walls;
    public List<GameObject> E2Walls;
    public List<GameObject> E3Walls;
    public List<GameObject> E4Walls;
    /// <summary>
    /// L2Walls and L3Walls are shown while editing and hidden otherwise once that storey is
    /// unlocked, as Update and ExitBuild do.
    /// </summary>
    public List<GameObject> L2Walls;
    public List<GameObject> L3Walls;
    public List<GameObject> hideWallsForCheck;

    //GameObjects
    public GameObject editing;
    public GameObject colliders;

    /*
     * Camera
     * Camera2d displays the GlassWalls of each level
     * Camera3d displays the actual game
     */
    public Camera cam2d;
    public GameObject cam3d;

    //GameObject to display the Level the player is currently on
    public Text LevelNum;

    //The grey floors that make up the current layer
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;

    /*
     * The EndLevels are the layer below the current one
     * Used to set the color of the gray floors
     */ 
    public GameObject EndLevels1;
    public GameObject EndLevels2;
    public GameObject EndLevels3;

    //Expansion gameobjects display the floors added to player
    public GameObject Expansion1;
    public GameObject Expansion2;
    public GameObject Expansion3;
    public GameObject Expansion4;

    /*
     * BuildButtonsLevel1 display the restaurant the player has now at level 1,
     * when the player is at level 1. When the player is at level two, this disappears
     * revealing BuildButtonsLevel2 which has the restaurant of level 2, and lavel 1's
     * restaurant is also listed. Same for level 3, when at level 3 it shows all the
     * restaurants of all three levels.
     */
    public GameObject BuildButtons1;
    public GameObject BuildButtons2;
    public GameObject BuildButtons3;

    //EntranceLevel1 displays the Entrance of level 1
    public GameObject Entrance;

    //Register displays the Register of level 1
    public GameObject Register;

    //LandExpand Displays the buttons to expand the floor
    public GameObject LandExpand;

    //LevelExpand Displays the buttons to expand the storey
    public GameObject LevelExpand;

    //BoxAreaExpand Displays the buttons when expanding floor/storey
    public GameObject BoxAreaExpand;

    //UpBtn Displays the up button which changes the current storey
    public GameObject UpBtn;

    //DownBtn displays the down button which changes the current storey
    public GameObject DownBtn;

    //Stairs from level one to level 2
    public GameObject stairsTo2;

    //Stairs from level one to level 3
    public GameObject stairsTo3;

    //Current mode GameObject
    public GameObject cm;

    //Collision detection between 2 gameobjects
    public CreateNavMesh testMoveObj;

    //Message to display when a placed object blocks the path
    public GameObject errorMessage;
    /// <summary>
    /// Markers spawned over blocked furniture; they are destroyed on the next check and whenever a
    /// piece is being dragged.
    /// </summary>
    List<GameObject> showErrorObj = new List<GameObject>();


    //The Level the player is currently on
    public static int CurrentLevel;

    //The Total Levels the player has unlocked
    public static int TotalUnlockedLevels;

    //True if the player is not in build mode
    private bool notBuild;

    //True if the player is deleting a gameobject
    private bool deleting;

    //int which controls the floor expansion of the player
    public int LandExpansion;

    //Position of camera3d
    private Vector3 cam3DPos;

    //An array of gameobjects used for collision detection between pickable objects
    GameObject[] goArray;

    /// <summary>
    /// Returns true if any furniture on layers 13 to 19 has no path, and spawns a marker over each
    /// such piece. GoUp and GoDown refuse to change storey while this is true.
    /// </summary>
    bool CollidingObjs()
    {
        //Flag variable to indicate collision
        bool collided = false;

        //Destroy previous error messages
        foreach (GameObject go in showErrorObj)
        {
            // Old markers go first so a piece that now has a path loses its marker.
            Destroy(go);
        }
        showErrorObj.Clear();

        //Store all objects in varible objs
        goArray = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        //Apply layer checking so that crashes won't happen when trying to find component
        //Check collision objects between pickable objects
        //Uses navmesh bake method to check collision, less overhead than raycasting
        for (int i = 0; i < goArray.Length; i++)
        {
            // Only these layers are tested, so CalculatePath and GetComponentInParent<Details>
            // never run on unrelated objects.
            if (goArray[i].layer == 13 || goArray[i].layer == 14 || goArray[i].layer == 15 || goArray[i].layer == 16 ||
                goArray[i].layer == 17 || goArray[i].layer == 18 || goArray[i].layer == 19)
            {
                if(!testMoveObj.CalculatePath(goArray[i].transform))
                {
                    // Color channels run from 0 to 1, so an alpha of 100 is well above full. This
                    // lets the 5-per-frame fade in Update hold the message fully opaque for about
                    // 19 frames before it starts to show.
                    errorMessage.GetComponent<Image>().color = new Color(errorMessage.GetComponent<Image>().color.r, errorMessage.GetComponent<Image>().color.g, 
                        errorMessage.GetComponent<Image>().color.b, 100f);

                    // Text alpha of 255 with a fall of 13 per frame in Update keeps the text
                    // opaque for about 19 frames, in step with the image.
                    errorMessage.GetComponentInChildren<Text>().color = new Color(errorMessage.GetComponentInChildren<Text>().color.r, errorMessage.GetComponentInChildren<Text>().color.g,
                        errorMessage.GetComponentInChildren<Text>().color.b, 255f);

                    // The marker's y is 5 per storey above level 1, matching the 5-unit camera
                    // step. For CurrentLevel 3 that is y = 10.
                    GameObject marker = Instantiate(goArray[i].GetComponentInParent<Details>().notAvailablePrefab, 
                        new Vector3(goArray[i].transform.position.x, 5*(CurrentLevel-1), goArray[i].transform.position.z), Quaternion.identity);

                    marker.transform.localEulerAngles = goArray[i].transform.localEulerAngles;
                    showErrorObj.Add(marker);

                    collided = true;
                }
            }
        }
        return collided;
    }

    /*
     * Goes to the upper layer
     * Changes the text to display the current layer
     * Changes the build buttons to the current layers restaurant
     * Changes the end level name for correct display
     * Moves camera up by 5 units
     */ 
    public void GoUp()
    {
        // Leaving a storey with blocked furniture is not allowed, so the player has to fix the
        // layout first.
        if (CollidingObjs())
            return;

        //Check if player has unlocked more levels
        if (CurrentLevel < TotalUnlockedLevels)
        {
            // From level 1 the Up button stays only if a third storey exists. From level 2 there
            // is nothing above, so it is always hidden.
            if (CurrentLevel == 1)
            {
                //Player has unlocked 3 levels, enable the go up button
                if(TotalUnlockedLevels < 3)
                    UpBtn.SetActive(false);
                else
                    UpBtn.SetActive(true);

                DownBtn.SetActive(true);

                //Change index for display
                LevelNum.text = "2";

                //Move camera up
                cam2d.transform.position = cam2d.transform.position + new Vector3(0, 5, 0);
                // Both cameras move by 5, the same height as one storey, so the view lines up with
                // the floor it shows.
                cam3d.transform.position = cam3d.transform.position + new Vector3(0, 5, 0);

                //Display entrace/register/walls/buildbutton/level changes
                Entrance.SetActive(false);
                Register.SetActive(false);
                Level1.SetActive(false);
                Level2.SetActive(true);
                Level3.SetActive(false);
                BuildButtons1.SetActive(false);
                BuildButtons2.SetActive(true);
                BuildButtons3.SetActive(false);
                EndLevels1.SetActive(false);
                EndLevels2.SetActive(true);
                EndLevels3.SetActive(false);

                // The counter is raised only after the views are switched, so a change to the
                // branch order here would show the wrong storey.
                CurrentLevel++;
            }
            else if (CurrentLevel == 2)
            {
                DownBtn.SetActive(true);
                UpBtn.SetActive(false);

                //Change index for display
                LevelNum.text = "3";

                //Move camera up
                cam2d.transform.position = cam2d.transform.position + new Vector3(0, 5, 0);
                cam3d.transform.position = cam3d.transform.position + new Vector3(0, 5, 0);

                //Display entrace/register/walls/buildbutton/level changes
                Entrance.SetActive(false);
                Register.SetActive(false);
                Level1.SetActive(false);
                Level2.SetActive(false);
                Level3.SetActive(true);
                BuildButtons1.SetActive(false);
                BuildButtons2.SetActive(false);
                BuildButtons3.SetActive(true);
                EndLevels1.SetActive(false);
                EndLevels2.SetActive(false);
                EndLevels3.SetActive(true);

                CurrentLevel++;
            }
        }
    }

    /*
     * Goes to the lower layer
     * Changes the text to display the current layer
     * Changes the build buttons to the current layers restaurant
     * Changes the end level name for correct display
     * Moves camera down by 5 units
     */
    public void GoDown(Camera cam2d)
    {
        // The same blocked-path guard as GoUp.
        if (CollidingObjs())
            return;

        //Make sure player cannot go down below the first layer
        if (CurrentLevel > 1)
        {
            if (CurrentLevel == 3)
            {
                UpBtn.SetActive(true);
                DownBtn.SetActive(true);

                //Change index for display
                LevelNum.text = "2";

                //Move camera down
                cam2d.transform.position = cam2d.transform.position - new Vector3(0, 5, 0);
                cam3d.transform.position = cam3d.transform.position - new Vector3(0, 5, 0);

                //Display entrace/register/walls/buildbutton/level changes
                Entrance.SetActive(false);
                Register.SetActive(false);
                Level1.SetActive(false);
                Level2.SetActive(true);
                Level3.SetActive(false);
                BuildButtons1.SetActive(false);
                BuildButtons2.SetActive(true);
                BuildButtons3.SetActive(false);
                EndLevels1.SetActive(false);
                EndLevels2.SetActive(true);
                EndLevels3.SetActive(false);

                CurrentLevel--;
            }
            else if (CurrentLevel == 2)
            {
                UpBtn.SetActive(true);
                DownBtn.SetActive(false);

                //Change index for display
                LevelNum.text = "1";

                //Move camera down
                cam2d.transform.position = cam2d.transform.position - new Vector3(0, 5, 0);
                cam3d.transform.position = cam3d.transform.position - new Vector3(0, 5, 0);

                //Display entrace/register/walls/buildbutton/level changes
                Entrance.SetActive(true);
                Register.SetActive(true);
                Level1.SetActive(true);
                Level2.SetActive(false);
                Level3.SetActive(false);
                BuildButtons1.SetActive(true);
                BuildButtons2.SetActive(false);
                BuildButtons3.SetActive(false);
                EndLevels1.SetActive(true);
                EndLevels2.SetActive(false);
                EndLevels3.SetActive(false);

                CurrentLevel--;
            }
        }
    }

    /*
     * Expand the floor of the restaurant
     */ 
    public void DoExpandField()
    {
        // LandExpansion is capped at 4. The first inactive ExpansionN is the one turned on, so the
        // steps always go 1 to 4 in order.
        if (LandExpansion < 4)
        {
            LandExpansion++;
            /*
             * Shows which GameObject to display for floor
             * ExpansionX displays the floor for each different expansions
             * Player starts by a 10 x 10 Tile size, first expansion is +5 tile
             * size for x and y. Second expansion is another +5 for x and y etc...
             * Hides the walls so player can place objects onto the floor
             */
            if (!Expansion1.activeSelf)
            {
                Expansion1.SetActive(true);
                foreach (GameObject go in E1Walls)
                {
                    go.SetActive(false);
                }
            }
            else if (!Expansion2.activeSelf)
            {
                Expansion2.SetActive(true);
                foreach (GameObject go in E2Walls)
                {
                    go.SetActive(false);
                }
            }
            else if (!Expansion3.activeSelf)
            {
                Expansion3.SetActive(true);
                foreach (GameObject go in E3Walls)
                {
                    go.SetActive(false);
                }
            }
            else if (!Expansion4.activeSelf)
            {
                Expansion4.SetActive(true);
                foreach (GameObject go in E4Walls)
                {
                    go.SetActive(false);
                }
            }
        }
        //Change the colors of the floors to see which one is needed to be set
        cm.GetComponent<CurrentMode>().SetAllFloorMaterialToItsOwn();
    }

    /*
     * Expand player to occupy another layer
     */
    public void DoExpandStorey()
    {
        //Player must have expanded its floor to maximum level before expanding layer
        if (LandExpansion == 4)
        {
            //Make sure player has not unlocked all the layers already
            if (TotalUnlockedLevels < 3)
            {
                // From level 1 the new storey is level 2. Reaching 3 here means level 2 already
                // existed, so only the level 3 branch below runs.
                TotalUnlockedLevels++;

                //Player has just unlocked level 2
                if (TotalUnlockedLevels == 2)
                {
                    UpBtn.SetActive(false);
                    DownBtn.SetActive(true);

                    //Change the level indicator text
                    LevelNum.text = "2";

                    //Move the camera to follow the player
                    cam2d.transform.position = cam2d.transform.position + new Vector3(0, 5, 0);
                    cam3d.transform.position = cam3d.transform.position + new Vector3(0, 5, 0);

                    //Display the layer the player just unlocked
                    Entrance.SetActive(false);
                    Register.SetActive(false);
                    Level1.SetActive(false);
                    Level2.SetActive(true);
                    Level3.SetActive(false);
                    BuildButtons1.SetActive(false);
                    BuildButtons2.SetActive(true);
                    BuildButtons3.SetActive(false);
                    EndLevels1.SetActive(false);
                    EndLevels2.SetActive(true);
                    EndLevels3.SetActive(false);

                    /*
                     * Move the player up so it is clear that the player has just expanded
                     * one full storey
                     */ 
                    CurrentLevel = 2;
                }

                //Player has unlocked all the layers
                if (TotalUnlockedLevels == 3)
                {
                    UpBtn.SetActive(false);
                    DownBtn.SetActive(true);

                    //If previously on first layer, move the camera up to follow the player
                    if (CurrentLevel == 1)
                    {
                        cam2d.transform.position = cam2d.transform.position + new Vector3(0, 5, 0);
                        cam3d.transform.position = cam3d.transform.position + new Vector3(0, 5, 0);
                    }

                    //Change the level indicator text
                    LevelNum.text = "3";

                    //Move the camera to follow the player
                    cam2d.transform.position = cam2d.transform.position + new Vector3(0, 5, 0);
                    cam3d.transform.position = cam3d.transform.position + new Vector3(0, 5, 0);

                    //Display the layer the player just unlocked
                    Entrance.SetActive(false);
                    Register.SetActive(false);
                    Level1.SetActive(false);
                    Level2.SetActive(false);
                    Level3.SetActive(true);
                    BuildButtons1.SetActive(false);
                    BuildButtons2.SetActive(false);
                    BuildButtons3.SetActive(true);
                    EndLevels1.SetActive(false);
                    EndLevels2.SetActive(false);
                    EndLevels3.SetActive(true);

                    /*
                     * Move the player up so it is clear that the player has just expanded
                     * one full storey
                     */
                    CurrentLevel = 3;
                }

                //Change the colors of the floors to see which one is needed to be set
                cm.GetComponent<CurrentMode>().SetAllFloorMaterialToItsOwn();
            }
        }
    }

    //Executed before first frame
    void Start()
    {
        //Start by displaying the first layer of the player
        TotalUnlockedLevels = 1;
        LandExpansion = 0;
        notBuild = true;
        CurrentLevel = 1;
        LevelNum.text = "1";
        Entrance.SetActive(true);
        Register.SetActive(true);
        BuildButtons1.SetActive(true);
        BuildButtons2.SetActive(false);
        BuildButtons3.SetActive(false);
    }

    //Removes sample wall to test the 2D view
    void removeWall(Vector3 pos)
    {
        //Cast a vector backwards to find the sample glass wall
        Ray ray = new Ray(pos, new Vector3(0f, 0f, -1.5f));
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << 11))
        {
            //Destroys the glass wall
            GameObject hitObj = hit.transform.parent.gameObject;
            Destroy(hitObj);
        }
    }

    //Leaves build mode and shows every unlocked level
    public void ExitBuild()
    {
        notBuild = true;

        UpBtn.SetActive(true);
        DownBtn.SetActive(false);

        Entrance.SetActive(true);
        Register.SetActive(true);
        Level1.SetActive(true);
        EndLevels1.SetActive(true);

        //Destroy unplaced furnitures when exiting build
        if (EditMode.inCreation)
        {
            editing.GetComponent<EditMode>().DeleteExistingObject();
        }

        //Reset the position of furniture when exiting build
        if (EditMode.hasObjectSelected)
        {
            editing.GetComponent<EditMode>().ResetPosition();
        }

        //Reset the position of the area when exiting build
        if (EditMode.hasAreaSelected)
        {
            editing.GetComponent<EditMode>().ResetAreaPosition();
        }

        //Display the maximum layer the player has unlocked
        if (TotalUnlockedLevels >= 2)
        {
            foreach (GameObject go in L2Walls)
            {
                go.SetActive(false);
            }
            Level2.SetActive(true);
            stairsTo2.SetActive(true);
            EndLevels2.SetActive(true);
        }
        if (TotalUnlockedLevels >= 3)
        {
            foreach (GameObject go in L3Walls)
            {
                go.SetActive(false);
            }
            Level3.SetActive(true);
            stairsTo3.SetActive(true);
            EndLevels3.SetActive(true);
        }

        /*
         * Set the floors back to the default color
         * Or the whole level will be dark
         */ 
        cm.GetComponent<CurrentMode>().SetAllFloorMaterialToDefault();
    }

    // Update is called once per frame
    void Update()
    {
        //Shows the level walls while editing
        if (EditMode.inCreation || EditMode.hasObjectSelected || EditMode.hasAreaSelected)
        {
            foreach (GameObject go in L2Walls)
            {
                go.SetActive(true);
            }
            foreach (GameObject go in L3Walls)
            {
                go.SetActive(true);
            }
        }
        else
        {
            //Shows the full view of the restaurant when player is not editing
            if (TotalUnlockedLevels >= 2)
            {
                foreach (GameObject go in L2Walls)
                {
                    go.SetActive(false);
                }
            }
            if (TotalUnlockedLevels >= 3)
            {
                foreach (GameObject go in L3Walls)
                {
                    go.SetActive(false);
                }
            }
        }

        //Destroy collision signs when player places furniture
        if (EditMode.selectObj)
        {
            //Destroy the "Collied" signs when dragging the furniture
            foreach (GameObject go in showErrorObj)
            {
                Destroy(go);
            }
            showErrorObj.Clear();
        }

        //Fade out the collision sign opacity
        if(errorMessage.GetComponent<Image>().color.a > 0)
        {
            errorMessage.GetComponent<Image>().color = new Color(errorMessage.GetComponent<Image>().color.r, errorMessage.GetComponent<Image>().color.g, 
                errorMessage.GetComponent<Image>().color.b, errorMessage.GetComponent<Image>().color.a - 5f);

            errorMessage.GetComponentInChildren<Text>().color = new Color(errorMessage.GetComponentInChildren<Text>().color.r, errorMessage.GetComponentInChildren<Text>().color.g,
                errorMessage.GetComponentInChildren<Text>().color.b, errorMessage.GetComponentInChildren<Text>().color.a - 13f);
        }

        //Checks which button to display
        if (LandExpansion < 4)
        {
            UpBtn.SetActive(false);
            DownBtn.SetActive(false);
            if (deleting)
            {
                LandExpand.SetActive(false);
                LevelExpand.SetActive(false);
                BoxAreaExpand.SetActive(false);
            }
            else
            {
                LandExpand.SetActive(true);
                LevelExpand.SetActive(false);
                BoxAreaExpand.SetActive(true);
            }
        }
        else if (TotalUnlockedLevels < 3)
        {
            if (deleting)
            {
                LandExpand.SetActive(false);
                LevelExpand.SetActive(false);
                BoxAreaExpand.SetActive(false);
                UpBtn.SetActive(false);
                DownBtn.SetActive(false);
            }
            else
            {
                if ((CurrentLevel == 1) && (TotalUnlockedLevels > 1))
                {
                    UpBtn.SetActive(true);
                }

                if (CurrentLevel == 2)
                {
                    if (TotalUnlockedLevels > 2)
                        UpBtn.SetActive(true);
                    DownBtn.SetActive(true);
                }

                if (CurrentLevel == 3)
                {
                    UpBtn.SetActive(true);
                    DownBtn.SetActive(true);
                }

                LandExpand.SetActive(false);
                LevelExpand.SetActive(true);
                BoxAreaExpand.SetActive(true);
            }
        }
        else
        {
            LandExpand.SetActive(false);
            LevelExpand.SetActive(false);
            BoxAreaExpand.SetActive(false);
        }

        //Check if player has started build
        if (!notBuild && !CurrentMode.inBuildMode)
        {
            ExitBuild();
        }
        else if (notBuild && CurrentMode.inBuildMode)
        {
            notBuild = false;

            // Build mode always starts on level 1 with the stairs hidden, whatever storey was
            // shown before; the cameras come down from that storey with it.
            cam2d.transform.position = cam2d.transform.position - new Vector3(0, 5 * (CurrentLevel - 1), 0);
            cam3d.transform.position = cam3d.transform.position - new Vector3(0, 5 * (CurrentLevel - 1), 0);
            CurrentLevel = 1;
            LevelNum.text = "1";
            if (TotalUnlockedLevels >= 2)
            {
                UpBtn.SetActive(true);
            }

            DownBtn.SetActive(false);
            Entrance.SetActive(true);
            Register.SetActive(true);
            Level1.SetActive(true);
            Level2.SetActive(false);
            Level3.SetActive(false);
            BuildButtons1.SetActive(true);
            BuildButtons2.SetActive(false);
            BuildButtons3.SetActive(false);
            EndLevels1.SetActive(true);
            EndLevels2.SetActive(false);
            EndLevels3.SetActive(false);
            stairsTo2.SetActive(false);
            stairsTo3.SetActive(false);

            cm.GetComponent<CurrentMode>().SetAllFloorMaterialToItsOwn();
        }
        else if (CurrentMode.inBuildMode)
        {
            // deleting is recomputed each frame from whether any delete button is active.
            deleting = false; //In build mode, but not deleting            

            //If in build mode check if player is deleting
            foreach (GameObject go in DeleteButtons)
            {
                if (go.activeSelf)
                {
                    deleting = true;
                }
            }
        }

    }
}
