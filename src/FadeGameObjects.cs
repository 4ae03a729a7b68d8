using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Fades the alpha of every material with _Color on this object and its children. When enabled, it
/// also toggles colliders at the ends of the fade.
/// </summary>
public class FadeGameObjects : MonoBehaviour 
{
	enum Fading {FadeIn, FadeOut};

	//Renderer
	private Renderer[] m_rendC;
	private Renderer m_rend;

	//Collider
	private Collider[] m_colC;
	private Collider m_col;

	private bool m_faded;       
	private bool m_opaque;
	private bool m_fadingin;
	private bool m_fadingout;

	//Bullian
	public bool m_removeCollision;
	public bool m_fadeOutAtStart;
	public bool m_fadeInAtStart;
	public bool m_debug;

	//List
	public List<Color> m_colour = new List<Color>();

    public float m_fadingSpeed = 1f;

	/// <summary>
	/// The component lists are cached once here, so children added later are not faded.
	/// </summary>
	void Awake ()
	{
		m_faded = false;
		m_opaque = false;

		m_fadingin = false;
		m_fadingout = false;

		//we need to get the renderer. Obtained from the Editor inspector tab
		m_rendC = GetComponentsInChildren<Renderer> ();
		m_rend = GetComponent<Renderer> ();

		//set all starting colours to full opacity only the alpha of the colour
		//this is allow for the object to animated using different colours for each object
		InitialiseFullOpacity ();

		//getting the collider for each object. This is crucial due to the fact after the 
		//colliders are turned off, they all need to be turned on again towards the end
		m_colC = GetComponentsInChildren<Collider>();
		m_col = GetComponent<Collider> ();
	}

	void Start()
	{
		// Fade out takes priority if both start flags are set.
		if(m_fadeOutAtStart)
		{
			m_fadingout = true;
			// Starting from an explicit alpha makes the first fade run from a known value.
			SetOpacity(1f);
		}
		else if(m_fadeInAtStart)
		{
			m_fadingin = true;
			SetOpacity(0f);
		}
	}

	void Update()
	{
		if(m_fadingout)
		{
			Fade (Fading.FadeOut);
		}

		if(m_fadingin)
		{
			Fade (Fading.FadeIn);
		}

        // this is for debugging
        if(m_debug)
        {
            // Debug only: rebuilds the colour list each frame, one entry per matching material.
            m_colour.Clear();

            foreach (Renderer rend in m_rendC)
            {
                foreach (Material mat in rend.materials)
                {
                    if (mat.HasProperty("_Color"))
                    {
                        m_colour.Add(mat.color);
                    }
                }
            }
        }
	}

	/// <summary>
	/// Setting one direction clears the other, so a fade can reverse mid-way.
	/// </summary>
	public void FadeIn()
	{
		m_fadingin = true;
		m_fadingout = false;
	}

	public void FadeOut()
	{
		m_fadingout = true;
		m_fadingin = false;
	}

	//Using top code, we can now fade using the bool conditon. WE have to check if it has argb in the first place, using hasproperty function to check if the property is there
	private void Fade(Fading fading)
	{
		switch (fading)
		{
            // if the fadein is true, means its started fading in, we fade in at the fading speed per second
		case Fading.FadeIn:
			// The state flag for the opposite end is cleared as soon as a fade starts. It is set
			// again only when every material reaches the limit.
			m_faded = false;

			//fade into the scene
			Fade (m_fadingSpeed);
			CheckFadedIn ();
			
			break;

            // if the fadeout is true, means its started fading out, we fade out at the fading speed per second
        case Fading.FadeOut:
			//fading out of the scene
			m_opaque = false;

			// The change is the speed times deltaTime per frame. At speed 1, a full fade takes
			// about 1 second of scaled time, so it runs faster under fast forward.
			Fade(-m_fadingSpeed);
			CheckFadedOut();
			break;
		}
	}

    //CheckFadedOut function
    //We first check the renderer of the parent object. If it is not null, we check the colour property of each material
    //if any alpha is still above zero, we exit the function
    //Next, we check the render component of the children individually in the same way
    //Eventually, we set the whole bool m_faded to complete and fadingout to be false
    //m_removeCollision is a toggle to turn on and off the collider
    void CheckFadedOut ()
	{
		if(m_rend)
		{
			//check all mateirla
			foreach(Material mat in m_rend.materials)
			{
				//check alpha
				if(mat.HasProperty("_Color"))
				{
					// Any material still above zero keeps the fade running. Alpha is not clamped,
					// so it ends on the first frame it drops to zero or below.
					if(mat.color.a > 0f)
						//exit the function
						return;
				}
			}
		}

		//for each child renderer
		foreach(Renderer rend in m_rendC)
		{
			//for each object material skin
			foreach(Material mat in rend.materials)
			{
				if(mat.HasProperty ("_Color"))
				{
					if(mat.color.a > 0f)
						return;
				}
			}
		}

		//fully faded out
		m_faded = true; 
		m_fadingout = false;

		if(m_removeCollision)
		{
			// Colliders are turned off only once the fade is fully out.
			SetEnableCollider(false);
		}
	}

    //Similar to Fade out, but we shift the opacity checking to < 1 rather than >0
	void CheckFadedIn ()
	{
		if(m_rend)
		{
			//check all material
			foreach(Material mat in m_rend.materials)
			{
				//check alpha
				if(mat.HasProperty("_Color"))
				{
					// Alpha can overshoot past 1. It is not clamped back.
					if(mat.color.a < 1f)
						return;
				}
			}
		}

		foreach(Renderer rend in m_rendC)
		{
			foreach(Material mat in rend.materials)
			{
				if(mat.HasProperty ("_Color"))
				{
					if(mat.color.a < 1f)
						return;
				}
			}
		}

		//fully faded in
		m_opaque = true; 
		m_fadingin = false;

		if(m_removeCollision)
		{
			SetEnableCollider(true);
		}

		return;
	}

    // fade function is running every frame while fading
    //we get the renderer of the children and check if it has color property in the first place by using hasproperty
	//we set and modify any colour, we are just changing the alpha by the offset scaled with time
    // i.e --> 0.99f * -1 * time.deltatime
	void Fade(float offset)
	{
		foreach(Renderer rend in m_rendC)
		{
			foreach(Material mat in rend.materials)
			{
				if(mat.HasProperty ("_Color"))
				{
					Color temp = mat.color;
					temp.a += offset * Time.deltaTime;
					mat.SetColor("_Color", temp);
				}
			}
		}

        // we do the same to the parent object
        // its for safety reasons
		if(m_rend)
		{
			foreach(Material mat in m_rend.materials)
			{
				if(mat.HasProperty("_Color"))
				{
					Color temp = mat.color;
					temp.a += offset * Time.deltaTime;
					mat.SetColor("_Color", temp);
				}
			}
		}
	}

    //Colliders on or off
	void SetEnableCollider(bool bull)
	{
		// The null check covers colliders destroyed since they were cached in Awake.
		foreach (Collider col in m_colC)
		{
			if(col)
			{
				col.enabled = bull;
			}
		}

		if(m_col)
		{
			m_col.enabled = bull;
		}
	}
		
	//works
	void SetOpacity(float a)
	{
		//use this to change the color of all the objects
		foreach (Renderer rend in m_rendC)
		{
			// rend.materials returns instance copies, so these changes affect only this renderer.
			foreach(Material mat in rend.materials)
			{
				if(mat.HasProperty("_Color"))
				{
					//temp values to change the color
					Color temp = mat.color;
					temp.a = a;
					mat.SetColor("_Color", temp);
				}
			}
		}

		//safety reasons for the parent object
		if(m_rend)
		{
			foreach(Material mat in m_rend.materials)
			{
				if(mat.HasProperty("_Color"))
				{
					//temp values to change the color
					Color temp = mat.color;
					temp.a = a;
					mat.SetColor("_Color", temp);
				}
			}
		}
	}

	//get the bull opaque
	public bool IsOpaque()
	{
		return m_opaque;
	}

	public bool IsFaded()
	{
		return m_faded;
	}

	//this function is use to set the full opacity for all the original starting value / colour
	void InitialiseFullOpacity()
	{
		m_opaque = true;

		foreach (Renderer rend in m_rendC)
		{
			foreach(Material mat in rend.materials)
			{
				// Mode 2 (fade) is set on each material that has that property, with the blending,
				// depth write, keywords and queue the mode needs, before the opacity is forced to full.
				if(mat.HasProperty("_Mode"))
				{
					mat.SetFloat("_Mode", 2f);
					SetFadeBlending(mat);
				}
			}
		}

		if(m_rend)
		{
			foreach(Material mat in m_rend.materials)
			{
				if(mat.HasProperty("_Mode"))
				{
					mat.SetFloat("_Mode", 2f);
					SetFadeBlending(mat);
				}
			}
		}
		
		//to set the opacity back to the full
		SetOpacity (1f);
	}

	// The blending, depth write, keywords and queue that fade mode (2) needs.
	void SetFadeBlending(Material mat)
	{
		mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
		mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
		mat.SetInt("_ZWrite", 0);
		mat.DisableKeyword("_ALPHATEST_ON");
		mat.EnableKeyword("_ALPHABLEND_ON");
		mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
		mat.renderQueue = 3000;
	}

	//second call to turn on and off whether the object will toggle the collider
	public void SetEnableCollisionRemoval(bool bull)
	{
		m_removeCollision = bull;
	}
}
