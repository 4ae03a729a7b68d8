using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TypeWriter : MonoBehaviour {

	public float textSpeed = 0.05f;
	public GameObject skipTextBtn; //when they reach the last text, dont show, finish all move to next text
	public GameObject nextTextToLoad;
	public GameObject playerObj;
	/// <summary>
	/// Static handshake with StepByStep: TypeWriter sets it false when a quest starts, StepByStep
	/// sets it true when the quest is met, and then the next text panel is shown.
	/// </summary>
	public static bool questCompleted = true;
	public bool hasQuest;

	//THIS BOOLEAN IS VERY IMPORTANT
	private bool isLocked;
	public static Text txt; //in child to retrieve the text field
	public static string story; //in child to retrieve the story
	public static bool done = false; // in child to check if animation is done
	public static bool storyCompleted = false;

	/// <summary>
	/// One TypeWriter per text panel. Each Awake resets the shared static state, so only one panel
	/// may be active at a time.
	/// </summary>
	void Awake() {
		textSpeed = 0.05f;
		SkipText.doAnim = false;
		storyCompleted = false;
		done = false;
		skipTextBtn.SetActive (true);
		txt = GetComponent<Text>(); 
		// The text typed into the panel in the editor becomes the story, and the field is blanked
		// so it can be shown one character at a time.
		story = txt.text; 
		txt.text = string.Empty;
		StartCoroutine ("PlayText");
	}

	void Update() {

		//on keyboard Spacebar press
		if (Input.GetKeyDown("space")) {
			if (done) {
				storyCompleted = true;
			}
			else {
				txt.text = story;
				done = true;
			}
		}

		//INVESTIGATE THE BOOLEAN FLAGS IN A SPECIFIC ORDER
		//check for if quest has ended
		if (storyCompleted) {
			//activate the boolean flag first
			if (hasQuest) {
				skipTextBtn.SetActive (false);
				// questCompleted is cleared before Unlock, because some Unlock branches set it
				// back to true at once.
				questCompleted = false;
				isLocked = true;
			}

			//lock the boolean part to only 1 run
			if (isLocked) {
				playerObj.GetComponent<StepByStep> ().Unlock ();
				isLocked = false;
				hasQuest = false;
			}

			//check the boolean flag
			if (questCompleted && nextTextToLoad) {
				skipTextBtn.SetActive (false);
				gameObject.SetActive (false);
				nextTextToLoad.SetActive (true);
			} else if (!nextTextToLoad) {
				//unfreeze
				Time.timeScale = 1f;
			}
		}
	}

	IEnumerator PlayText() {
		string saveStory = story;
		foreach (char c in saveStory) 
		{
			// Skipping sets done, which stops the character loop early.
			if (done) {
				break;
			}
			txt.text += c;
			yield return new WaitForSeconds(textSpeed);
		}
		//set this as true in case user skips animation
		done = true;

		//give this to allow the user to click
		if (hasQuest) {
			yield return new WaitForSeconds (1f);
			storyCompleted = true;
		} else {
			SkipText.doAnim = true;
			yield return new WaitForSeconds (1f);

			//if user already press spacebar, story complete
			if (Input.GetKeyDown ("space")) {
				SkipText.doAnim = false;
				storyCompleted = true;
			}
		}
	}

}
