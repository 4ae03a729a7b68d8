using UnityEngine;

/// <summary>
/// Serve state of a table. The waiting flag itself lives on FurnitureInfo.
/// </summary>
public class Serving : MonoBehaviour
{
    private FurnitureInfo m_fur;

    private bool m_serving; //True when serving customer
    private bool m_surrounding; //True when marked as surrounding

    void Awake()
    {
        //Initial state
        m_serving = false;
        m_surrounding = false;
    }
    void Start()
    {
        m_fur = GetComponent<FurnitureInfo>();
    }
    void Update()
    {
    }
    public bool IsServing()
    {
        return m_serving;
    }
    public void SetIsServing(bool bull)
    {
        m_serving = bull;
    }

    public void SetIsSurrounding(bool bul)
    {
        m_surrounding = bul;
    }
    public bool IsSurrounding()
    {
        return m_surrounding;
    }

    public bool IsWaiting()
    {
        // With no FurnitureInfo, IsWaiting returns false. SetIsWaiting has no such guard.
        if (!m_fur)
            return false;
        return m_fur.wait;

    }
    public void SetIsWaiting(bool bull)
    {
        m_fur.wait = bull;
    }

    /*
     * Ignore the collision with everything except dine sets
     */
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "PoorDineSet" ||
            collision.gameObject.tag == "AvgDineSet" ||
            collision.gameObject.tag == "BestDineSet" )
            return; //Do not ignore collisions with dine sets
        // Contact with anything that is not a dine set is ignored from then on, after the first
        // touch.
        Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
    }
}
