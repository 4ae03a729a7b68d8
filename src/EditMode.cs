using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditMode : MonoBehaviour {
	// Enum to keep track of what type of space you've selected
	enum ObjType {
		none,
		oneSpace,
		twoSpace,
		floor,
		wall,
	}

	public GameObject destructMenu;

	// All the masks for the layers
	public LayerMask allObjMasks;
	public LayerMask areaMasks;
	public LayerMask oneSpaceObjMask;
	public LayerMask twoSpacesObjMasks;
	public LayerMask floorMasks;
	public LayerMask wallMask;

	public LayerMask selectMask;

	public Camera Build2DCam;
	public GameObject showDeleteBar;
	public GameObject BuildMode;
	public GameObject shopStats;

	// All the objects to delete... will always delete all even though prompted only by 1
	public GameObject buildingWallAndFloorDel1;
	public GameObject building1SpaceDel1;
	public GameObject building2SpaceDel1;
	public GameObject buildingWallAndFloorDel2;
	public GameObject building1SpaceDel2;
	public GameObject building2SpaceDel2;
	public GameObject buildingWallAndFloorDel3;
	public GameObject building1SpaceDel3;
	public GameObject building2SpaceDel3;


	public ToggleGroup toggleToReset;
	public Toggle moveToggle;

	// The GameObject that you've selected to create when selecting from bottom bar
	public static GameObject selectObj = null;

	// Boolean to keep track of if you're in creation mode selecting an object (then you cannot select an object to move)
	public static bool inCreation = false;

	// To keep track if you're hovering over a UI element or not
	public static bool hovering = false;

	// Booleans to keep track of what mode you're in to make sure you only delete the correct objects
	public static bool buildingWall = false;
	public static bool buildingFloor = false;
	public static bool building1Space = false;
	public static bool building2Space = false;

	public static bool hasObjectSelected = false;
	public static bool hasAreaSelected = false;

	// To keep track if you're hovering over the delete image or selectbars of it
	public static bool hoveringOverDelete = false;
	// To keep track if you've selected a spot to place an object but it is unavailable (then you cannot place it)
	private bool unavailable = false;

	// Hidden while a selected area is being dragged
	public GameObject toHide;

	// To keep track if walls and areas are colliding (then you cannot place)
	private bool isCollidedWithWall = false;
	private bool notCollidedWithFloor = false;

	// Enum variable
	ObjType currObj;

	private Vector3 currAngle = new Vector3(0, 0, 0);
	private List<GameObject> selectedArea = new List<GameObject>();
	
	// Variables to handle positioning of spaces
	Vector3 originalPos, originalAngle;
	
	// Prefab shown to select spaces
	static GameObject showHovered;
	
	// Object to be placed
	GameObject objToMove;

	// All objects hidden in the area selection
	List<GameObject> objectsHiddenInSelect = new List<GameObject>();

	// Start and end position of selecting an area
	Vector3 startAreaPos;
	Vector3 endAreaPos;

	// Booleans to handle selecting an area to move spaces around
	private bool notSelected;
	private bool isDragging;
	
	// Use this for initialization
	void Start () {
		notSelected = true;
		currObj = ObjType.none;
		isCollidedWithWall = false;
		notCollidedWithFloor = false;
		unavailable = false;
		hoveringOverDelete = false;
		hasObjectSelected = false;
		hasAreaSelected = false;
	}

	// Delete ability
    /// <summary>
    /// Deletes the existing object. Deletes objects of all different levels.
    /// </summary>
    public void DeleteExistingObject()
    {
		Cursor.visible = true;
        if (buildingWall == true)
        {
            buildingWallAndFloorDel1.GetComponent<BuildWallObject>().DeleteObject();
            buildingWallAndFloorDel2.GetComponent<BuildWallObject>().DeleteObject();
            buildingWallAndFloorDel3.GetComponent<BuildWallObject>().DeleteObject();
        }

        if (buildingFloor == true)
        {
            buildingWallAndFloorDel1.GetComponent<BuildAreaObject>().DeleteObject();
            buildingWallAndFloorDel2.GetComponent<BuildAreaObject>().DeleteObject();
            buildingWallAndFloorDel3.GetComponent<BuildAreaObject>().DeleteObject();
        }

        if (building1Space == true)
        {
            building1SpaceDel1.GetComponent<Build1SpaceObject>().DeleteObject();
            building1SpaceDel2.GetComponent<Build1SpaceObject>().DeleteObject();
            building1SpaceDel3.GetComponent<Build1SpaceObject>().DeleteObject();
        }

        if (building2Space == true)
        {
            building2SpaceDel1.GetComponent<Build2SpacesObject>().DeleteObject();
            building2SpaceDel2.GetComponent<Build2SpacesObject>().DeleteObject();
            building2SpaceDel3.GetComponent<Build2SpacesObject>().DeleteObject();
        }

        if (hasObjectSelected == true)
        {
            ResetPosition();
        }

        if (hasAreaSelected == true)
        {
            ResetAreaPosition();
        }
    }

	// Puts the object being moved back where it was (no selling)
    /// <summary>
    /// Returns the object being moved to its original position and clears the selection so nothing is hovered or selected anymore.
    /// </summary>
    public void ResetPosition()
    {
		if (objToMove) { 
			objToMove.SetActive(true);
			// Don't think this is needed but just in case
			objToMove.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
			objToMove.transform.position = originalPos;
			objToMove.transform.localEulerAngles = originalAngle;
		}

		showDeleteBar.SetActive(false);
		if (selectObj) { Destroy(selectObj); }
		Cursor.visible = true;
		selectObj = null;
		objToMove = null;
		showHovered = null;
		hasObjectSelected = false;
	}

	// Similar to above
	public void ResetAreaPosition ()
	{
		Unselect();
		hasAreaSelected = false;
	}

	// Similar to above
	public static void setShowHoveredFalse()
    {
		if (showHovered)
		{
			Destroy(showHovered);
		}
	}

	// Shows area of a certain layer (spaces and not walls or float spaces)
	public void showArea (int layer)
	{
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for (int i = 0; i < allObjects.Length; i++)
		{
			if (allObjects[i].layer == layer)
			{
				// Because all levels were on the same layer, we had to check if it was colliding with a floor (all top levels will be colliding with a floor)
				if (layer == 10)
				{
					// Raycast to check if colliding with floor
					Ray downRay = new Ray(new Vector3(allObjects[i].transform.position.x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), allObjects[i].transform.position.z), new Vector3(0, -2f, 0));
					RaycastHit hit;
					// If it is a top level object
					if (Physics.Raycast(downRay, out hit, Mathf.Infinity, floorMasks))
					{
						// Leave
						continue;
					}
				}
				// Turn on
				allObjects[i].GetComponentInChildren<Renderer>().material.EnableKeyword("_EMISSION");
			}
		}
	}

	// Turns off all objects in the layer (used when you exit build mode)
	public void offEmittingArea(int layer)
	{
		GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
		for (int i = 0; i < allObjects.Length; i++)
		{
			if (allObjects[i].layer == layer)
			{
				// Turn off
				allObjects[i].GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
			}
		}
	}

	// Is used when you hover over the bar of selecting spaces (hide the building and come back the instant you hover off)
    /// <summary>
    /// Hides the object being placed while the cursor is over the delete bar.
    /// </summary>
    public void isHoveredOverDelete()
	{
		Cursor.visible = true;
		hoveringOverDelete = true;
		if (selectObj) { selectObj.SetActive(false); }
	}

    /// <summary>
    /// Shows the building bar when the cursor exits the select bar/hover UI element. Used in conjunction with the function above.
    /// </summary>
    public void exitedDelete()
	{
		if (selectObj) { selectObj.SetActive(true); }
		hoveringOverDelete = false;
	}

	/// <summary>
	/// Deletes the game object that you are placing in the store but have not placed down yet (selectObj)
	/// </summary>
	public void DeleteObject()
    {
		Cursor.visible = true;

		if (showDeleteBar.GetComponentInChildren<Button>().enabled == true)
		{
			hoveringOverDelete = false;
			currObj = ObjType.none;

			// Get money back for selling the object
			if (objToMove) { shopStats.GetComponent<ShopStats>().Profit(objToMove.GetComponentInParent<Details>().costOfObj); Destroy(objToMove); }

			showDeleteBar.SetActive(false);
			if (selectObj)
			{
				selectObj.SetActive(true);
				Destroy(selectObj);
				selectObj = null;
				objToMove = null;
				showHovered = null;
				if (currentObjectSelected)
				{
					Destroy(currentObjectSelected);
					currentObjectSelected = null;
				}
			}
			hasObjectSelected = false;
		}
	}

	// Object selected elsewhere; while set, build mode interactions are blocked
	public static GameObject currentObjectSelected = null;

	// Colors the object according to if it's available or not
	void ChangeSprite(bool available)
	{
		if (!objToMove) { return; }

		// If available then show green
		if (available == true)
		{
			// Delete old selectObj
			Destroy(selectObj);
			//Put sprite on the position under the mouse
			Vector3 touchPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));

			// Position on the ground
			Vector3 worldPosition = new Vector3(touchPosition.x, 0, touchPosition.z);

			// Snap to the 1.5 grid
			worldPosition.x = ((int)(touchPosition.x / 1.5f)) * 1.5f;
			worldPosition.z = ((int)(touchPosition.z / 1.5f)) * 1.5f;

			// Show sprite
			selectObj = Instantiate(objToMove.GetComponentInParent<Details>().selectPrefab, new Vector3(worldPosition.x, 5 * (StoreExpansion.CurrentLevel - 1), worldPosition.z), Quaternion.identity);
			selectObj.transform.localEulerAngles = currAngle;
		}
		else
		{
			// Delete old selectObj
			Destroy(selectObj);
			//Put sprite on the position under the mouse
			Vector3 touchPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));

			// Position on the ground
			Vector3 worldPosition = new Vector3(touchPosition.x, 0, touchPosition.z);

			// Snap to the 1.5 grid
			worldPosition.x = ((int)(touchPosition.x / 1.5f)) * 1.5f;
			worldPosition.z = ((int)(touchPosition.z / 1.5f)) * 1.5f;

			// Show sprite
			selectObj = Instantiate(objToMove.GetComponentInParent<Details>().notAvailablePrefab, new Vector3(worldPosition.x, 5 * (StoreExpansion.CurrentLevel - 1), worldPosition.z), Quaternion.identity);
			selectObj.transform.localEulerAngles = currAngle;
		}
	}
	
	// Is used when you're creating an area to select objects to put inside the area select bar
	private void MoveBySelection ()
	{
		// To create the area
		if (notSelected == true)
		{
			// Start dragging point
			if (Input.GetMouseButtonDown(0) && hovering == false)
			{
				if (inCreation == false)
				{
					// Hide prefabs
					if (showHovered) { Destroy(showHovered); }
					if (hasObjectSelected == true) { ResetPosition(); }
					// Get start position
					startAreaPos = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.nearClipPlane)) - Build2DCam.transform.position;
					// Intersects the ray from the camera through the cursor with the plane through
					// the world origin that faces the camera, so a drag start lands on the ground
					// plane and does not depend on the near clip distance. It divides by the dot
					// of the forward vector and the ray, so a ray parallel to that plane gives
					// infinity or NaN.
					startAreaPos = Build2DCam.transform.position + startAreaPos * (Vector3.Dot(Build2DCam.transform.forward, -Build2DCam.transform.position) / (Vector3.Dot(Build2DCam.transform.forward, startAreaPos)));
					endAreaPos = startAreaPos;
					isDragging = true;
				}
			}
			// Create the area
			if (isDragging == true)
			{
				Vector3 oldEndAreaPos = endAreaPos;
				// End dragging point
				endAreaPos = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.nearClipPlane)) - Build2DCam.transform.position;
				// The drag end uses the same ray and plane intersection as the start, so both
				// corners lie on one plane and their x and z can be compared directly.
				endAreaPos = Build2DCam.transform.position + endAreaPos * (Vector3.Dot(Build2DCam.transform.forward, -Build2DCam.transform.position) / (Vector3.Dot(Build2DCam.transform.forward, endAreaPos)));
				// The selection is rebuilt only when the end point moves. While the mouse is
				// still, no scene-wide search runs and no preview is instantiated.
				if (oldEndAreaPos != endAreaPos)
				{
					// Decide which is the max x and z and min x and z
					float startX, startZ, endX, endZ;
					// Takes the min and max of each axis, so dragging in any direction (for
					// example from x 6 to x 1.5) still gives a box with startX at or below endX.
					startX = startAreaPos.x < endAreaPos.x ? startAreaPos.x : endAreaPos.x;
					startZ = startAreaPos.z < endAreaPos.z ? startAreaPos.z : endAreaPos.z;
					endX = startAreaPos.x > endAreaPos.x ? startAreaPos.x : endAreaPos.x;
					endZ = startAreaPos.z > endAreaPos.z ? startAreaPos.z : endAreaPos.z;

					// Destroy the spaces that are shown
					if (selectedArea.Count != 0)
					{
						foreach (GameObject go in selectedArea)
						{
							Destroy(go);
						}
						selectedArea.Clear();
					}
					if (objectsHiddenInSelect.Count != 0)
					{
						foreach (GameObject go in objectsHiddenInSelect)
						{
							go.SetActive(true);
						}
						objectsHiddenInSelect.Clear();
					}
					GameObject[] allObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
					// Hide the objects inside the selected area and show select prefabs in their place
					for (int i = 0; i < allObjects.Length; i++)
					{
						// 9 w/e and wall layer... basically if it's the build layer and not build near wall layer or no wing entrance layer or no vase layer etc.
						if (allObjects[i].layer == 9 || allObjects[i].layer == 11 || allObjects[i].layer == 13 || allObjects[i].layer == 14
							|| allObjects[i].layer == 15 || allObjects[i].layer == 16 || allObjects[i].layer == 17 || allObjects[i].layer == 18
							|| allObjects[i].layer == 19 || allObjects[i].layer == 20 || allObjects[i].layer == 21 || allObjects[i].layer == 22 || allObjects[i].layer == 23)
						{
							// The test uses only the object's pivot, and the edges count as
							// inside. A two space object whose pivot lies outside the box is not
							// selected even when half of it lies within.
							if (allObjects[i].transform.position.x >= startX && allObjects[i].transform.position.x <= endX && allObjects[i].transform.position.z >= startZ && allObjects[i].transform.position.z <= endZ)
							{
								if (allObjects[i].GetComponentInParent<Details>())
								{
									// Previews are placed at height 5 * (CurrentLevel - 1), so
									// level 1 sits at 0 and level 3 at 10. Each entry in
									// selectedArea lines up with the entry at the same index in
									// objectsHiddenInSelect, and the placement code relies on that
									// pairing.
									showHovered = Instantiate(allObjects[i].GetComponentInParent<Details>().selectPrefab, new Vector3(allObjects[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), allObjects[i].transform.position.z), Quaternion.identity);
									showHovered.transform.localEulerAngles = allObjects[i].transform.localEulerAngles;
									// The preview takes the original's parent, so later
									// GetComponentInParent<Details> calls on the preview find the
									// same Details as the original.
									showHovered.transform.parent = allObjects[i].transform.parent;

									selectedArea.Add(showHovered);
									// showHovered is cleared so the hover clean-up in Update
									// cannot destroy a preview that now belongs to selectedArea.
									showHovered = null;
									objectsHiddenInSelect.Add(allObjects[i]);
									allObjects[i].SetActive(false);
								}
							}
						}
					}
				}
				if (Input.GetMouseButtonUp(0))
				{
					isDragging = false;
					// Releasing over an empty box stays in selection-building mode. Only a box
					// that caught at least one object moves into the move/sell state.
					if (selectedArea.Count != 0)
					{ 
						notSelected = false;
					}
				}
			}
		}
		// If there's selected spaces
		else
		{
			hasAreaSelected = true;
			// If clicking on the selected area
			if (isDragging == false && Input.GetMouseButtonDown(0) && hovering == false)
			{
				Ray downRay = Build2DCam.ScreenPointToRay(Input.mousePosition);
				RaycastHit hit;

				// Drag area
				if (Physics.Raycast(downRay, out hit, Mathf.Infinity, selectMask))
				{
					// Destroy old selectObj
					if (selectObj) { Destroy(selectObj); }
					toHide.SetActive(false);

					// New selectObj
					selectObj = hit.transform.gameObject;
					originalPos = selectObj.transform.position;
					isDragging = true;
				}
				// Remove selected area
				else
				{
					Unselect();
				}
			}
			// Right click opens the menu to sell the selected area
			if (isDragging == false && Input.GetMouseButtonDown(1) && hovering == false)
			{
				destructMenu.SetActive(true);
			}
			// If dragging area in select mode
			if (isDragging == true && selectObj)
			{
				Vector3 oldPosition = selectObj.transform.position;
				//Put sprite on the position clicked
				Vector3 touchPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));

				// Position on the ground
				Vector3 worldPosition = new Vector3(touchPosition.x, 0, touchPosition.z);
				
				// Snap to the 1.5 grid
				worldPosition.x = ((int)(touchPosition.x / 1.5f)) * 1.5f;
				worldPosition.z = ((int)(touchPosition.z / 1.5f)) * 1.5f;
				
				// New change in position from the original to move the new objects out by
				Vector3 changeInPosition = worldPosition - oldPosition;

				// Move each member by the new change in position and check to see if it's available or not
				unavailable = false;
				// unavailable is reset before the loop and set if any single member fails. One bad
				// cell marks the whole group as unavailable.
				foreach (GameObject go in selectedArea)
				{
					go.transform.position += new Vector3(changeInPosition.x, 0, changeInPosition.z);

					// Raycast down to check if it's available
					Ray downRay = new Ray(new Vector3(go.transform.position.x, 1 + 5 * (StoreExpansion.CurrentLevel - 1), go.transform.position.z), new Vector3(0, -2f, 0));
					RaycastHit hit;
					// No areas below the selected area
					if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, areaMasks))
					{
						// Unavailable
						unavailable = true;
					}
					// Objects below the selected area
					if (Physics.Raycast(downRay, out hit, Mathf.Infinity, allObjMasks))
					{
						// Unavailable
						unavailable = true;
					}
					// If it's a wall move it on top of each other regardless of whether or not it's available because the wall prefab has holes put in for it to be available anyways
					if ((wallMask & 1 << go.layer) != 0)
					{
						unavailable = false;
					}
				}

				// Show selected area (red if it's unavailable)
				if (unavailable == true)
				{
					// Every preview is rebuilt from the red prefab every frame while the group is
					// dragged. Each slot is replaced in place, so the pairing by index with
					// objectsHiddenInSelect is kept.
					for (int i = 0; i < selectedArea.Count; i++)
					{
						showHovered = Instantiate(selectedArea[i].GetComponentInParent<Details>().notAvailablePrefab, new Vector3(selectedArea[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), selectedArea[i].transform.position.z), Quaternion.identity);
						showHovered.transform.localEulerAngles = selectedArea[i].transform.localEulerAngles;
						showHovered.transform.parent = selectedArea[i].transform.parent;
						Destroy(selectedArea[i]);
						selectedArea[i] = showHovered;
					}
					// selectObj is now the red one
					selectObj = selectedArea[0];
					showHovered = null;
				}
                else
                {
					for (int i = 0; i < selectedArea.Count; i++)
					{
						// Show the rest of the area
						showHovered = Instantiate(selectedArea[i].GetComponentInParent<Details>().selectPrefab, new Vector3(selectedArea[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), selectedArea[i].transform.position.z), Quaternion.identity);
						showHovered.transform.localEulerAngles = selectedArea[i].transform.localEulerAngles;
						showHovered.transform.parent = selectedArea[i].transform.parent;
						Destroy(selectedArea[i]);
						selectedArea[i] = showHovered;
					}
					// selectObj is now the green one
					selectObj = selectedArea[0];
					showHovered = null;
				}
				if (Input.GetMouseButtonUp(0))
				{
					Cursor.visible = true;
					// Can't place it, put it back
					if (unavailable == true)
					{ 
						// This walks the hidden list and indexes selectedArea by the same i, so
						// the two lists must be the same length.
						for (int i = 0; i < objectsHiddenInSelect.Count; i++)
						{
							// After a failed drop, each preview goes back to its original's
							// position and is rebuilt green. The selection stays active for
							// another try.
							selectedArea[i].transform.position = objectsHiddenInSelect[i].transform.position;
							// Show the available prefabs again
							showHovered = Instantiate(selectedArea[i].GetComponentInParent<Details>().selectPrefab, new Vector3(selectedArea[i].transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), selectedArea[i].transform.position.z), Quaternion.identity);
							showHovered.transform.localEulerAngles = selectedArea[i].transform.localEulerAngles;
							showHovered.transform.parent = selectedArea[i].transform.parent;
							Destroy(selectedArea[i]);
							selectedArea[i] = showHovered;
						}
					}
					// Can place it, move the objects hidden in place their new selected position
					else
					{ 
						for (int i = 0; i < objectsHiddenInSelect.Count; i++)
						{
							// Only the positions of the real objects are written. They stay hidden
							// until Unselect or SellAll activates them again.
							objectsHiddenInSelect[i].transform.position = selectedArea[i].transform.position; 
						}
					}
					// Free up and return to move mode
					selectObj = null;
					objToMove = null;
					showHovered = null;
					// toHide was hidden when the drag began and is restored only here, on mouse
					// release.
					toHide.SetActive(true);
					isDragging = false;
				}
			}
		}
	}
	
	// Is called when deselecting or drag destroying (just removes all the selected objects)
	private void Unselect()
	{
		isDragging = false;
		notSelected = true;
		// The originals are shown again before the previews are destroyed, so a deselect always
		// leaves the real objects visible.
		foreach (GameObject go in objectsHiddenInSelect)
		{
			go.SetActive(true);
		}
		foreach (GameObject go in selectedArea)
		{
			Destroy(go);
		}
		objectsHiddenInSelect.Clear();
		selectedArea.Clear();
		hasAreaSelected = false;
	}

	// Hide the small menu without selling
	public void hideMenu()
    {
		destructMenu.SetActive(false);
		hoveringOverDelete = false;
    }

	// Sell the objects
	public void SellAll()
    {
		Cursor.visible = true;
		if (selectObj) { selectObj.SetActive(true); }
		isDragging = false;
		notSelected = true;
		// Each object is activated before it is read and destroyed, so that GetComponentInParent
		// finds Details on an object that was hidden.
		foreach (GameObject go in objectsHiddenInSelect)
		{
			// Get money and destroy selected area
			go.SetActive(true);
			shopStats.GetComponent<ShopStats>().Profit(go.GetComponentInParent<Details>().costOfObj);
			Destroy(go);
		}
		foreach (GameObject go in selectedArea)
		{
			Destroy(go);
		}
		objectsHiddenInSelect.Clear();
		selectedArea.Clear();
		hasAreaSelected = false;
		if (selectObj) { Destroy(selectObj); }
		selectObj = null;
		hideMenu();
	}
	
	// Update is called once per frame
	void Update () {
		// Every edit-mode input is frozen while the sell menu is open. The menu is closed only
		// through hideMenu or SellAll.
		if (destructMenu.activeSelf == true)
        {
			return;
        }

		if (selectObj && selectObj.activeSelf == true)
        {
			Cursor.visible = false;
        }
		
		// Used to make sure it doesn't switch to build screen and spaces don't show up first when reloading game
		if (Serialization.saving == true || GameController.IsGamePause())
		{
			return;
		}
		
		// If hovering then destroy hover object
		if (hoveringOverDelete == true)
        {
			EditMode.setShowHoveredFalse();
		}
		else
		{
			if (hovering == true)
			{
				if (showHovered)
				{
					Destroy(showHovered);
				}
			}
			// To make sure it's on build mode
			if (BuildMode.activeSelf == true && Build2DCam.enabled == true && !currentObjectSelected && hovering == false)
			{
				// No space selected
				if (selectObj == null || hasAreaSelected == true)
				{
					// Is not in creation
					if (inCreation == false)
					{
						MoveBySelection();
					}
				}
				// Obj hasn't been selected and is not in selection mode (to move multiple things at once)
				if (!hasAreaSelected && isDragging == false && selectedArea.Count == 0 && !selectObj && inCreation == false)
				{ 
					// Raycast to show highlights if hovered over an object
					Ray downRay = Build2DCam.ScreenPointToRay(Input.mousePosition);
					RaycastHit hit;
					// If hovering over a 2 space
					if (Physics.Raycast(downRay, out hit, Mathf.Infinity, twoSpacesObjMasks))
					{
						if (showHovered)
						{
							// Destroy old
							Destroy(showHovered);
						}

						// Create new
						showHovered = Instantiate(hit.transform.gameObject.GetComponentInParent<Details>().selectPrefab, new Vector3(hit.transform.gameObject.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), hit.transform.gameObject.transform.position.z), Quaternion.identity);
						showHovered.transform.localEulerAngles = hit.transform.gameObject.transform.localEulerAngles;

						// Clicking on it
						if (Input.GetMouseButtonUp(0) && hovering == false)
						{
							// Moving it
							toggleToReset.SetAllTogglesOff();
							showDeleteBar.GetComponentInChildren<Button>().enabled = true;
							currObj = ObjType.twoSpace;
							if (showHovered)
							{
								// Delete selected obj
								Destroy(showHovered);
							}
							// Set object to move
							objToMove = hit.transform.gameObject;

							// Hide object to move
							objToMove.SetActive(false);

							// Set current angle
							currAngle = objToMove.transform.localEulerAngles;

							// Show the bar UI
							showDeleteBar.SetActive(true);

							// Create new selected banner and location and angle
							selectObj = Instantiate(objToMove.GetComponentInParent<Details>().selectPrefab, new Vector3(objToMove.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), objToMove.transform.position.z), Quaternion.identity);
							selectObj.transform.localEulerAngles = objToMove.transform.localEulerAngles;
							hasObjectSelected = true;
							originalAngle = selectObj.transform.localEulerAngles;
							originalPos = selectObj.transform.position;
						}
					}
					// Same as above but for 1 spaces
					else if (Physics.Raycast(downRay, out hit, Mathf.Infinity, oneSpaceObjMask))
					{
						if (showHovered)
						{
							// Destroy old
							Destroy(showHovered);
						}
						showHovered = Instantiate(hit.transform.gameObject.GetComponentInParent<Details>().selectPrefab, new Vector3(hit.transform.gameObject.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), hit.transform.gameObject.transform.position.z), Quaternion.identity);
						showHovered.transform.localEulerAngles = hit.transform.gameObject.transform.localEulerAngles;

						if (Input.GetMouseButtonUp(0) && hovering == false)
						{
							// Moving it
							toggleToReset.SetAllTogglesOff();
							currObj = ObjType.oneSpace;
							if (showHovered)
							{
								// Delete selected obj
								Destroy(showHovered);
							}
							objToMove = hit.transform.gameObject;
							objToMove.SetActive(false);
							currAngle = objToMove.transform.localEulerAngles;
							showDeleteBar.SetActive(true);
							// For one space objects the sell button is turned off, so DeleteObject
							// does nothing for them.
							showDeleteBar.GetComponentInChildren<Button>().enabled = false;
							selectObj = Instantiate(objToMove.GetComponentInParent<Details>().selectPrefab, new Vector3(objToMove.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), objToMove.transform.position.z), Quaternion.identity);
							selectObj.transform.localEulerAngles = objToMove.transform.localEulerAngles;
							hasObjectSelected = true;
							originalAngle = selectObj.transform.localEulerAngles;
							originalPos = selectObj.transform.position;
						}
					}
					// Same as above but for floors
					else if (Physics.Raycast(downRay, out hit, Mathf.Infinity, floorMasks))
					{
						if (showHovered)
						{
							// Destroy old
							Destroy(showHovered);
						}
						showHovered = Instantiate(hit.transform.gameObject.GetComponentInParent<Details>().selectPrefab, new Vector3(hit.transform.gameObject.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), hit.transform.gameObject.transform.position.z), Quaternion.identity);
						showHovered.transform.localEulerAngles = hit.transform.gameObject.transform.localEulerAngles;

						if (Input.GetMouseButtonUp(0) && hovering == false)
						{
							// Moving it
							toggleToReset.SetAllTogglesOff();
							showDeleteBar.GetComponentInChildren<Button>().enabled = true;
							currObj = ObjType.floor;
							if (showHovered)
							{
								// Delete selected obj
								Destroy(showHovered);
							}
							objToMove = hit.transform.gameObject;
							objToMove.SetActive(false);
							currAngle = objToMove.transform.localEulerAngles;
							showDeleteBar.SetActive(true);
							selectObj = Instantiate(objToMove.GetComponentInParent<Details>().selectPrefab, new Vector3(objToMove.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), objToMove.transform.position.z), Quaternion.identity);
							hasObjectSelected = true;
							originalAngle = selectObj.transform.localEulerAngles;
							originalPos = selectObj.transform.position;
						}
					}
					// Same as above but for walls
					else if (Physics.Raycast(downRay, out hit, Mathf.Infinity, wallMask))
					{
						if (showHovered)
						{
							// Destroy old
							Destroy(showHovered);
						}
						// Walls without a Details parent are skipped. The other types assume that
						// every hit has a Details parent.
						if (hit.transform.gameObject.GetComponentInParent<Details>())
						{
							showHovered = Instantiate(hit.transform.gameObject.GetComponentInParent<Details>().selectPrefab, new Vector3(hit.transform.gameObject.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), hit.transform.gameObject.transform.position.z), Quaternion.identity);
							showHovered.transform.localEulerAngles = hit.transform.gameObject.transform.localEulerAngles;

							if (Input.GetMouseButtonUp(0) && hovering == false)
							{
								// Moving it
								toggleToReset.SetAllTogglesOff();
								showDeleteBar.GetComponentInChildren<Button>().enabled = true;
								currObj = ObjType.wall;
								if (showHovered)
								{
									// Delete selected obj
									Destroy(showHovered);
								}
								objToMove = hit.transform.gameObject;
								objToMove.SetActive(false);
								currAngle = objToMove.transform.localEulerAngles;
								showDeleteBar.SetActive(true);
								selectObj = Instantiate(objToMove.GetComponentInParent<Details>().selectPrefab, new Vector3(objToMove.transform.position.x, 5 * (StoreExpansion.CurrentLevel - 1), objToMove.transform.position.z), Quaternion.identity);
								hasObjectSelected = true;
								originalAngle = selectObj.transform.localEulerAngles;
								originalPos = selectObj.transform.position;
							}
						}
					}
					else
					{
						// Nothing was hovered at all
						if (showHovered)
						{
							// Delete old
							Destroy(showHovered);
						}
					}
				}
				// If selected something
				else
				{
					// Destroy prefab
					if (hasAreaSelected == true)
                    {
						if (showHovered)
						{
							Destroy(showHovered);
						}
                    }
					// Delete key or right click removes the selected object
					if (Input.GetKeyDown(KeyCode.Delete) || Input.GetMouseButtonUp(1))
                    {
						DeleteObject();
                    }

					if (hasAreaSelected == false)
					{ 
						// Has selected 2 space
						if (selectObj && hoveringOverDelete == false)
						{
							if (currObj == ObjType.twoSpace)
							{
								//Put sprite on the position clicked
								Vector3 touchPosition = Build2DCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Build2DCam.transform.position.y));

								// Position on the ground
								Vector3 worldPosition = new Vector3(touchPosition.x, 0, touchPosition.z);

								// Snap to the 1.5 grid
								worldPosition.x = ((int)(touchPosition.x / 1.5f)) * 1.5f;
								worldPosition.z = ((int)(touchPosition.z / 1.5f)) * 1.5f;

								// Show sprite
								selectObj.transform.position = new Vector3(worldPosition.x, 0, worldPosition.z);

								// Colloiders that need to be moved when scrolling
								Ray downRay = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit hit;

								Vector3 centerCollider = new Vector3(0, 0, 0);
								// Picks where the second cell lies from the yaw, snapped to 1.5
								// units along the facing axis. For example, a yaw of 90 puts it at
								// z - 1.5. Angles that fall exactly on 45, 135 or 225 go to the
								// final branch.
								if ((-45 < currAngle.y && currAngle.y < 45) || currAngle.y > 315)
								{
									centerCollider = new Vector3(1.5f, 0);
								}
								else if (45 < currAngle.y && currAngle.y < 135)
								{
									centerCollider = new Vector3(0, 0, -1.5f);
								}
								else if (135 < currAngle.y && currAngle.y < 225)
								{
									centerCollider = new Vector3(-1.5f, 0);
								}
								else
								{
									centerCollider = new Vector3(0, 0, 1.5f);
								}
								Ray sidesRay = new Ray(new Vector3(selectObj.transform.position.x + centerCollider.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + centerCollider.z), new Vector3(0, -12f, 0));
								// No spaces below and on the side
								if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, twoSpacesObjMasks) && !Physics.Raycast(sidesRay, out hit, Mathf.Infinity, twoSpacesObjMasks))
								{
									// The wall and floor flags used here come from the previous
									// frame, because they are computed further down. A change
									// shows one frame late; the click below tests them again.
									if (isCollidedWithWall || notCollidedWithFloor) { unavailable = true; ChangeSprite(false); }
									else { unavailable = false; ChangeSprite(true); }
								}
								// No spaces below but a space on the side
								else if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, twoSpacesObjMasks) && Physics.Raycast(sidesRay, out hit, Mathf.Infinity, twoSpacesObjMasks))
								{
									unavailable = true;
									ChangeSprite(false);
								}
								// Space below but nothing on the side
								else if (Physics.Raycast(downRay, out hit, Mathf.Infinity, twoSpacesObjMasks) && !Physics.Raycast(sidesRay, out hit, Mathf.Infinity, twoSpacesObjMasks))
								{
									unavailable = true;
									ChangeSprite(false);
								}
								// Collidging with something on all sides
								else if (Physics.Raycast(downRay, out hit, Mathf.Infinity, twoSpacesObjMasks) && Physics.Raycast(sidesRay, out hit, Mathf.Infinity, twoSpacesObjMasks))
								{
									unavailable = true;
									ChangeSprite(false);
								}

								// Colliding with wall
								Ray wallDown = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit wallHit;
								Vector3 wallCenterCollider = new Vector3(0, 0, 0);
								if ((-45 < currAngle.y && currAngle.y < 45) || currAngle.y > 315)
								{
									wallCenterCollider = new Vector3(0.75f, 0);
								}
								else if (45 < currAngle.y && currAngle.y < 135)
								{
									wallCenterCollider = new Vector3(0, 0, -0.75f);
								}
								else if (135 < currAngle.y && currAngle.y < 225)
								{
									wallCenterCollider = new Vector3(-0.75f, 0);
								}
								else
								{
									wallCenterCollider = new Vector3(0, 0, 0.75f);
								}
								Ray wallSidesRay = new Ray(new Vector3(selectObj.transform.position.x + wallCenterCollider.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + wallCenterCollider.z), new Vector3(0, -12f, 0));
								
								// No wall below and no wall on the side
								if (!Physics.Raycast(wallDown, out wallHit, Mathf.Infinity, wallMask) && !Physics.Raycast(wallSidesRay, out wallHit, Mathf.Infinity, wallMask))
								{
									isCollidedWithWall = false;
								}
								// No wall below but the side of the space is colliding with a wall
								else if (!Physics.Raycast(wallDown, out wallHit, Mathf.Infinity, wallMask) && Physics.Raycast(wallSidesRay, out wallHit, Mathf.Infinity, wallMask))
								{
									isCollidedWithWall = true;
								}
								// Wall below but no wall on the side
								else if (Physics.Raycast(wallDown, out wallHit, Mathf.Infinity, wallMask) && !Physics.Raycast(wallSidesRay, out wallHit, Mathf.Infinity, wallMask))
								{
									isCollidedWithWall = true;
								}
								// Wall below and on the side
								else if (Physics.Raycast(wallDown, out wallHit, Mathf.Infinity, wallMask) && Physics.Raycast(wallSidesRay, out wallHit, Mathf.Infinity, wallMask))
								{
									isCollidedWithWall = true;
								}

								// Is collidping with floorMask != areaMask (e.g. different spaces)
								Ray floorDown = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit floorHit, floorHitSide;
								Vector3 floorCenterCollider = new Vector3(0, 0, 0);
								if ((-45 < currAngle.y && currAngle.y < 45) || currAngle.y > 315)
								{
									floorCenterCollider = new Vector3(1.5f, 0);
								}
								else if (45 < currAngle.y && currAngle.y < 135)
								{
									floorCenterCollider = new Vector3(0, 0, -1.5f);
								}
								else if (135 < currAngle.y && currAngle.y < 225)
								{
									floorCenterCollider = new Vector3(-1.5f, 0);
								}
								else
								{
									floorCenterCollider = new Vector3(0, 0, 1.5f);
								}
								Ray floorSides = new Ray(new Vector3(selectObj.transform.position.x + floorCenterCollider.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z + floorCenterCollider.z), new Vector3(0, -12f, 0));
								// No floor below
								if (!Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, floorMasks))
								{
									notCollidedWithFloor = true;
								}
								// No floor on side
								else if (!Physics.Raycast(floorSides, out floorHitSide, Mathf.Infinity, floorMasks))
								{
									notCollidedWithFloor = true;
								}
								// If below and side have different areas
								else if (floorHit.transform.gameObject.GetComponentInParent<Details>().area != objToMove.GetComponentInParent<Details>().area || floorHitSide.transform.gameObject.GetComponentInParent<Details>().area != objToMove.GetComponentInParent<Details>().area)
								{
									notCollidedWithFloor = true;
								}
								else
								{
									notCollidedWithFloor = false;
								}

								// Rotate scrolling
								float scroll = Input.GetAxis("Mouse ScrollWheel");
								// Scroll input is scaled by 900. A wheel step of 0.1 turns the
								// object by 90 degrees, and smaller steps turn it by other angles.
								selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10f * 90f, 0);
								// Store current angle for future scrolls
								currAngle = selectObj.transform.localEulerAngles;

								// If clicking (unavailable came from the previous frame's wall and floor flags, so this frame's are tested too)
								if (Input.GetMouseButtonUp(0) && hovering == false && unavailable == false && !isCollidedWithWall && !notCollidedWithFloor)
								{
									// Show selected then destroy selected
									objToMove.SetActive(true);
									objToMove.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
									objToMove.transform.position = selectObj.transform.position;
									objToMove.transform.localEulerAngles = selectObj.transform.localEulerAngles;
									showDeleteBar.SetActive(false);
									Destroy(selectObj);
									Cursor.visible = true;
									selectObj = null;
									objToMove = null;
									showHovered = null;
									hasObjectSelected = false;
								}
							}
							// Same as above but for 1 spaces
							else if (currObj == ObjType.oneSpace)
							{
								// Colliding with a 1 space
								Ray downRay = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit hit;

								// If it's colliding and everything then you CANNOT place it
								if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, oneSpaceObjMask))
								{
									if (notCollidedWithFloor) { unavailable = true; ChangeSprite(false); }
									else { unavailable = false; ChangeSprite(true); }
								}
								else
								{
									unavailable = true;
									ChangeSprite(false);
								}

								// For floors
								Ray floorDown = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit floorHit;
								// No floor where I'm trying to put it
								if (!Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, floorMasks))
								{
									notCollidedWithFloor = true;
								}
								else
								{
									notCollidedWithFloor = false;
								}

								// Ratation while scrolling
								float scroll = Input.GetAxis("Mouse ScrollWheel");
								selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10f * 90f, 0);
								// Store current angle for future scrolls
								currAngle = selectObj.transform.localEulerAngles;

								// Click to place if it's available (by this frame's floor flag too)
								if (Input.GetMouseButtonUp(0) && hovering == false && unavailable == false && !notCollidedWithFloor)
								{
									// Show selected then destroy selected
									objToMove.SetActive(true);
									objToMove.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
									objToMove.transform.position = selectObj.transform.position;
									objToMove.transform.localEulerAngles = selectObj.transform.localEulerAngles;
									// Moving a one space object that has a Worker also moves its m_rp
									// transform to the new spot, so that point follows the object.
									if (objToMove.GetComponent<Worker>()) { objToMove.GetComponent<Worker>().m_rp.transform.position = selectObj.transform.position; }
									showDeleteBar.SetActive(false);
									Cursor.visible = true;
									Destroy(selectObj);
									selectObj = null;
									objToMove = null;
									showHovered = null;
									hasObjectSelected = false;
								}
							}
							// Same as above but for floors
							else if (currObj == ObjType.floor)
							{
								Ray downRay = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit hit;

								// If there isn't a floor there then allow it
								if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, floorMasks))
								{
									unavailable = false;
									ChangeSprite(true);
								}
								else
								{
									unavailable = true;
									ChangeSprite(false);
								}

								// If there isn't an area then don't allow it
								if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, areaMasks))
								{
									unavailable = true;
									ChangeSprite(false);
								}

								// For floors
								Ray floorDown = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit floorHit;
								// if no floor (basement) or an area where trying to place it
								if (!Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, floorMasks))
								{
									notCollidedWithFloor = true;
								}
								else if (Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, areaMasks))
								{
									notCollidedWithFloor = true;
								}
								else
								{
									notCollidedWithFloor = false;
								}

								// Rotation while scrolling
								float scroll = Input.GetAxis("Mouse ScrollWheel");
								selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10f * 90f, 0);
								// Store current angle for future scrolls
								currAngle = selectObj.transform.localEulerAngles;

								// On click place it if it's available
								if (Input.GetMouseButtonUp(0) && hovering == false && unavailable == false)
								{
									// Place the object at the new position
									if (objToMove)
									{ 
										objToMove.SetActive(true);
										objToMove.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
										objToMove.transform.position = selectObj.transform.position;
										objToMove.transform.localEulerAngles = selectObj.transform.localEulerAngles; 
									}
									// Hide the bar and clear the selection
									showDeleteBar.SetActive(false);
									Cursor.visible = true;
									Destroy(selectObj);
									selectObj = null;
									objToMove = null;
									showHovered = null;
									hasObjectSelected = false;
								}
							}
							// Same as above but for walls
							else if (currObj == ObjType.wall)
							{
								Ray downRay = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit hit;

								// If there isn't a wall then allow it
								if (!Physics.Raycast(downRay, out hit, Mathf.Infinity, wallMask))
								{
									unavailable = false;
									ChangeSprite(true);
								}
								// Not allow it
								else
								{
									unavailable = true;
									ChangeSprite(false);
								}

								// Is colliding with a floor?
								Ray floorDown = new Ray(new Vector3(selectObj.transform.position.x, 10 + 5 * (StoreExpansion.CurrentLevel - 1), selectObj.transform.position.z), new Vector3(0, -12f, 0));
								RaycastHit floorHit;
								// doesnt' have a floor? Like a basement
								if (!Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, floorMasks))
								{
									notCollidedWithFloor = true;
								}
								// if it's colliding with an area?
								else if (Physics.Raycast(floorDown, out floorHit, Mathf.Infinity, areaMasks))
								{
									notCollidedWithFloor = true;
								}
								else
								{
									notCollidedWithFloor = false;
								}

								// Rotate while scrolling
								float scroll = Input.GetAxis("Mouse ScrollWheel");
								selectObj.transform.localEulerAngles += new Vector3(0, scroll * 10f * 90f, 0);
								// Store current angle for future scrolls
								currAngle = selectObj.transform.localEulerAngles;

								// Click to place
								if (Input.GetMouseButtonUp(0) && hovering == false)
								{
									// Show selected and then destroy selected
									objToMove.SetActive(true);
									objToMove.GetComponentInChildren<Renderer>().material.DisableKeyword("_EMISSION");
									objToMove.transform.position = selectObj.transform.position;
									objToMove.transform.localEulerAngles = selectObj.transform.localEulerAngles;
									showDeleteBar.SetActive(false);
									Cursor.visible = true;
									Destroy(selectObj);
									selectObj = null;
									objToMove = null;
									showHovered = null;
									hasObjectSelected = false;
								}
							}
						}
					}
				}
			}
		}
	}
}
