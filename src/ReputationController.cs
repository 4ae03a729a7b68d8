/*
 * Keeps the shop's reputation value in range and draws it. Each frame it scales the bar to
 * Reputation/RepMax, tints and fades the bar and two stars by reputation band, and spawns queued
 * star sprites one at a time. UpdateReputation is called with a customer mood and turns it into a
 * reputation change, queued stars, fame progress and quest progress. The bar scale cached in Start
 * is treated as full width, so Start must run before the bar is drawn.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReputationController : MonoBehaviour {
	public RawImage Repbar;
	public RawImage RepStar;
	public RawImage Star;
	public Vector3 scale;

	/// <summary>
	/// RepMax is set to 100 in Start. The colour bands are derived from it at one third, one half
	/// and two thirds.
	/// </summary>
	public static double RepMax;
	public static double RepMin;
	public float happinessamt;

	public bool sfade;
	public bool repfade;

	/// <summary>
	/// TimeTrack accumulates frame time against TimerEnd (0.1 s) to space out star spawns.
	/// </summary>
	private float TimeTrack;
	private float TimerEnd;
	private int spawnstars = 0;
	public RawImage Stars;

	public static bool cheat;

	void Awake(){
		ShopStats.OverallInfo.Reputation = 100;
		spawnstars = 0;
		TimerEnd = 0.1f;
	}

	void Start () {
		RepMax = 100;
		RepMin = 0;
		happinessamt = 5f;

		scale = Repbar.GetComponent<RectTransform> ().localScale;

		cheat = false;
	}

	void Update () {
		//updates the reputation bar
		ShowReputationInfo ();
		StarEffect ();
		StarGlow ();
		UpdateStars ();
		// The cheat raises reputation by 10 per second up to RepMax, and UpdateReputation skips
		// mood changes while it is on.
		if (cheat) {
			if (ShopStats.OverallInfo.Reputation < RepMax) {
				ShopStats.OverallInfo.Reputation += Time.deltaTime * 10f;
			} else if (ShopStats.OverallInfo.Reputation > RepMax) {
				ShopStats.OverallInfo.Reputation = RepMax;
			}
		}

		if (ShopStats.OverallInfo.Reputation < 0) {
			ShopStats.OverallInfo.Reputation = 0;
		}
	}

	//update the length of the bar for visual purpose
	void ShowReputationInfo(){
		double Reputation = ShopStats.OverallInfo.Reputation;

		// For example, Reputation 50 gives half of the cached x scale.
		Repbar.GetComponent<RectTransform> ().localScale = new Vector3((float)(Reputation / RepMax) * scale.x, scale.y, scale.z);
		ReputationEffect (Reputation);
	}

	void ReputationEffect(double reputation){
		// Below about 66.7 the bar is tinted and its alpha blinks. At or below about 33.3 it turns
		// red and fades at 1.5× speed between 0 and 1. Otherwise it turns orange (1, 0.7, 0) and
		// fades at 0.5× speed between 0.5 and 1.
		if (reputation < RepMax - (RepMax / 3)) {
			UpdateFadeInfo (reputation);
			Color thecolor = Repbar.GetComponent<RawImage> ().color;
			if (reputation <= RepMax / 3) {
				thecolor.a += (repfade ? -Time.deltaTime : Time.deltaTime) * 1.5f;
				thecolor.g = 0f;
				thecolor.b = 0f;
				thecolor.r = 1f;
			} else {
				thecolor.a += (repfade ? -Time.deltaTime : Time.deltaTime) * 0.5f;
				thecolor.g = 0.7f;
				thecolor.b = 0.0f;
				thecolor.r = 1f;
			}
			Repbar.GetComponent<RawImage> ().color = thecolor;

		} else {
			Repbar.GetComponent<RawImage> ().color = Color.white;;
		}
	}

	void UpdateFadeInfo(double reputation){
		if (reputation <= RepMax / 3) {
			if (Repbar.GetComponent<RawImage> ().color.a < 0f) {
				repfade = false;
			} else if (Repbar.GetComponent<RawImage> ().color.a > 1f) {
				repfade = true;
			}
		} else if (reputation <= RepMax - (RepMax / 3)) {
			if (Repbar.GetComponent<RawImage> ().color.a < 0.5f) {
				repfade = false;
			} else if (Repbar.GetComponent<RawImage> ().color.a > 1f) {
				repfade = true;
			}
		}
	}

	void StarEffect(){
		//fadding effect onto the star
		Color thecolor = RepStar.GetComponent<RawImage> ().color;
		// RepStar copies the bar's colour and fades its alpha through 0 to 1 about once a second,
		// so it echoes the current band.
		if (thecolor.a > 1f) {
			sfade = true;
		} else if (thecolor.a < 0f) {
			sfade = false;
		}
		thecolor.r = Repbar.GetComponent<RawImage> ().color.r;
		thecolor.b = Repbar.GetComponent<RawImage> ().color.b;
		thecolor.g = Repbar.GetComponent<RawImage> ().color.g;
		thecolor.a += sfade ? -Time.deltaTime : Time.deltaTime;
		RepStar.GetComponent<RawImage> ().color = thecolor;
	}

	public bool stareff;

	/// <summary>
	/// Above 50 the star is white. Above about 33.3 it stays yellow while blue pulses. Otherwise
	/// red alone pulses between black and red. The stareff direction flag is shared by both pulsing
	/// bands.
	/// </summary>
	void StarGlow(){
		Color star = Star.GetComponent<RawImage> ().color;
		if (ShopStats.OverallInfo.Reputation > RepMax / 2) {
			star.b = 1f;
			star.r = 1f;
			star.g = 1f;
		} else if (ShopStats.OverallInfo.Reputation > RepMax / 3) {
			star.g = 1f;
			star.b += stareff ? -Time.deltaTime : Time.deltaTime;
			star.r = 1f;
			if (star.b >= 1f) {
				stareff = true;
			} else if (star.b < 0f) {
				stareff = false;
			}
		} else {
			star.g = 0f;
			star.r += stareff ? -Time.deltaTime : Time.deltaTime;
			star.b = 0f;
			if (star.r >= 1f) {
				stareff = true;
			} else if (star.r < 0f) {
				stareff = false;
			}
		}
		Star.GetComponent<RawImage> ().color = star;
	}

	public void UpdateReputation(double mood){
		double reputation = 0;
		// Moods are capped at RepMax. For example, mood 80 gives (80−50)/30×5 = 5, and mood 100
		// gives about 8.33, queuing 8 stars after truncation.
		if (mood > 70) {
			reputation = ((mood > RepMax ? RepMax : mood) - (RepMax / 2)) / 30;
			reputation *= happinessamt;
			spawnstars += (int)reputation;

			if (CafeEvents.specialeventnow == CafeEvents.Events.None) {
				// Fame progress counts up only to FamousRequiredTotal. Reaching it with no special
				// event running starts the Famous event.
				CafeEvents.FamousTotal += (CafeEvents.FamousTotal + 1 <= CafeEvents.FamousRequiredTotal)? 1:0;
			}
			if (CafeEvents.FamousTotal == CafeEvents.FamousRequiredTotal && CafeEvents.specialeventnow == CafeEvents.Events.None) {
				CafeEvents.specialeventnow = CafeEvents.Events.Famous;
			}

			GameObject.Find ("ShopInfo").GetComponent<CafeQuests> ().UpdateCurrentQuest (CafeQuests.TypeOfQuest.HappyCustomers, 1);
		} else if (mood < 50) {
			// Moods below zero count as 0. Mood 0 gives −5 and mood 30 gives (50−30)/50×−5 = −2.
			// Moods from 50 to 70 leave reputation unchanged.
			reputation = ((RepMax / 2) - (mood < 0 ? 0 : mood)) / 50;
			reputation *= -happinessamt;
		}
		if (!cheat) {
			ShopStats.OverallInfo.Reputation += reputation;
		}
		if (ShopStats.OverallInfo.Reputation > RepMax) {
			ShopStats.OverallInfo.Reputation = RepMax;
		}
	}

	void UpdateStars(){
		if (spawnstars > 0) {
			// One star spawns each time TimeTrack passes 0.1 s. While AutoPlayCheat.m_block is
			// set, the timer resets but the count is not decremented, so queued stars wait.
			if (TimeTrack > TimerEnd) {
				TimeTrack = 0;

				if (AutoPlayCheat.m_block) {
					return;
				}

				RawImage cloneint = Instantiate (Stars);

				cloneint.GetComponent<RectTransform> ().transform.SetParent (GameObject.FindGameObjectWithTag ("ReputationStarUI").GetComponent<RectTransform>());
				cloneint.GetComponent<RectTransform> ().transform.localPosition = new Vector3 (100, -100, 0);

				spawnstars--;
			} else {
				TimeTrack += Time.deltaTime;
			}
		}
	}
}
