/*
 * Tracks one piece of trash's cleanup state, which Cleaner reads and sets as it queues, walks to
 * and finishes it; once cleaned, or once it drops below y = 0, the trash fades out frame by frame
 * and destroys itself when fully faded.
 */
using UnityEngine;

public class Trash : MonoBehaviour
{

    public bool m_cleaned;  //True when Cleaned by a Cleaner
    /// <summary>
    /// Cleaner sets this when it sends a worker here, and its auto-queue and nearby sweep both skip
    /// trash with this set.
    /// </summary>
    public bool m_cleaning; //True when currently being cleaned by a Cleaner

    private FadeGameObjects m_fade;
    private Timer m_time;

    /// <summary>
    /// Set when a level 3 Cleaner queues this from a nearby sweep; cleaning such trash starts no
    /// further sweep.
    /// </summary>
    public bool m_surrounding;

    void Awake()
    {
        //Default
        m_cleaned = false;
        m_cleaning = false;
        m_surrounding = false;

        /*
		 * Assign a timer if not previously assigned
		 */
        if (!GetComponent<Timer>())
        {
            m_time = gameObject.AddComponent<Timer>();
            m_time.m_range = 10.0f;
        }
    }
    void Start()
    {
        m_fade = GetComponent<FadeGameObjects>();
    }
    void Update()
    {
        /*
         * Fade out and destroy the trash if it is cleaned
         */
        if (transform.position.y < 0)
        {
            m_cleaned = true;
        }
        if (m_cleaned)
        {

            m_fade.FadeOut();
            if (m_fade.IsFaded())
                Destroy(gameObject);

            return;
        }
    }

    public void SetIsSurrounding(bool bul)
    {
        m_surrounding = bul;
    }
    public bool IsSurrounding()
    {
        return m_surrounding;
    }
    public bool IsCleaned()
    {
        return m_cleaned;
    }
    public void SetCleaned(bool bull)
    {
        m_cleaned = bull;
    }
    public bool IsCleaning()
    {
        return m_cleaning;
    }
    public void SetCleaning(bool bull)
    {
        m_cleaning = bull;
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag == "Trash")
        {
            // IgnoreCollision applies to this collider pair, so later contacts between the two are
            // skipped.
            Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
        }
        else if (collision.gameObject.tag == "Customer")
        {
            Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
        }
    }
}
