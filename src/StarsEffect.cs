/*
 * Moves this UI element toward the object tagged StarUI at a fixed speed on each axis while fading
 * it out, and destroys it on arrival. The two axes are stepped separately, so the path runs
 * diagonally until one axis matches and then runs straight. Nothing happens while
 * AutoPlayCheat.m_block is set, and that includes the StarUI lookup in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarsEffect : MonoBehaviour {
    public RawImage Star;
    float speed;
	// Use this for initialization
	void Start () {
        // Speed is in units per second along each axis, in the parent's local space; for example,
        // a 140-unit gap in x closes in about 2 seconds.
        speed = 70f;
        if (AutoPlayCheat.m_block)
        {
            return;
        }
        // An object tagged StarUI with a RawImage must be in the scene when this starts.
        Star = GameObject.FindGameObjectWithTag("StarUI").GetComponent<RawImage>();
    }
	
	// Update is called once per frame
	void Update () {
        if (AutoPlayCheat.m_block)
        {
            return;
        }
        RectTransform rect = GetComponent<RectTransform>();
        RectTransform star = Star.GetComponent<RectTransform>();
        if (rect.localPosition.x < star.localPosition.x)
        {
            // Snaps to the target once within 1 unit, or one step when a step is longer, so the
            // exact equality check below can succeed instead of overshooting back and forth.
            if (star.localPosition.x - rect.localPosition.x <= Mathf.Max(1, Time.deltaTime * speed))
            {
                rect.localPosition = new Vector3(star.localPosition.x, rect.localPosition.y, rect.localPosition.z);
            }
            else
            {
                rect.localPosition += new Vector3(Time.deltaTime * speed, 0, 0);
            }
        }
        else if (rect.localPosition.x > star.localPosition.x)
        {
            // This uses the same snap rule as above, applied when approaching from the other side.
            if (rect.localPosition.x - star.localPosition.x <= Mathf.Max(1, Time.deltaTime * speed))
            {
                rect.localPosition = new Vector3(star.localPosition.x, rect.localPosition.y, rect.localPosition.z);
            }
            else
            {
                rect.localPosition -= new Vector3(Time.deltaTime * speed, 0, 0);
            }
        }

        if (rect.localPosition.y < star.localPosition.y)
        {
            if (star.localPosition.y - rect.localPosition.y <= Mathf.Max(1, Time.deltaTime * speed))
            {
                rect.localPosition = new Vector3(rect.localPosition.x, star.localPosition.y, rect.localPosition.z);
            }
            else
            {
                rect.localPosition += new Vector3(0, Time.deltaTime * speed, 0);
            }
        }
        else if (rect.localPosition.y > star.localPosition.y)
        {
            if (rect.localPosition.y - star.localPosition.y <= Mathf.Max(1, Time.deltaTime * speed))
            {
                rect.localPosition = new Vector3(rect.localPosition.x, star.localPosition.y, rect.localPosition.z);
            }
            else
            {
                rect.localPosition -= new Vector3(0, Time.deltaTime * speed, 0);
            }
        }
        // Alpha drops by 1 per second, so an opaque star is fully transparent after about one
        // second even if it is still travelling.
        rect.GetComponent<RawImage>().color -= new Color(0, 0, 0, Time.deltaTime);

        // Exact float comparison works here because both axes are snapped to the target's values
        // rather than just stepped close to them.
        if (rect.localPosition.x == star.localPosition.x)
        {
            if (rect.localPosition.y == star.localPosition.y)
            {
                Destroy(this.gameObject);
            }
        }
        transform.GetComponent<RectTransform>().localPosition = rect.localPosition;
        star.GetComponent<RectTransform>().localPosition = star.localPosition;
    }

}
