using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the intro: the first logo fades out and back in, then a second logo fills in, then the menu
/// loads. Any listed key or click skips ahead after about 2 seconds.
/// </summary>
public class FadeLogo : MonoBehaviour {

	// Selection of logo for the array
	private enum Logo {Digi, Team, Game};

	// Public global variables, mainly for any speed of floats may be changed to adapt
	public float m_speed = 1f;
	/// <summary>
	/// Skip input is ignored until this countdown goes below zero.
	/// </summary>
	private float m_twoS = 2;

	//Custom global variables
	private Loading m_load;
	private Timer m_time;
	private Image m_image;
	private FadeGameObjects m_fade;

	// Offset to determine the speed of the logo fade
	private float m_offset;

	// Bullians to determine during checks
	private bool m_digi;
	private bool m_game;
	private bool m_finished;

	//awake is called to prepare loading bar, timer, and cam
	void Awake()
	{
		//initialising variables
		m_digi = false;
		m_game = false;

		m_time = gameObject.AddComponent<Timer> ();
		//this is to set up how long does it take before the logo fades.
		//each fade is seperately of 3 seconds
		m_time.m_range = 3;

		//Loading bar
		m_load = GetComponent<Loading>();
		if(!m_load)
		{
			m_load = gameObject.AddComponent<Loading>();
		}

		//Getting reference for the camera, key to fade out to bck to menu
		m_fade = GameObject.Find("Fade").GetComponent<FadeGameObjects>();
	}

	void Start()
	{
		GetLogo (Logo.Digi);
		// The offset is fixed from the first frame's deltaTime, so the fill speed per frame stays
		// fixed afterwards regardless of frame rate.
		m_offset = Time.deltaTime * m_speed;
	}

#region Pre Menu
	void Update ()
	{
		// m_finished stops the load from being started twice.
		if(m_finished) return;

		//time has reached sub zero meaning more than 2 seconds
		if(m_twoS < 0)
		{
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetKeyDown(KeyCode.Escape))
			{
				//calling the loading bar
				//to prevent premature
				m_load.StartingLoadingBar();
				StartCoroutine(m_load.LoadLevel ("Level1Menu"));
				m_finished = true;
				return;
			}
		}

        //reduce timer by the elapsed time
		m_twoS -= Time.deltaTime;

		//change of the logo
		Transition ();

		//check if function is completed
		if(m_game && m_digi)
		{
			//alpha
			m_image.fillAmount -= m_offset;

			//to check for opacity of logo if its still on, if off proceed to menu
			if(m_fade.IsOpaque())
			{
				m_load.StartingLoadingBar();
				StartCoroutine(m_load.LoadLevel ("Level1Menu"));
				m_finished = true;
			}
		}
	}

    // for first logo to game logo change
	void Transition ()
	{
		//if its not digi, turn it to zero
		if(!m_digi)
		{
              //if the logo is opaque or fully visible, we start to fade it out
			if(m_fade.IsOpaque())
			{
				// Stage one: fade out while opaque, then set m_digi once fully faded and fade back
				// in.
				m_fade.FadeOut();
			}

            //if its not opaque, we start to fade it back in (Towards the complete end of the fade out logo)
			else if(m_fade.IsFaded())
			{
				m_fade.FadeIn();
				m_digi = true;
			}
		}

        //for game
        // when stage one is complete, where the first logo is in. we check for game
		else if(m_digi && !m_game)
		{
            //we take the alpha of the image and push it towards one, meaning visible
			m_image.fillAmount += m_offset;

			if(m_fade.IsOpaque())
			{
                //we disabled the image and does double fadein to confirm that it is ready to display the next logo
                //when its enabled, we load up the next logo, reducing the default alpha that the image was at to see the complete fade.
				m_image.enabled = false;
				GetLogo (Logo.Game);
				m_image.enabled = true;

				//and fade out again
				m_image.fillAmount -= 0.5f;
				m_fade.FadeOut();
			}
			else if(m_fade.IsFaded())
			{
				m_fade.FadeIn();
				m_game = true;
			}
		}
	}

#endregion

#region logo manipulation
	//to change the logo file or any type of logo which is not in the unity list
	//to create an option to add in the future if devs wants more logos to be added in. For this game, its only 2 so not much need for manipulation
	void GetLogo (Logo logo)
	{
		//To get the string of the logo
		string name = GetLogoName (logo);

		//Array of all the selectable image which is on the canvas
		Image[] images = GetComponentsInChildren<Image> ();

        //check the whole array
		for(int i = 0; i < images.Length; i++)
		{
			// The last child whose name matches wins. If none match, m_image keeps its previous
			// value.
			if( images[i].gameObject.name == name)
			{
				m_image = images[i];
			}
		}
	}

    //to get the string of the image in the first place
	string GetLogoName(Logo logo)
	{
		string name = string.Empty;
		switch(logo)
		{
		case Logo.Digi:
			name = "DigiLogo";
			break;
		case Logo.Team:
			name = "TeamLogo";
			break;
		case Logo.Game:
			name = "GameLogo";
			break;
		}

		return name;
	}
#endregion
}
