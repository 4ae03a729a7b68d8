using UnityEngine;
using UnityEngine.UI;

public class SkipText : MonoBehaviour {
	//flags
	public GameObject QuitPanel;
	/// <summary>
	/// Static so TypeWriter can switch the blinking SKIP sign on and off.
	/// </summary>
	public static bool doAnim = false;

	//images
	private Sprite anim1;
	private Sprite anim2;

	//timer for doAnim animation
	private float timer;

	//loading bar
	private Loading m_load;

	// Use this for initialization
	void Start () {
		m_load = GetComponent<Loading>();
		if (!m_load) {
			m_load = gameObject.AddComponent<Loading>();
		}

		// The tutorial flag is set at scene start; EndTutorial clears it again together with
		// ShopStats.tutorial.
		SelectGame.tutorial = true;

		//animation
		anim1 = Resources.Load("s1", typeof(Sprite)) as Sprite;
		anim2 = Resources.Load("s2", typeof(Sprite)) as Sprite;
		timer = 0;
	}

	//back out of the cafe game
	public void QuitGame() {
		QuitPanel.SetActive(true);
	}

	public void QuitYesClicked() {
		Application.Quit();
	}

	public void QuitNoClicked() {
		QuitPanel.SetActive(false);
	}

	//skip tutorial and start game
	public void EndTutorial() {
		ShopStats.tutorial = false;
		SelectGame.tutorial = false;
		// The object is reactivated first, because StartCoroutine on an inactive object fails.
		if (!gameObject.activeSelf) {
			gameObject.SetActive (true);
		}
		m_load.StartingLoadingBar ();
		StartCoroutine (m_load.LoadLevel ("Level1"));
	}

	//doAnim "SKIP" sign animation
	void showSkipAnimation() {
		// The timer counts frames, not seconds, so the sprite swaps every 21 frames and the blink
		// speed follows the frame rate.
		if (doAnim && timer > 20) {
			timer = 0;
			// Toggling works by comparing the sprite name, so the sprites in Resources must be
			// named "s1" and "s2".
			if (GetComponent<Image>().sprite.name == "s1") {
				GetComponent<Image>().sprite = anim2;
			}
			else {
				GetComponent<Image>().sprite = anim1;
			}
		}

		else if (!doAnim) {
			GetComponent<Image>().sprite = anim1;
		}
		timer++;
	}
	void Update() {
		m_load.DisplayLoadingBar ();
		showSkipAnimation();

		//for debugging in computer
		if (Input.GetKeyDown(KeyCode.Escape)) {                
			QuitGame ();
		}
	}


	/** main controller for skipping animation in PlayText() IEnum **/
	//skip by clicking mouse/button click
	public void onClick() {
		// The first click reveals the full text, and the second finishes the story. This mirrors
		// the spacebar handling in TypeWriter.
		if (!TypeWriter.done) {
			TypeWriter.txt.text = TypeWriter.story;
			TypeWriter.done = true;
		}

		else {
			TypeWriter.storyCompleted = true;
		}
	}
}
