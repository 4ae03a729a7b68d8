/*
 * Drives one particle system that shows an icon over a customer. EnteringCafe either starts it
 * with the Visit icon or stops it. CallFeedback swaps the icon for a problem kind and keeps the
 * effect playing, while EnteredCafe and StopFeedback stop and clear it.
 */
using UnityEngine;

public class CustomerFeedbackUI : MonoBehaviour {
    public Sprite Visit;
    public Sprite NoSeat;
    public Sprite NoToilet;
    public Sprite NoFood;
    public Sprite NotServe;
    public Sprite ComBroke;

    public ParticleSystem sys;

    public enum TypeOfFeedback {
        Visit = 0,
        NoSeat,
        NoToilet,
        NoFood,
        NotServe,
        ComBroke,
    }

    void Awake() {
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void EnteringCafe(bool visit) {
        if (visit) {
            if(!sys.isPlaying)   sys.Play();
            // The texture is assigned only when it differs. Renderer.material gives this particle
            // renderer its own material instance, so other customers keep their icons.
            if(sys.GetComponent<Renderer>().material.mainTexture != Visit.texture) sys.GetComponent<Renderer>().material.mainTexture = Visit.texture;
        } else {
            if (sys.isPlaying) {
                sys.Stop();
                sys.Clear();
            }
        }
    }

    public void EnteredCafe() {
        StopFeedback();
    }

    public void StopFeedback() {
        if (sys.isPlaying) {
            sys.Stop();
        }
        // Clears even when already stopped, so particles left over from an earlier Stop disappear.
        sys.Clear();
    }

    public void CallFeedback(TypeOfFeedback feedback) {
        // Visit has no case here, so passing it only restarts the effect with whatever icon is
        // already set.
        switch (feedback) {
            case TypeOfFeedback.NoSeat:
                if(sys.GetComponent<Renderer>().material.mainTexture != NoSeat.texture)  sys.GetComponent<Renderer>().material.mainTexture = NoSeat.texture;
                break;
            case TypeOfFeedback.ComBroke:   
                if(sys.GetComponent<Renderer>().material.mainTexture != ComBroke.texture) sys.GetComponent<Renderer>().material.mainTexture = ComBroke.texture;
                break;
            case TypeOfFeedback.NoFood:
                if(sys.GetComponent<Renderer>().material.mainTexture != NoFood.texture) sys.GetComponent<Renderer>().material.mainTexture = NoFood.texture;
                break;
            case TypeOfFeedback.NoToilet:
                if(sys.GetComponent<Renderer>().material.mainTexture != NoToilet.texture) sys.GetComponent<Renderer>().material.mainTexture = NoToilet.texture;
                break;
            case TypeOfFeedback.NotServe:
                if(sys.GetComponent<Renderer>().material.mainTexture != NotServe.texture) sys.GetComponent<Renderer>().material.mainTexture = NotServe.texture;
                break;
        }
        if (!sys.isPlaying)  sys.Play();
    }
}
