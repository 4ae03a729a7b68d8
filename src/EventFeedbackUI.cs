/*
 * Drives a furniture object's particle effect from its FurnitureInfo state and the mouse hover.
 * Update chooses a material and start color each frame: a random-color flicker for an active
 * event, or for a dining table when food stock is zero. It shows steady white for a customer seat
 * or a waiting dining table, and otherwise stops the effect. Gaming furniture is left out of that
 * stop, so its effect is driven by the public BookedComputer and UpdateComStat calls. Whenever the
 * cursor is off the object, particles are made transparent and cleared each frame, so effects only
 * show while hovered.
 */
using UnityEngine;

public class EventFeedbackUI : MonoBehaviour
{
    public ParticleSystem sys;
    public Material initmat;
    public Material eventmat;
    public Material bookedmat;

    public bool isHover;

    private void Awake()
    {
        // Starts with no particles and no hover, so nothing shows until Update or a booking call
        // turns the system on.
        sys.Stop();
        sys.Clear();
        isHover = false;
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        UpdateEventInfo();
    }

    private bool IsPlayerClose()
    {
        var playerPos = GameObject.Find("Player").transform.position;
        var dx = transform.position.x - playerPos.x;
        var dz = transform.position.z - playerPos.z;
        var dist = Mathf.Sqrt(dx * dx + dz * dz);
        if (dist < 10)
            return true;
        return false;
    }

    private void UpdateEventInfo()
    {
        // for dining
        if (GetComponent<FurnitureInfo>().EventOn)
        {
            // Compared and set as the shared asset: Renderer.material would return a per-object
            // instance, never equal to the asset, so the swap and Clear would repeat every frame.
            if (sys.GetComponent<Renderer>().sharedMaterial != eventmat)
            {
                sys.GetComponent<Renderer>().sharedMaterial = eventmat;
                sys.Clear();
            }

            var main = sys.main;
            // A new random opaque color is drawn every frame, giving the flicker. Each channel
            // falls in 0–255 because the integer Random.Range excludes its upper bound.
            main.startColor = (Color)new Color32((byte)Random.Range(0, 256), (byte)Random.Range(0, 256),
                (byte)Random.Range(0, 256), 255);
            if (!sys.isPlaying) sys.Play();
        }
        // for seat
        else if (GetComponent<FurnitureInfo>().cusseat)
        {
            if (sys.GetComponent<Renderer>().sharedMaterial != initmat)
                sys.GetComponent<Renderer>().sharedMaterial = initmat;

            // Clears only when the color actually changes, for example from the random event color
            // to white, so steady white particles are not wiped every frame.
            if (sys.main.startColor.color != Color.white)
            {
                var main = sys.main;
                main.startColor = Color.white;
                sys.Clear();
            }

            if (!sys.isPlaying) sys.Play();
        }
        //for waiting service mode
        else if (GetComponent<FurnitureInfo>().type == FurnitureInfo.FurnitureType.Dining)
        {
            if (GetComponent<FurnitureInfo>().wait)
            {
                if (sys.GetComponent<Renderer>().sharedMaterial != initmat)
                    sys.GetComponent<Renderer>().sharedMaterial = initmat;

                if (sys.main.startColor.color != Color.white)
                {
                    var main = sys.main;
                    main.startColor = Color.white;
                    sys.Clear();
                }

                if (!sys.isPlaying) sys.Play();
            }
            else if (CafeEvents.FoodStock == 0)
            {
                if (sys.GetComponent<Renderer>().sharedMaterial != eventmat)
                {
                    sys.GetComponent<Renderer>().sharedMaterial = eventmat;
                    sys.Clear();
                }

                var main = sys.main;
                main.startColor = (Color)new Color32((byte)Random.Range(0, 256), (byte)Random.Range(0, 256),
                    (byte)Random.Range(0, 256), 255);
                if (!sys.isPlaying) sys.Play();
            }
            else if (sys.isPlaying)
            {
                sys.Stop();
                sys.Clear();
            }
        }
        else if (sys.isPlaying && GetComponent<FurnitureInfo>().type != FurnitureInfo.FurnitureType.Gaming)
        {
            sys.Stop();
            sys.Clear();
        }

        // stop presentation when mouse off
        if (!isHover)
        {
            // Runs after every branch, so while the cursor is away, particles are cleared every
            // frame. Only the material and the playing state persist until hover returns.
            var main = sys.main;
            main.startColor = Color.clear;
            sys.Clear();
        }
    }

    // book pc
    public void BookedComputer()
    {
        if (sys.GetComponent<Renderer>().sharedMaterial != bookedmat)
            sys.GetComponent<Renderer>().sharedMaterial = bookedmat;
        // When not hovered, the color is left as it is, and Update's hover check keeps the
        // particles hidden anyway.
        if (isHover)
            if (sys.main.startColor.color != Color.white)
            {
                var main = sys.main;
                main.startColor = Color.white;
                sys.Clear();
            }

        if (!sys.isPlaying) sys.Play();
    }

    // stop booking pc
    public void UpdateComStat()
    {
        // Stopping and then clearing removes particles already emitted as well as halting
        // emission.
        if (sys.isPlaying)
        {
            sys.Stop();
            sys.Clear();
        }
    }

    private void OnMouseEnter()
    {
        // OnMouseEnter and OnMouseExit fire only if this object has a collider that the mouse can
        // hit.
        isHover = true;
    }

    private void OnMouseExit()
    {
        isHover = false;
    }
}
