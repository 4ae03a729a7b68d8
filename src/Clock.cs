/*
 * Every frame, turns two clock hands to match the shop's game time: larrow follows ShopStats.Mins
 * and sarrow follows the current hour on a 12-hour dial.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour {

    public RawImage larrow;
    public RawImage sarrow;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        UpdateLarrow();
        UpdateSarrow();
    }

    void UpdateLarrow()
    {
        float anglesToMinsIn1rd = (ShopStats.Mins / 60) * 360;
        larrow.GetComponent<RectTransform>().localEulerAngles = new Vector3(0,0,-(int)anglesToMinsIn1rd);
    }

    void UpdateSarrow()
    {
        int hrs = ShopStats.StatsofGame.GetCurrentHrs();
        // Hour 15 folds to 3, giving 3/12 of 360 = 90; it is applied as z = -90 because a positive
        // z turn goes counterclockwise.
        hrs = hrs > 12 ? hrs - 12 : hrs;
        float anglesToHrsIn1rd = ((float)hrs/ 12) * 360;
        sarrow.GetComponent<RectTransform>().localEulerAngles = new Vector3(0, 0, -(int)anglesToHrsIn1rd);
    }
}
