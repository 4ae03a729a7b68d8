/*
 * Plays a money effect on the Register/Particle child found in Start, with StartMoneyEffect arming
 * a 0.5-second timer that Update counts down. While the timer runs, the particle renderer shows
 * and the parent's sound plays only if togglecol is true. StartNegativeEffect arms the same timer
 * with togglecol cleared, so the renderer stays hidden.
 */
using UnityEngine;

public class Register : MonoBehaviour {
	
	public float MoneyEffectEnd;
	public float MoneyEffectTime;
    public ParticleSystem MoneyParticle;
    public bool togglecol;

	// Use this for initialization
	void Start () 
	{
        MoneyParticle = transform.Find("Register").transform.Find("Particle").GetComponent<ParticleSystem>();
        MoneyEffectEnd = 0.5f;
        MoneyEffectTime = 0;
        togglecol = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

        UpdateMoneyEffect();
	}

    public void StartNegativeEffect()
    {
        StartMoneyEffect();
		togglecol = false;
	}

	public void StartMoneyEffect()
	{
        MoneyEffectTime = MoneyEffectEnd;
    }
	void UpdateMoneyEffect()
	{
		if (MoneyEffectTime > 0)
		{

            if (togglecol)
            {
                if (!MoneyParticle.GetComponentInParent<AudioSource>().isPlaying) { MoneyParticle.GetComponentInParent<AudioSource>().Play();  }
                MoneyParticle.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                MoneyParticle.GetComponent<Renderer>().enabled = false;
            }

			// With deltaTime 0.02, 0.5 seconds lasts about 25 frames.
			MoneyEffectTime -= Time.deltaTime;
		}
        else
        {
            MoneyParticle.GetComponent<Renderer>().enabled = false;
        }
	}
}
