/*
 * Every frame, fades in the RawImage for the current season and hides the other three. Index i is
 * compared with MonthNow after casting i to GameplayTime.Months, so the array order Spring,
 * Summer, Autumn, Winter must match that enum's values 0 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeasonController : MonoBehaviour {

    public RawImage Spring;
    public RawImage Summer;
    public RawImage Autumn;
    public RawImage Winter;


    RawImage[] Seasons;

    float fadeSpeed;
    // Use this for initialization
    void Start () {
        Seasons = new RawImage[] {Spring,Summer,Autumn,Winter};
        // fadeSpeed is measured in alpha per second.
        fadeSpeed = 1;
    }
	
	// Update is called once per frame
	void Update () {
        UpdateSeason();
    }

    void UpdateSeason()
    {
        for(int i = 0; i < Seasons.Length; i++)
        {
            
            if (ShopStats.StatsofGame.MonthNow == (ShopStats.GameplayTime.Months)i)
            {
                Seasons[i].GetComponent<RawImage>().enabled = true;
                if (Seasons[i].GetComponent<RawImage>().color.a < 1)
                {
                    Color update = Seasons[i].GetComponent<RawImage>().color;
                    // With fadeSpeed at 1 the fade takes about one second, e.g. 60 frames of 1/60 s each
                    // add 1.0 alpha.
                    update.a += Time.deltaTime*fadeSpeed;
                    Seasons[i].GetComponent<RawImage>().color = update;
                }
            }
            else
            {
                // Images for other seasons are reset to alpha 0, so a season that comes round
                // again fades in from fully transparent.
                Color update = Seasons[i].GetComponent<RawImage>().color;
                update.a = 0f;
                Seasons[i].GetComponent<RawImage>().color = update;
                Seasons[i].GetComponent<RawImage>().enabled = false;
            }
        }
    }
}
