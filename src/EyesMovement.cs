/*
 * Animates a character's eyes on two independent timers. It blinks by hiding the outer eye objects
 * for a tenth of a second every two to four seconds. On objects tagged Customer only, it also
 * lifts the inner eyes slightly for three seconds every three to five seconds. Each inner eye's
 * rest height is worked out each time from the outer eye's current height minus the offset
 * measured in Start, so it follows the head if the head moves.
 */
using UnityEngine;

public class EyesMovement : MonoBehaviour {

    public GameObject Leye;
    public GameObject Reye;
    public GameObject LInnerEye;
    public GameObject RInnerEye;

    //blink parameters
    private float blinktime;
    private float blinkend;
    private float blinkrange;
    private bool blink;

    //eye movement parameters
    private Vector3 Lpos, Rpos;
    private Vector3 Ldist, Rdist;
    private float movetime;
    private float moveend;
    private float moverange;
    private bool moveeye;

    // Use this for initialization
    void Start()
    {
        blinkend = blinktime = blinkrange = 0;
        SetBlinkTime();

        moveeye = blink = false;
        Lpos = LInnerEye.transform.position;
        Rpos = RInnerEye.transform.position;
        // Offset from the inner eye to the outer eye; the inner eye's rest height is the outer
        // eye's y minus this offset's y.
        Ldist = Leye.transform.position - Lpos;
        Rdist = Reye.transform.position - Rpos;
    }

    // Update is called once per frame
    void Update()
    {
        if (blink)
        {
            if (blinkrange > 0)
            {
                blinkrange -= Time.deltaTime;
            }
            else
            {
                Reye.SetActive(true);
                Leye.SetActive(true);
                blinktime = 0;
                SetBlinkTime();
                blink = false;
            }
        }
        else
        {
            if (blinktime >= blinkend)
            {
                Reye.SetActive(false);
                Leye.SetActive(false);
                // Blink length in seconds, counted down in the blink branch above.
                blinkrange = 0.1f;
                blink = true;
            }
            else
            {
                blinktime += Time.deltaTime;
            }
        }

        if (this.tag != "Customer")
        {
            return;
        }

        MoveEyes();
    }

    private void SetBlinkTime()
    {
        // The integer overload excludes the upper bound, so the next blink comes after 2, 3 or 4
        // seconds.
        blinkend = UnityEngine.Random.Range(2, 5);
    }

    private void SetMoveTime()
    {
        // The integer overload gives 3, 4 or 5 seconds between eye lifts.
        moveend = UnityEngine.Random.Range(3, 6);
    }

    private void MoveEyes()
    {
        if (moveeye)
        {
            if (moverange > 0)
            {
                moverange -= Time.deltaTime;
            }
            else
            {
                //move back
                RInnerEye.transform.position = new Vector3(RInnerEye.transform.position.x, Reye.transform.position.y - Rdist.y, RInnerEye.transform.position.z);
                LInnerEye.transform.position = new Vector3(LInnerEye.transform.position.x, Leye.transform.position.y - Ldist.y, LInnerEye.transform.position.z);
                movetime = 0;
                SetMoveTime();
                moveeye = false;
            }
        }
        else
        {
            // moveend is only set after the first lift ends, so with its initial value of 0 the
            // first lift happens on the first frame a customer runs MoveEyes.
            if (movetime >= moveend)
            {
                // Lifts the inner eyes 0.03 to 0.05 units above rest, and moverange then holds the
                // lift for 3 seconds.
                var movenum = UnityEngine.Random.Range(0.03f, 0.05f);
                //move up
                RInnerEye.transform.position = new Vector3(RInnerEye.transform.position.x, Reye.transform.position.y - Rdist.y + movenum, RInnerEye.transform.position.z);
                LInnerEye.transform.position = new Vector3(LInnerEye.transform.position.x, Leye.transform.position.y - Ldist.y + movenum, LInnerEye.transform.position.z);
                moverange = 3;
                moveeye = true;
            }
            else
            {
                movetime += Time.deltaTime;
            }
        }
    }

}
