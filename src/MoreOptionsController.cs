/*
 * Runs the in-cafe options menu. Each frame it enables the menu button only while the shop is
 * open, shows or hides the option list from the static toggle, and keeps the service badges, the
 * expansion panel and the button-blink cues in step with CafeEvents, NPCFactory and
 * CafeAchievements state. Option panels in Options are shown by scaling them to one and hidden by
 * scaling them to zero, so several checks test localScale rather than active state. Update runs
 * ShowList first, then the expansion, badge and notification passes. The static toggle and blink
 * flags are shared by every instance and by outside callers.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MoreOptionsController : MonoBehaviour {

	/// <summary>
	/// Flipped by ToggleOptions and read by ShowList. Closing the shop does not clear it, so if it
	/// was left on, the list reappears as soon as the shop opens again.
	/// </summary>
	public static bool toggle;
	public GameObject OptionsList;
	/// <summary>
	/// Panels are hidden at scale zero. Index 0 gates the CallBtn blink, index 1 clears
	/// expansioneffect and index 3 ends the achievement blink, so the array needs at least four
	/// entries.
	/// </summary>
	public GameObject[] Options;
	/// <summary>
	/// Badge slots are 0 police/Thief, 1 plumber/CloggedToilets, 2 pest control/RodentsInfestion, 3
	/// order/LowFood and 4 IT/Hackers, so five entries are required.
	/// </summary>
	public GameObject[] CalledFeedbackUI;
	public Sprite LoadUI;
	public Sprite TickUI;
	public Sprite AlertUI;
	public Sprite[] OptionBtnsSprite;
	public Sprite LockedItemSprite;

	void Start () {
		// Static fields keep their values across scene loads, so Start clears them and collapses
		// every panel.
		toggle = false;

		expansioneffect = false;
		NewList ();
	}

	void Update () {
		// The button follows the shop's open state and is only written when it differs, avoiding a
		// redundant property set every frame.
		if (!ShopStats.StatsofGame.IsOpen () && GetComponent<Button> ().interactable) {
			GetComponent<Button> ().interactable = false;
		} else if (ShopStats.StatsofGame.IsOpen () && !GetComponent<Button> ().interactable) {
			GetComponent<Button> ().interactable = true;
		}

		// ShowList runs before the notification pass so that pass sees this frame's active state
		// of OptionsList.
		ShowList ();

		UpdateExpansionDetails ();

		UpdateCalledFeedback ();

		UpdateCallingNotification ();
	}

	void UpdateCalledFeedback(){
		// Each badge block has three states. A called service shows LoadUI spinning 20 degrees per
		// frame (speed depends on frame rate) until the NPC arrives, then TickUI. An active
		// matching event with no call shows AlertUI jittering to a random scale between 1 and 1.3
		// every frame. Otherwise the badge is hidden.
		if (CafeEvents.PoliceCalled) {
			// The alert state leaves a random scale behind, so the scale is reset to one once the
			// service is called.
			if (CalledFeedbackUI [0].transform.localScale != Vector3.one) {
				CalledFeedbackUI [0].transform.localScale = Vector3.one;
			}

			if (!CalledFeedbackUI [0].activeSelf) {
				CalledFeedbackUI [0].SetActive (true);
			}

			if (!NPCFactory.PoliceManHere) {
				if (CalledFeedbackUI [0].GetComponent<Image> ().sprite != LoadUI) {
					CalledFeedbackUI [0].GetComponent<Image> ().sprite = LoadUI;
				}

				CalledFeedbackUI [0].transform.localEulerAngles += new Vector3 (0f, 0f, 20f);
			} else {
				if (CalledFeedbackUI [0].GetComponent<Image> ().sprite != TickUI) {
					CalledFeedbackUI [0].GetComponent<Image> ().sprite = TickUI;
					// Rotation is zeroed only on the frame the sprite switches to TickUI, leaving
					// the tick upright after the spinner.
					CalledFeedbackUI [0].transform.localEulerAngles = Vector3.zero;
				}
			}
		} else if (CafeEvents.eventnow == CafeEvents.Events.Thief) {
			if (CalledFeedbackUI [0].GetComponent<Image> ().sprite != AlertUI) {
				CalledFeedbackUI [0].GetComponent<Image> ().sprite = AlertUI;
			}

			if (!CalledFeedbackUI [0].activeSelf) {
				CalledFeedbackUI [0].SetActive (true);
			}

			float value = UnityEngine.Random.Range (1f, 1.3f);
			CalledFeedbackUI [0].transform.localScale = new Vector3 (value, value, value);
		} else {
			if (CalledFeedbackUI [0].activeSelf) {
				CalledFeedbackUI [0].SetActive (false);
			}
		}

		if (CafeEvents.PlumberCalled) {
			if (CalledFeedbackUI [1].transform.localScale != Vector3.one) {
				CalledFeedbackUI [1].transform.localScale = Vector3.one;
			}

			if (!CalledFeedbackUI [1].activeSelf) {
				CalledFeedbackUI [1].SetActive (true);
			}

			if (!NPCFactory.PlumberHere) {
				if (CalledFeedbackUI [1].GetComponent<Image> ().sprite != LoadUI) {
					CalledFeedbackUI [1].GetComponent<Image> ().sprite = LoadUI;
				}

				CalledFeedbackUI [1].transform.localEulerAngles += new Vector3 (0f, 0f, 20f);
			} else {
				if (CalledFeedbackUI [1].GetComponent<Image> ().sprite != TickUI) {
					CalledFeedbackUI [1].GetComponent<Image> ().sprite = TickUI;
					CalledFeedbackUI [1].transform.localEulerAngles = Vector3.zero;
				}
			}
		} else if (CafeEvents.eventnow == CafeEvents.Events.CloggedToilets) {
			if (CalledFeedbackUI [1].GetComponent<Image> ().sprite != AlertUI) {
				CalledFeedbackUI [1].GetComponent<Image> ().sprite = AlertUI;
			}

			if (!CalledFeedbackUI [1].activeSelf) {
				CalledFeedbackUI [1].SetActive (true);
			}

			float value = UnityEngine.Random.Range (1f, 1.3f);
			CalledFeedbackUI [1].transform.localScale = new Vector3 (value, value, value);
		} else {
			if (CalledFeedbackUI [1].activeSelf) {
				CalledFeedbackUI [1].SetActive (false);
			}
		}

		if (CafeEvents.PestControlCalled) {
			if (CalledFeedbackUI [2].transform.localScale != Vector3.one) {
				CalledFeedbackUI [2].transform.localScale = Vector3.one;
			}

			if (!CalledFeedbackUI [2].activeSelf) {
				CalledFeedbackUI [2].SetActive (true);
			}

			if (!NPCFactory.PestControlHere) {
				if (CalledFeedbackUI [2].GetComponent<Image> ().sprite != LoadUI) {
					CalledFeedbackUI [2].GetComponent<Image> ().sprite = LoadUI;
				}

				CalledFeedbackUI [2].transform.localEulerAngles += new Vector3 (0f, 0f, 20f);
			} else {
				if (CalledFeedbackUI [2].GetComponent<Image> ().sprite != TickUI) {
					CalledFeedbackUI [2].GetComponent<Image> ().sprite = TickUI;
					CalledFeedbackUI [2].transform.localEulerAngles = Vector3.zero;
				}
			}
		} else if (CafeEvents.eventnow == CafeEvents.Events.RodentsInfestion) {
			if (CalledFeedbackUI [2].GetComponent<Image> ().sprite != AlertUI) {
				CalledFeedbackUI [2].GetComponent<Image> ().sprite = AlertUI;
			}

			if (!CalledFeedbackUI [2].activeSelf) {
				CalledFeedbackUI [2].SetActive (true);
			}

			float value = UnityEngine.Random.Range (1f, 1.3f);
			CalledFeedbackUI [2].transform.localScale = new Vector3 (value, value, value);
		} else {
			if (CalledFeedbackUI [2].activeSelf) {
				CalledFeedbackUI [2].SetActive (false);
			}
		}

		// The IT service uses slot 4; the delivery block below uses slot 3.
		if (CafeEvents.ITCalled) {
			if (CalledFeedbackUI [4].transform.localScale != Vector3.one) {
				CalledFeedbackUI [4].transform.localScale = Vector3.one;
			}

			if (!CalledFeedbackUI [4].activeSelf) {
				CalledFeedbackUI [4].SetActive (true);
			}

			if (!NPCFactory.ITHere) {
				if (CalledFeedbackUI [4].GetComponent<Image> ().sprite != LoadUI) {
					CalledFeedbackUI [4].GetComponent<Image> ().sprite = LoadUI;
				}

				CalledFeedbackUI [4].transform.localEulerAngles += new Vector3 (0f, 0f, 20f);
			} else {
				if (CalledFeedbackUI [4].GetComponent<Image> ().sprite != TickUI) {
					CalledFeedbackUI [4].GetComponent<Image> ().sprite = TickUI;
					CalledFeedbackUI [4].transform.localEulerAngles = Vector3.zero;
				}
			}
		} else if (CafeEvents.eventnow == CafeEvents.Events.Hackers) {
			if (CalledFeedbackUI [4].GetComponent<Image> ().sprite != AlertUI) {
				CalledFeedbackUI [4].GetComponent<Image> ().sprite = AlertUI;
			}

			if (!CalledFeedbackUI [4].activeSelf) {
				CalledFeedbackUI [4].SetActive (true);
			}

			float value = UnityEngine.Random.Range (1f, 1.3f);
			CalledFeedbackUI [4].transform.localScale = new Vector3 (value, value, value);
		} else {
			if (CalledFeedbackUI [4].activeSelf) {
				CalledFeedbackUI [4].SetActive (false);
			}
		}

		if (CafeEvents.Ordered) {
			if (CalledFeedbackUI [3].transform.localScale != Vector3.one) {
				CalledFeedbackUI [3].transform.localScale = Vector3.one;
			}

			if (!CalledFeedbackUI [3].activeSelf) {
				CalledFeedbackUI [3].SetActive (true);
			}

			if (!NPCFactory.DeliveryManHere) {
				if (CalledFeedbackUI [3].GetComponent<Image> ().sprite != LoadUI) {
					CalledFeedbackUI [3].GetComponent<Image> ().sprite = LoadUI;
				}

				CalledFeedbackUI [3].transform.localEulerAngles += new Vector3 (0f, 0f, 20f);
			} else {
				if (CalledFeedbackUI [3].GetComponent<Image> ().sprite != TickUI) {
					CalledFeedbackUI [3].GetComponent<Image> ().sprite = TickUI;
					CalledFeedbackUI [3].transform.localEulerAngles = Vector3.zero;
				}
			}
		} else if (CafeEvents.eventnow == CafeEvents.Events.LowFood) {
			if (CalledFeedbackUI [3].GetComponent<Image> ().sprite != AlertUI) {
				CalledFeedbackUI [3].GetComponent<Image> ().sprite = AlertUI;
			}

			if (!CalledFeedbackUI [3].activeSelf) {
				CalledFeedbackUI [3].SetActive (true);
			}

			float value = UnityEngine.Random.Range (1f, 1.3f);
			CalledFeedbackUI [3].transform.localScale = new Vector3 (value, value, value);
		} else {
			if (CalledFeedbackUI [3].activeSelf) {
				CalledFeedbackUI [3].SetActive (false);
			}
		}
	}

	void ShowList(){
		// NewList runs before each hide, so the next time the list opens no panel is expanded.
		if (ShopStats.StatsofGame.IsOpen ()) {
			if (toggle) {
				if (!OptionsList.activeSelf) {
					OptionsList.SetActive (true);
				}  
			}else{
				if (OptionsList.activeSelf) {
					NewList ();
					OptionsList.SetActive (false);
				}  
			}  
		} else {
			if (OptionsList.activeSelf) {
				NewList ();
				OptionsList.SetActive (false);
			}  
		}
	}

	public void ToggleOptions(){
		toggle = !toggle;
	}

	/// <summary>
	/// Hides panels by zero scale only; they stay active, which is why other code compares scale to
	/// Vector3.zero.
	/// </summary>
	void NewList(){
		for (int i = 0; i < Options.Length; i++) {
			Options [i].transform.localScale = Vector3.zero;
		}
	}

	/// <summary>
	/// Works like an accordion: the clicked panel toggles and every other panel collapses. Only an
	/// exact scale.y of 1 or 0 toggles it; any other value is left as is. For example, clicking the
	/// open expansion panel hides it, while clicking another panel opens that one and zeroes the
	/// rest.
	/// </summary>
	public void RefreshShowOptions(GameObject obj){
		for (int i = 0; i < Options.Length; i++) {
			if (Options [i].gameObject == obj) {
				if (obj.transform.localScale.y == 1f) {
					obj.transform.localScale = Vector3.zero;
				}else if(obj.transform.localScale.y == 0f){
					obj.transform.localScale = Vector3.one;
				}
			} else {
				Options [i].transform.localScale = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Start clears this flag and it is cleared again once the Options[1] panel is visible; nothing
	/// in this class sets it true.
	/// </summary>
	public static bool expansioneffect;
	public Text Price;
	public Text CurrSize;
	public Text IncSize;
	public Button ExpandBtn;

	void UpdateExpansionDetails(){
		// The expand button is disabled when money is short of the cost or expansion is not
		// allowed. The price turns red only in that blocked state while the stock is still below
		// MaxSizeOfExpansion; at the maximum it stays black.
		if (ShopStats.OverallInfo.Money < CafeEvents.CostOfExpansion || !CafeEvents.ExpansionAllowed) {
			if (ExpandBtn.interactable) {
				ExpandBtn.interactable = false;
			}
			if (CafeEvents.MaxFoodStock < CafeEvents.MaxSizeOfExpansion) {
				Price.color = Color.red;
			} else {
				Price.color = Color.black;
			}
		} else {
			if (!ExpandBtn.interactable) {
				ExpandBtn.interactable = true;
			}
			Price.color = Color.black;
		}
		CurrSize.text = CafeEvents.MaxFoodStock.ToString ();
		// Both branches show the same next size and price, formatted with "C" for the current
		// culture's currency. Only IncSize's colour differs: green while below the maximum, black
		// otherwise.
		if (CafeEvents.MaxFoodStock < CafeEvents.MaxSizeOfExpansion) {
			IncSize.text = (CafeEvents.MaxFoodStock + CafeEvents.SizeOfExpansion).ToString ();
			IncSize.color = Color.green;
			Price.text = CafeEvents.CostOfExpansion.ToString ("C");
		} else {
			IncSize.text = (CafeEvents.MaxFoodStock + CafeEvents.SizeOfExpansion).ToString ();
			Price.text = CafeEvents.CostOfExpansion.ToString ("C");
			IncSize.color = Color.black;
		}
	}

	/// <summary>
	/// Hides the panel, charges the cost through the ShopStats on the "ShopInfo" object, grows the
	/// stock and doubles the cost (500 becomes 1000). It also blocks further expansion until
	/// ExpansionAllowed is set true again, and counts one FoodStockExpanded achievement step.
	/// </summary>
	public void ExpandFoodStockSize(GameObject obj){
		obj.transform.localScale = Vector3.zero;
		GameObject.Find ("ShopInfo").GetComponent<ShopStats> ().Expenses ((float)CafeEvents.CostOfExpansion,false);
		CafeEvents.MaxFoodStock += CafeEvents.SizeOfExpansion;
		CafeEvents.CostOfExpansion *= 2;
		CafeEvents.ExpansionAllowed = false;
		CafeAchievements.AchievementList [(int)CafeAchievements.TypeOfAchievement.FoodStockExpanded].Current++;
	}

	public void CancelFoodStockSize(GameObject obj){
		obj.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// For Listbtneffect and Achievementbtneffect, true means the next step darkens and false means
	/// it brightens. They flip when the red channel reaches 1 or 0.
	/// </summary>
	public static bool Callbtneffect;
	public static bool Listbtneffect;
	public static bool Achievementbtneffect;

	void UpdateCallingNotification(){
		// While list is open and the achievement panel is expanded, the blink ends and the buttons
		// go white. Otherwise, with no event active, the achievement button pulses when the list
		// is open and the list button pulses when it is closed.
		if (CafeAchievements.AchievementBlink) {
			if (OptionsList.activeSelf && Options [3].transform.localScale != Vector3.zero) {
				CafeAchievements.AchievementBlink = false;
				OptionsList.transform.Find ("AchievementBtn").GetComponent<Image> ().color = Color.white;
				Achievementbtneffect = true;
				if (CafeEvents.eventnow == CafeEvents.Events.None) {
					GetComponent<Image> ().color = Color.white;
					Listbtneffect = true;
				}
			} else {
				if (CafeEvents.eventnow == CafeEvents.Events.None) {
					if (OptionsList.activeSelf) {
						GameObject Btn = OptionsList.transform.Find ("AchievementBtn").gameObject;
						if (Btn.GetComponent<Image> ().color.r >= 1f) {
							Achievementbtneffect = true;
						} else if (Btn.GetComponent<Image> ().color.r <= 0f) {
							Achievementbtneffect = false;
						}

						// Dividing by timeScale cancels game speed, so the pulse follows real time
						// at about one full white-to-black sweep per second. At timeScale 2,
						// deltaTime 0.04 gives a step of 0.02. When paused (timeScale 0) the step
						// is 0, which also avoids dividing by zero.
						float colorChange = Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : 0f;
						if (Achievementbtneffect) {
							colorChange *= -1f;
						}
						Btn.GetComponent<Image> ().color += new Color (colorChange, colorChange, colorChange, 0f);
					} else if (!OptionsList.activeSelf) {
						if (GetComponent<Image> ().color.r >= 1f) {
							Listbtneffect = true;
						} else if (GetComponent<Image> ().color.r <= 0f) {
							Listbtneffect = false;
						}

						float colorChange = Time.timeScale > 0f ? Time.deltaTime / Time.timeScale : 0f;
						if (Listbtneffect) {
							colorChange *= -1f;
						}
						GetComponent<Image> ().color += new Color (colorChange, colorChange, colorChange, 0f);
					}
				}
			}
		}

		if (expansioneffect && Options [1].transform.localScale != Vector3.zero) {
			expansioneffect = false;
		}

		// Fires when one of these four events is active but its service has not been called;
		// LowFood is not included. The step is three times faster, so a sweep takes about a third
		// of a second.
		if (!CafeEvents.PlumberCalled && CafeEvents.eventnow == CafeEvents.Events.CloggedToilets ||
			!CafeEvents.PestControlCalled && CafeEvents.eventnow == CafeEvents.Events.RodentsInfestion ||
			!CafeEvents.PoliceCalled && CafeEvents.eventnow == CafeEvents.Events.Thief ||
			!CafeEvents.ITCalled && CafeEvents.eventnow == CafeEvents.Events.Hackers) {

			if (!OptionsList.activeSelf) {
				if (GetComponent<Image> ().color.r >= 1f) {
					Listbtneffect = true;
				} else if (GetComponent<Image> ().color.r <= 0f) {
					Listbtneffect = false;
				}
				float colorChange = Time.timeScale > 0f ? (Time.deltaTime / Time.timeScale) * 3f : 0f;
				if (Listbtneffect) {
					colorChange *= -1f;
				}
				GetComponent<Image> ().color += new Color (colorChange, colorChange, colorChange, 0f);
				
			} else if (OptionsList.activeSelf && Options [0].transform.localScale == Vector3.zero) {
				GameObject Btn = OptionsList.transform.Find ("CallBtn").gameObject;
				if (Btn.GetComponent<Image> ().color.b <= 0f) {
					Callbtneffect = true;
				} else if (Btn.GetComponent<Image> ().color.b >= 1f) {
					Callbtneffect = false;
				}
				float colorChange = Time.timeScale > 0f ? (Time.deltaTime / Time.timeScale) * 3f : 0f;
				if (Callbtneffect) {
					colorChange *= -1f;
				}
				Btn.GetComponent<Image> ().color += new Color (0f, -colorChange, -colorChange, 0f);
				GetComponent<Image> ().color = Color.white;
			}
		}

		// In calm states (no event, WaterDown or PowerDown), both buttons are restored to white.
		// If the achievement blink is running, the early return keeps its pulse from being
		// overwritten.
		if (CafeEvents.eventnow == CafeEvents.Events.None ||
			CafeEvents.eventnow == CafeEvents.Events.WaterDown ||
			CafeEvents.eventnow == CafeEvents.Events.PowerDown) {
			if (CafeAchievements.AchievementBlink) {
				return;
			}

			if (GetComponent<Image> ().color != Color.white) {
				GetComponent<Image> ().color = Color.white;
				Listbtneffect = true;
			}
			if (OptionsList.transform.Find ("CallBtn").GetComponent<Image> ().color != Color.white) {
				OptionsList.transform.Find ("CallBtn").GetComponent<Image> ().color = Color.white;
				Callbtneffect = true;
			}
		}
	}

	/// <summary>
	/// Public versions of the calm-state resets, for the list button and the call button.
	/// </summary>
	public void ResetListBtnEffect(){
		GetComponent<Image> ().color = Color.white;
		Listbtneffect = true;
	}

	public void ResetCallBtnEffect(){
		OptionsList.transform.Find ("CallBtn").GetComponent<Image> ().color = Color.white;
		Callbtneffect = true;
	}
}
