using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build-mode add button: spawns the chosen prefab at the mouse position, snapped to a grid, and
/// after each valid placement spawns another copy until a Com is placed.
/// </summary>
public class AddObject : MonoBehaviour {

	// Use this for initialization
	//if mouse hover onto the cafe map, all other EditMode functions disable
	public Button addBtn;
	public Toggle toggleBtn;

	//boundary for the cafe
	public GameObject BLboundary;
	public GameObject TRboundary;

	public GameObject prefab; //A public var because will link to a specific prefab
	public GameObject parentObj;
	public Camera buildCam;

	GameObject newObj;

	void Start() {
		Button btn = addBtn.GetComponent<Button> ();
		btn.onClick.AddListener (TaskOnClick);
	}

	//Add Object Button
	void TaskOnClick() {
		//resets toggle
		toggleBtn.isOn = false;

		//destroys the previous object once user hovers over the addbutton
		if (BuildMode.selectedObject) {
			// The parent is read after Destroy is called on the child. This works because Destroy
			// is deferred to the end of the frame.
			Destroy (BuildMode.selectedObject);
			Destroy (BuildMode.selectedObject.transform.parent.gameObject);
			BuildMode.selectedObject = null;
		}

		if (!newObj && !BuildMode.selectedObject) 
		{
			//Spaw ning a new blank parent object when clicked on the button
			newObj = Instantiate (prefab, new Vector3 (0, 0, 0), Quaternion.identity);
			newObj.transform.parent = parentObj.transform;

			//When creating new object, snaps to position mouse is at at the time
			Vector3 screenPos = buildCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, (buildCam.transform.position.y)));
			Vector3 pos = new Vector3(screenPos.x, 0.0f, screenPos.z);
			// The int cast truncates toward zero, snapping to multiples of 1.5. For example, 4.0
			// becomes 3.0 and -2.0 becomes -1.5, so negative positions snap toward the origin.
			pos.x = (int)(screenPos.x / 1.5f) * 1.5f;
			pos.z = (int)(screenPos.z / 1.5f) * 1.5f;
			newObj.transform.position = new Vector3(pos.x, 0f, pos.z);
			// A low shininess value marks the object as not yet placed; 0.1 restores the normal
			// look when it is placed.
			newObj.GetComponentInChildren<Renderer>().material.SetFloat("_Shininess", 0.01f);
			BuildMode.selectedObject = newObj.transform.GetChild(0).gameObject;
		}
	}

	void Update() {
		//if ur mouse is at the boundary position, create a creation of a different object again
		if (newObj && Input.GetMouseButtonDown(0)) {
			// Placement happens only strictly inside the rectangle between the BL and TR markers;
			// a click outside it leaves the object following the mouse.
			if (newObj.transform.position.x > BLboundary.transform.position.x) {
				if(newObj.transform.position.x < TRboundary.transform.position.x){
					if (newObj.transform.position.z > BLboundary.transform.position.z) {
						if(newObj.transform.position.z < TRboundary.transform.position.z) {
							//sets back to the normal purple colour
							newObj.GetComponentInChildren<Renderer>().material.SetFloat("_Shininess", 0.1f);
							// A Com ends the chain after one placement; other objects immediately
							// start a new copy.
							if (!newObj.CompareTag ("Com")) {
								newObj = null;
								TaskOnClick ();
							} 
							else {
								newObj = null;
							}
						}
					}
				}
			}
		}
	}
}
