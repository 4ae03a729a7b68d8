/*
 * Matches a particle system to the day's weather each frame. Rainy and snowing days swap in the
 * matching material and start the system if it is stopped; any other day type stops it.
 */
using UnityEngine;

public class WeatherEffect : MonoBehaviour {

    public Material Snow;
    public Material Rain;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        UpdateWeather();
	}

    void UpdateWeather()
    {
        switch (ShopStats.StatsofGame.DayType)
        {
            case ShopStats.GameplayTime.TypeOfDays.Rainy:
                GetComponent<ParticleSystemRenderer>().material = Rain;
                // The material is reassigned every frame, but Play runs only from a stopped state.
                if (GetComponent<ParticleSystem>().isStopped)
                {
                    GetComponent<ParticleSystem>().Play();
                }

                break;
            case ShopStats.GameplayTime.TypeOfDays.Snowing:
                GetComponent<ParticleSystemRenderer>().material = Snow;
                if (GetComponent<ParticleSystem>().isStopped)
                {
                    GetComponent<ParticleSystem>().Play();
                }
                break;
            default:
                GetComponent<ParticleSystem>().Stop();
                break;
        }
    }
}
