/*
 * Runs five timed quest slots in the cafe UI. Each slot holds a randomly generated Quest whose
 * progress (Objective) climbs toward a target (ObjectiveComplete). Start fills the slots. Each
 * frame, Update checks for completion or runs the refill countdown, redraws the slot, progress
 * panel and indicator texts, fades the completion banner, and feeds the trash count and reputation
 * into matching quests. Other code reports progress through UpdateCurrentQuest, and UI buttons
 * call AcceptQuest, CancelQuest and CloseNotification. A slot goes from offered to accepted, then
 * to reached, when its reward is paid at once and it waits for a DONE click to be replaced; a
 * cancelled slot is marked rejected until its countdown ends and CreateNewQuest refills it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The per-slot UI arrays below are indexed in parallel with QuestList, so each needs at least as
/// many entries as QuestList, which Start sets to five.
/// </summary>
public class CafeQuests : MonoBehaviour {

	//are like achievements but need to be completed within a certain amount of time, time can be changed in the settings
	public enum TypeOfQuest { Money, Reputation, SpecialEvent, Events, HappyCustomers, TrashClean, CustomerToServe, CompleteQuests };
	/// <summary>
	/// Rewards are drawn by index from zero up to the value count, so the values must stay
	/// contiguous from zero.
	/// </summary>
	public enum TypeOfReward { Money, Reputation };

	//the progression/status of a quest
	public struct Quest {
		public TypeOfQuest QuestType;
		/// <summary>
		/// Objective is current progress and ObjectiveComplete is the target; a quest counts as
		/// done once Objective &gt;= ObjectiveComplete, so Objective 12 against ObjectiveComplete
		/// 10 is done and shows as 100%.
		/// </summary>
		public float Objective, ObjectiveComplete;
		/// <summary>
		/// Last seen count of Trash-tagged objects, used by UpdateCurrentQuest to turn drops in
		/// that count into progress; only TrashClean quests set or read it.
		/// </summary>
		public float TrashNow;

		public TypeOfReward RewardType;
		public float RewardAmt;

		/// <summary>
		/// Rejected is cleared only when CreateNewQuest replaces the whole struct, and Accepted
		/// stays true after ObjectiveReached until the slot is replaced.
		/// </summary>
		public bool Accepted, Rejected, ObjectiveReached;

		/// <summary>
		/// Seconds left before a rejected slot is refilled, counted down in real time by
		/// UpdateQuestList.
		/// </summary>
		public float TimeChange;
	}

	/// <summary>
	/// Static, so quest state is reachable without a reference to this component; Start reallocates
	/// it and discards earlier quests.
	/// </summary>
	public static Quest[] QuestList;

	//what quests are displayed
	public Text[] QuestsTxt;
	public GameObject[] QuestsAcceptBtns;
	public GameObject[] QuestsCancelBtns;
	public GameObject[] QuestsProgressionInfo;
	/// <summary>
	/// Wait in seconds given to a slot on cancel; Start overwrites any Inspector value with 60.
	/// </summary>
	public float TimeChangeEnd;

	/// <summary>
	/// FadeTime counts up after the banner is shown, and the banner starts shrinking once it
	/// reaches FadeTimeEnd.
	/// </summary>
	public static float FadeTime, FadeTimeEnd;

	//whether should wait before generating a new quest or apon completed
	public static bool WaitForQuest;

	public Sprite CloseBtnImage;
	public Sprite LoadingImage;
	public Sprite CompletedImage;

	/// <summary>
	/// ProgressingObj spins while any quest is accepted; DoneObj shows while an accepted quest has
	/// reached its target.
	/// </summary>
	public GameObject ProgressingObj;
	public GameObject DoneObj;

	/// <summary>
	/// Tallies of quests completed and cancelled since Start.
	/// </summary>
	public int CompletedObjectives;
	public int IncompletedObjectives;

	/// <summary>
	/// The notification banner is shown by setting its scale to 1 and hidden by scale 0, not by
	/// deactivation; UpdateCompleteQuest reads localScale.x to know its state.
	/// </summary>
	public GameObject CompleteQuest;
	public Text QuestInfo;

	// Use this for initialization
	void Start () {

		//create a new random quest for each buttons in the quest panel
		QuestList = new Quest[5];
		// With no accept buttons, no quest is generated and every slot stays a default struct:
		// Money type, zero target, not accepted.
		for (int i = 0; i < QuestList.Length; i++) {
			if(QuestsAcceptBtns.Length > 0)
				CreateNewQuest (i);
		}

		//set some buttons and text objects to be hidden
		if (CompleteQuest) {
			// Hidden through scale so that UpdateCompleteQuest sees the banner as closed.
			CompleteQuest.transform.localScale = new Vector3 (0, 0, 0);
		}
		FadeTime = 0;
		// The banner holds for 5 seconds before shrinking, and cancelled slots wait 60 seconds.
		FadeTimeEnd = 5;
		TimeChangeEnd = 60;

		IncompletedObjectives = CompletedObjectives = 0;
		// Rejected slots wait out their countdown unless this flag is cleared elsewhere.
		WaitForQuest = true;

	}
	
	// Update is called once per frame
	void Update () {

		//if in the tutorial level, skip update function
		if (ShopStats.tutorial)
			return;

		//update functions
		UpdateQuestList ();
		// Runs after UpdateQuestList, so slots completed or refilled this frame are drawn in their
		// new state.
		UpdateQuestInfoList ();
		UpdateQuestsUnderProgression ();
		QuestProgression ();
		UpdateCompleteQuest ();

		// Passes the absolute trash count; UpdateCurrentQuest turns any decrease since its last
		// call into progress.
		UpdateCurrentQuest (TypeOfQuest.TrashClean, GameObject.FindGameObjectsWithTag ("Trash").Length);
		// Reputation quests mirror current reputation each frame instead of accumulating it, so
		// losing reputation lowers their progress.
		UpdateCurrentQuest (TypeOfQuest.Reputation, (float)ShopStats.OverallInfo.Reputation);

	}

	//called when pressed on accept button, starts quest or progresses
	public void AcceptQuest(GameObject obj){
		
		// The slot is found by matching the passed object against the QuestsTxt entries, so the
		// button must pass its own slot's text object.
		for (int i = 0; i < QuestList.Length; i++) {
			if (QuestsTxt [i].gameObject == obj) {
				if (!QuestList [i].Accepted) {

					// First click on an offered slot: from now on it receives progress from
					// UpdateCurrentQuest.
					QuestList [i].Accepted = true;
					QuestsAcceptBtns [i].GetComponent<Button> ().interactable = false;
					QuestsAcceptBtns [i].transform.Find ("Text").gameObject.GetComponent<Text> ().text = "IN\nPROGESS";
					QuestsProgressionInfo [i].SetActive (true);

				} else {

					//if the quest has been completed
					if (QuestList [i].ObjectiveReached) {
						// Second click, after completion: the reward was already paid in
						// ShowCompletedQuest, so this only refills the slot.
						CreateNewQuest (i);

						//if there are no more quests left that have accepted or completed then hide the done text
						bool HaveQuestLeft = false;
						// The scan runs after the refill, so the replaced slot no longer counts;
						// DoneObj stays visible while another accepted slot is still reached.
						for (int a = 0; a < QuestList.Length; a++) {
							if (QuestList [a].Accepted && QuestList [a].ObjectiveReached) {
								HaveQuestLeft = true;
								break;
							}
						}

						if (!HaveQuestLeft) {
							if (DoneObj.activeSelf) {
								DoneObj.SetActive (false);
							}
						}

					}
				}
				break;
			}
		}

	}

	//called when accepted on close (x) button, starts a quest waiting time and a complete a new quest
	public void CancelQuest(GameObject obj){
		// UpdateQuestList's rejected branch then counts TimeChange down and refills the slot; the
		// cancel button is disabled once a quest is done, so completed slots are cleared through
		// AcceptQuest instead.
		for (int i = 0; i < QuestsTxt.Length; i++) {
			if (QuestsTxt [i].gameObject == obj) {

				// With WaitForQuest off, a TimeChange of 0 makes the next UpdateQuestList refill
				// the slot at once.
				QuestList [i].TimeChange = TimeChangeEnd;
				if (!CafeQuests.WaitForQuest)
					QuestList [i].TimeChange = 0;
				QuestList [i].Rejected = true;
				QuestList [i].Accepted = false;

				IncompletedObjectives++;

				QuestsCancelBtns [i].GetComponent<Button> ().interactable = false;
				// UpdateQuestList spins this loading sprite while the slot waits.
				QuestsCancelBtns [i].GetComponent<Image> ().sprite = LoadingImage;
				QuestsCancelBtns [i].GetComponent<Image> ().color = Color.white;

				QuestsAcceptBtns [i].GetComponent<Button> ().interactable = false;
				QuestsAcceptBtns [i].transform.Find ("Text").gameObject.GetComponent<Text> ().text = "ACCEPT";
				QuestsProgressionInfo [i].SetActive (false);

					break;
				}
			}
	}

	//check if quest has been completed and/or waiting for new quest
	void UpdateQuestList(){
		for (int i = 0; i < QuestList.Length; i++) {

			// Only accepted, non-rejected slots are checked, and the ObjectiveReached guard makes
			// the reward, counters and achievement fire once per quest.
			if (QuestList [i].Accepted && !QuestList [i].Rejected) {
				if (QuestList [i].Objective >= QuestList [i].ObjectiveComplete && !QuestList [i].ObjectiveReached) {
					
					//show quest has been complete notification at the top
					ShowCompletedQuest (i);

					QuestList [i].ObjectiveReached = true;
					CompletedObjectives++;

					// Completing any quest adds one to each accepted CompleteQuests quest; if this
					// slot is itself such a quest it is already reached, so only its displayed
					// count rises.
					UpdateCurrentQuest (TypeOfQuest.CompleteQuests, 1);

					QuestsAcceptBtns [i].transform.Find ("Text").gameObject.GetComponent<Text> ().text = "DONE";

					// Re-enabling the button as DONE sends the next click into the refill branch
					// of AcceptQuest.
					QuestsAcceptBtns [i].GetComponent<Button> ().interactable = true;

					QuestsCancelBtns [i].GetComponent<Button> ().interactable = false;
					QuestsCancelBtns [i].GetComponent<Image> ().sprite = CompletedImage;
					QuestsCancelBtns [i].GetComponent<Image> ().color = Color.white;

					// The spinner is hidden here; CreateNewQuest re-enables it.
					QuestsProgressionInfo [i].transform.Find ("LoadingBar").gameObject.SetActive (false);

					// Raises the QuestComplete achievement counter, indexed by that enum value.
					CafeAchievements.AchievementList [(int)CafeAchievements.TypeOfAchievement.QuestComplete].Current++;
				}
			} else if (QuestList [i].Rejected) {

				//spin the new quest loading logo
				if (CafeQuests.WaitForQuest)
					QuestList [i].TimeChange -= Time.timeScale > 0 ? Time.deltaTime / Time.timeScale : 0;
				else
					QuestList [i].TimeChange = 0;

				// Spins the cancel icon 10 degrees per frame, so its speed depends on frame rate.
				QuestsCancelBtns [i].transform.localEulerAngles += new Vector3 (0, 0, 10);
				// TimeChange drops by deltaTime/timeScale, which is real elapsed time while the
				// game runs and nothing while timeScale is 0; at timeScale 2, a 0.05 s scaled
				// delta counts as 0.025 s, so a 60 s wait lasts 60 real seconds.
				if (QuestList [i].TimeChange <= 0f) {
					// Refilling clears Rejected because CreateNewQuest builds a fresh struct.
					CreateNewQuest (i);
				}

			}

		}
	}

	//display done text or hide them
	void QuestProgression(){

		for (int i = 0; i < QuestList.Length; i++) {
			if (QuestList [i].Accepted) {
				if (!ProgressingObj.activeSelf) {
					ProgressingObj.SetActive (true);
				} else {
					// Spun 10 degrees per frame, starting the frame after it is activated.
					ProgressingObj.transform.localEulerAngles += new Vector3 (0, 0, 10);
				}

				if (!DoneObj.activeSelf && Array.Exists (QuestList, q => q.Accepted && q.ObjectiveReached))
					DoneObj.SetActive (true);

				// This returns at the first accepted quest; DoneObj is turned on when any accepted
				// quest is done. Both indicators hide only when no quest is accepted.
				return;
			}
		}

		if (ProgressingObj.activeSelf) {
			ProgressingObj.SetActive (false);
		}

		if (DoneObj.activeSelf) {
			DoneObj.SetActive (false);
		}

	}

	//the text that shows up when completed a quest
	void ShowCompletedQuest(int index){
		CompleteQuest.transform.localScale = new Vector3 (1, 1, 1);

		// Resetting FadeTime restarts the 5-second hold even if a banner was already fading.
		FadeTime = 0;

		QuestInfo.text = "Quest Complete!\n";
		switch (QuestList[index].QuestType) {
		case TypeOfQuest.Money:
			// Money uses the current culture's currency format; the other types truncate both
			// numbers to int, so 9.7 shows as 9.
			QuestInfo.text += "Collect " + QuestList [index].Objective.ToString("C")+ "/"+ QuestList [index].ObjectiveComplete.ToString("C");
			break;
		case TypeOfQuest.Reputation:
			QuestInfo.text += "Reputation: " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.TrashClean:
			QuestInfo.text += "Clean " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.CustomerToServe:
			QuestInfo.text += "Serve " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.Events:
			QuestInfo.text += "Events: " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.SpecialEvent:
			QuestInfo.text += "Special Events: " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.HappyCustomers:
			QuestInfo.text += "Happy Customers: " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		case TypeOfQuest.CompleteQuests:
			QuestInfo.text += "Complete Quests: " + ((int)QuestList [index].Objective).ToString ()
			+ "/" + ((int)QuestList[index].ObjectiveComplete).ToString();
			break;
		}
		QuestInfo.text += " (Reward: ";

		switch (QuestList[index].RewardType) {
		case TypeOfReward.Money:
			QuestInfo.text += QuestList [index].RewardAmt.ToString ("C");
			// The money reward goes through ShopStats.Profit on the scene object named ShopInfo,
			// at the moment completion is detected.
			GameObject.Find ("ShopInfo").GetComponent<ShopStats> ().Profit (QuestList [index].RewardAmt, null, 0f);
			break;
		case TypeOfReward.Reputation:
			QuestInfo.text += "Reputation +" + QuestList [index].RewardAmt.ToString ();
			// Reputation is capped at 100 after the reward is added, so 80 plus a reward of 60
			// ends at 100.
			ShopStats.OverallInfo.Reputation += QuestList [index].RewardAmt;
			if(ShopStats.OverallInfo.Reputation > 100){
				ShopStats.OverallInfo.Reputation = 100;
			}
			break;
		}

		QuestInfo.text += ")";

	}

	/// <summary>
	/// Reuses the same banner and fade timer for achievement messages, replacing any quest text
	/// currently shown.
	/// </summary>
	public void ShowCompletedAchievement(string text){
		QuestInfo.text = text;
		CompleteQuest.transform.localScale = new Vector3 (1, 1, 1);
		FadeTime = 0;
	}

	//show quest info on the button
	void UpdateQuestInfoList(){
		// Every slot's text is rebuilt from scratch each frame, so text set on QuestsTxt elsewhere
		// is overwritten.
		for (int i = 0; i < QuestList.Length; i++) {
			
			QuestsTxt [i].text = string.Empty;
			switch (QuestList[i].QuestType) {
			case TypeOfQuest.Money:
				QuestsTxt [i].text += "Collect " + QuestList [i].Objective.ToString("C") + "/" + QuestList [i].ObjectiveComplete.ToString("C");
				break;
			case TypeOfQuest.Reputation:				
				QuestsTxt [i].text += "Reputation: " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
				break;
			case TypeOfQuest.TrashClean:
				QuestsTxt [i].text += "Clean " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString() + " Trash";
				break;
			case TypeOfQuest.CustomerToServe:
				QuestsTxt [i].text += "Serve " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString() + "Customers";
				break;
			case TypeOfQuest.Events:
				QuestsTxt [i].text += "Events: " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
				break;
			case TypeOfQuest.SpecialEvent:
				QuestsTxt [i].text += "Special Events: " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
				break;
			case TypeOfQuest.HappyCustomers:
				QuestsTxt [i].text += "Happy Customers: " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
				break;
			case TypeOfQuest.CompleteQuests:
				QuestsTxt [i].text += "Complete Quests: " + ((int)QuestList [i].Objective).ToString ()
				+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
				break;
			}
			QuestsTxt [i].text += "\nReward: ";
			switch (QuestList[i].RewardType) {
			case TypeOfReward.Money:
				QuestsTxt [i].text += QuestList [i].RewardAmt.ToString ("C");
				break;
			case TypeOfReward.Reputation:
				QuestsTxt [i].text += "Reputation + " + QuestList [i].RewardAmt.ToString ();
				break;
			}

			if (QuestList [i].Rejected) {
				// A rejected slot shows the countdown instead; the cast truncates, so 59.8 s left
				// shows as 59s.
				QuestsTxt [i].text = "Waiting for new quest... (" + ((int)QuestList [i].TimeChange).ToString () + "s)";
			}
		}
	}

	//show quest info on the progression panel
	void UpdateQuestsUnderProgression(){
		// Only accepted slots, including reached ones, get their progress panel refreshed.
		for (int i = 0; i < QuestList.Length; i++) {
			if (QuestList [i].Accepted) {
				
				string str = string.Empty;
				switch (QuestList[i].QuestType) {
				case TypeOfQuest.Money:
					str += QuestList [i].Objective.ToString("C") + "/" + QuestList [i].ObjectiveComplete.ToString("C");
					break;
				case TypeOfQuest.Reputation:				
					str += "Reputation: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.TrashClean:
					str += "Trash Cleaned: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.CustomerToServe:
					str += "Customers Served: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.Events:
					str += "Events: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.SpecialEvent:
					str += "Special Events: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.HappyCustomers:
					str += "Happy Customers: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				case TypeOfQuest.CompleteQuests:
					str += "Completed Quests: " + ((int)QuestList [i].Objective).ToString ()
					+ "/" + ((int)QuestList[i].ObjectiveComplete).ToString();
					break;
				}

				// Progress over target, clamped to 0..100: 7 of 20 gives 35, and a Money quest
				// starting at 1000 with target 1500 shows 66 at once.
				int Percentage = (int)((QuestList [i].Objective / QuestList [i].ObjectiveComplete) * 100);
				if (Percentage < 0 || Percentage > 100) {
					Percentage = Percentage < 0 ? 0 : 100;
				}
				str += "(" + Percentage.ToString () + "%)";

				QuestsProgressionInfo [i].transform.Find ("QuestInfoText").gameObject.GetComponent<Text> ().text = str;

				str = "Reward: ";
				switch (QuestList[i].RewardType) {
				case TypeOfReward.Money:
					str += QuestList [i].RewardAmt.ToString ("C");
					break;
				case TypeOfReward.Reputation:
					str += "Reputation + " + QuestList [i].RewardAmt.ToString ();
					break;
				}
				QuestsProgressionInfo [i].transform.Find ("QuestRewardInfoText").gameObject.GetComponent<Text> ().text = str;

				// Spins 10 degrees per frame; the bar is hidden once the quest is reached.
				QuestsProgressionInfo [i].transform.Find ("LoadingBar").gameObject.transform.localEulerAngles += new Vector3 (0, 0, 10);


				// The same ratio clamped to 0..1 becomes the inner bar's x scale, e.g. 0.35 for 7
				// of 20.
				float loadingBarX = (QuestList [i].Objective / QuestList [i].ObjectiveComplete);
				if (loadingBarX < 0 || loadingBarX > 1) {
					loadingBarX = loadingBarX < 0 ? 0 : 1;
				}

				QuestsProgressionInfo [i].transform.Find ("QuestInnerBar").gameObject.transform.localScale = new Vector3 (loadingBarX, 1, 1);
			}
		}
	}

	//fade out the completed quest notification
	void UpdateCompleteQuest(){
		// The banner holds for FadeTimeEnd seconds of scaled time, which stops while timeScale is
		// 0. It then shrinks x by unscaled delta, taking about one real second from 1 to 0, and
		// once x dips below zero it snaps to exactly 0 so later frames skip it.
		if (CompleteQuest.transform.localScale.x != 0) {
			if (CompleteQuest.transform.localScale.x > 0) {
				if (FadeTime < FadeTimeEnd) {
					FadeTime += Time.deltaTime;
				} else {
					CompleteQuest.transform.localScale -= new Vector3 (Time.timeScale > 0 ? Time.deltaTime/Time.timeScale : 0, 0, 0);
				}
			} else {
				CompleteQuest.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
	}

	//called when pressed on the close button when completed a quest and notification appeared as feed back msg, closes that element
	public void CloseNotification(){
		CompleteQuest.transform.localScale = new Vector3 (0, 0, 0);
	}

	//update current active quest with provided amount (amt)
	public void UpdateCurrentQuest(TypeOfQuest Quest, float amt = 1){
		// Progress goes only to accepted quests of the given type, including already reached ones;
		// offered and rejected slots ignore it.
		for (int i = 0; i < QuestList.Length; i++) {
			if (Quest == QuestList [i].QuestType && QuestList [i].Accepted) {
				// Most types accumulate amt, so reporting 3 served customers adds 3.
				if (Quest != TypeOfQuest.TrashClean && Quest != TypeOfQuest.Reputation) {
					QuestList [i].Objective += amt;
				} else if (Quest == TypeOfQuest.TrashClean) {
					// amt is the current trash count: a drop from TrashNow adds the difference,
					// and a rise only moves the baseline. With TrashNow 12, amt 9 adds 3; a later
					// amt of 15 adds nothing and sets TrashNow to 15. TrashNow was taken when the
					// quest was created, so trash cleared before acceptance counts on the first
					// update.
					if (amt - QuestList [i].TrashNow < 0) {
						QuestList [i].Objective += -(amt - QuestList [i].TrashNow);
					}
					QuestList [i].TrashNow = amt;
				}else if (Quest == TypeOfQuest.Reputation) {
					// The absolute reputation value replaces progress.
					QuestList [i].Objective = amt;
				}else if (Quest == TypeOfQuest.CompleteQuests) {
					QuestList[i].Objective ++;
				}
			}
		}
	}

	//generate a new quest to replace the previous quest
	void CreateNewQuest(int index){
		// A fresh struct clears Rejected, ObjectiveReached, TrashNow and progress. The type is
		// drawn uniformly over all TypeOfQuest values because Random.Range(int, int) excludes its
		// maximum.
		Quest q = new Quest ();
		q.QuestType = (TypeOfQuest)UnityEngine.Random.Range (0, Enum.GetValues(typeof(TypeOfQuest)).Length);
		q.RewardType = (TypeOfReward)UnityEngine.Random.Range (0, Enum.GetValues(typeof(TypeOfReward)).Length);
		q.Accepted = false;
		q.ObjectiveReached = false;
		q.TimeChange = 0;
		QuestList [index] = q;
		CreateMainQuest (index);

		// Resets the slot's buttons and panel from any accepted, done or waiting state.
		QuestsAcceptBtns [index].GetComponent<Button> ().interactable = true;
		QuestsAcceptBtns [index].transform.Find ("Text").gameObject.GetComponent<Text> ().text = "ACCEPT";

		QuestsCancelBtns [index].GetComponent<Button> ().interactable = true;
		QuestsCancelBtns [index].GetComponent<Image> ().sprite = CloseBtnImage;
		QuestsCancelBtns [index].GetComponent<Image> ().color = Color.white;
		QuestsCancelBtns [index].transform.localEulerAngles = new Vector3 (0, 0, 0);
		QuestsProgressionInfo [index].SetActive (false);
		QuestsProgressionInfo [index].transform.Find ("LoadingBar").gameObject.transform.localEulerAngles = new Vector3 (1, 1, 1);
		// Re-enables the loading bar hidden on completion.
		QuestsProgressionInfo [index].transform.Find ("LoadingBar").gameObject.SetActive (true);
	}

	void CreateMainQuest(int index){
		//check what the quest type is and set the reward

		QuestList[index].RewardType = (TypeOfReward)UnityEngine.Random.Range (0, Enum.GetValues(typeof(TypeOfReward)).Length);

		switch (QuestList [index].QuestType) {
		case TypeOfQuest.Money:
			// Half the time, progress starts at current money and the target is 110%–200% of it;
			// otherwise progress starts at 0 and the target is 10%–99%. With money 1000 and a roll
			// of 150, Objective is 1000 and the target 1500, so 500 more must be reported.
			int ChanceOfMoney = UnityEngine.Random.Range (0, 2);
			if (ChanceOfMoney > 0) {
				QuestList [index].Objective = (float)ShopStats.OverallInfo.Money;
				QuestList [index].ObjectiveComplete = (float)Math.Round (ShopStats.OverallInfo.Money * ((UnityEngine.Random.Range(110, 201))/100f) , 0);
			} else {
				QuestList [index].Objective = 0;
				QuestList [index].ObjectiveComplete = (float)ShopStats.OverallInfo.Money * ((UnityEngine.Random.Range(10, 100))/100f);
			}
			break;

		case TypeOfQuest.Reputation:
			// Reputation quests always reward money, overriding the roll above.
			QuestList [index].RewardType = TypeOfReward.Money;
			int ChanceOfRep = UnityEngine.Random.Range (0, 2);
			// The target is either 100 or 70–99, and progress starts at current reputation, so
			// reputation already at or above the target completes the quest once it is accepted.
			if (ChanceOfRep > 0) {
				QuestList [index].Objective = (float)ShopStats.OverallInfo.Reputation;
				QuestList [index].ObjectiveComplete = 100;
			} else {
				QuestList [index].Objective = (float)ShopStats.OverallInfo.Reputation;
				QuestList [index].ObjectiveComplete = UnityEngine.Random.Range (70, 100);
			}
			break;

		case TypeOfQuest.HappyCustomers:
			QuestList [index].Objective = 0;
			// The integer range excludes 50, so targets are 10–49.
			QuestList [index].ObjectiveComplete = UnityEngine.Random.Range (10, 50);
			break;

		case TypeOfQuest.TrashClean:
			QuestList [index].Objective = 0;
			QuestList [index].ObjectiveComplete = UnityEngine.Random.Range (10, 50);
			// Baseline trash count for UpdateCurrentQuest's difference tracking.
			QuestList [index].TrashNow = GameObject.FindGameObjectsWithTag ("Trash").Length;
			break;

		case TypeOfQuest.CustomerToServe:
			QuestList [index].Objective = 0;
			QuestList [index].ObjectiveComplete = UnityEngine.Random.Range (10, 50);
			break;

		// SpecialEvent, Events and CompleteQuests get a target of 3–9.
		default:
			QuestList [index].Objective = 0;
			QuestList [index].ObjectiveComplete = UnityEngine.Random.Range (3, 10);
			break;
		}


		//set reward amount

		if (QuestList [index].RewardType == TypeOfReward.Money) {
			// Money rewards are 1000–4999; rounding leaves the integer unchanged.
			QuestList [index].RewardAmt = (float)Math.Round ((double)UnityEngine.Random.Range (1000, 5000), 0);
		
		}else {
			// Reputation rewards are 50–99, and ShowCompletedQuest caps the result at 100.
			QuestList [index].RewardAmt = UnityEngine.Random.Range (50, 100);
		}


	}

}
