using UnityEngine;

public class Glow : MonoBehaviour {

    public Behaviour m_bev;

    // Use this for initialization
    void Start()
    {
        // The Halo component is found by name; it has to be on the object or this line throws.
        m_bev = (Behaviour)GetComponent("Halo");
        m_bev.enabled = false;
    }


    // Update is called once per frame
    void Update()
    {

    }
    public void SetEnable(bool bull)
    {
        m_bev.enabled = bull;
    }

}
