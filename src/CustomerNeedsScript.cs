/*
 * Shows a hover panel with one customer's type, text and three bars. Callers pass fresh values to
 * ShowInfo each time, and the panel keeps the first customer it was given and places itself near
 * the mouse. showstattime counts real time while the panel is hidden, and ShowInfo uses it to
 * decide when a different customer may take the panel. HideInfo clears the held customer and
 * resets the cursor.
 */
using UnityEngine;
using UnityEngine.Profiling;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class CustomerNeedsScript : MonoBehaviour {
    public GameObject TextInfo;
    public GameObject ShopInfo;
    public Text Information;
    public Text Customertypetxt;
    public RawImage area;
    public GameObject Customerstats;

    public GameObject Food;
    public GameObject Toilet;
    public GameObject Environment;
    public GameObject CustomerType;

    public GameObject Customer;
    /// <summary>
    /// Static, so shared by every instance; showstattimeend is how long, in seconds, the panel must
    /// stay hidden before another customer can be taken, set to 1 in Start.
    /// </summary>
    static public float showstattime;
    static public float showstattimeend;

    public Sprite Teen;
    public Sprite Adult;
    public Sprite Senior;
    // Use this for initialization

    private Vector3 pos;

    void Start() {
        showstattime = 0;
        showstattimeend = 1f;
        HideInfo();
        Customer = null;
    }

    // Update is called once per frame
    void Update() {
        UpdateSize();
        // Grows by the real time passed, so the delay is showstattimeend seconds at any frame rate.
        if (!TextInfo.activeSelf)   showstattime += Time.unscaledDeltaTime;
        else showstattime = 0;
    }

    private void UpdateSize() {
        // Keeps the background 40 wider and 10 taller than the text box, recomputed every frame as
        // the text changes size.
        area.GetComponent<RectTransform>().sizeDelta = new Vector2(Information.GetComponent<RectTransform>().sizeDelta.x + 40, Information.GetComponent<RectTransform>().sizeDelta.y + 10);
    }

    public void HideInfo() {
        Customer = null;
        showstattime = 0;
        TextInfo.SetActive(false);
        Cursor.SetCursor(ShopInfo.GetComponent<MouseController>().MouseImg, Vector2.zero, CursorMode.Auto);
    }

    public void ShowInfo(string text, CustomerFactory.CustomerType type, double hunger, double urgent, double trash, string comment, bool showstats = true, GameObject cus = null) {
        // False only on the call that takes a new visitor, which is when the panel is moved.
        bool held = true;
        if (!Customer) {
            Customer = cus;
            held = false;
        } else {
            // While a different customer asks before the delay has passed, the call is ignored.
            // Once the delay has passed, the new customer is stored and the call returns without
            // drawing, so its next call draws it with held true and does not move the panel.
            if (showstattime < showstattimeend && Customer != cus) return;
            if(showstattime >= showstattimeend && Customer != cus) {
                Customer = cus;
                return;
            }
        }

        // The panel moves only for a newly taken customer, and only when the mouse has moved since
        // the last placement.
        if (pos != Input.mousePosition && !held) {
            // Flips the panel to the left of the cursor when it would reach past three quarters of
            // the screen width. On a 1920 wide screen with a 300 wide panel, a cursor at 1300
            // gives 1600 > 1440, so the panel starts at 1000.
            if (Input.mousePosition.x + area.GetComponent<RectTransform>().sizeDelta.x < Screen.width * 3f / 4f)
                TextInfo.GetComponent<RectTransform>().position = Input.mousePosition;
            else {
                TextInfo.GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x - area.GetComponent<RectTransform>().sizeDelta.x, Input.mousePosition.y, Input.mousePosition.z);
            }
            // If the panel would drop below the bottom of the screen, it is raised by its height.
            if (TextInfo.GetComponent<RectTransform>().position.y - area.GetComponent<RectTransform>().sizeDelta.y < 0)
                TextInfo.GetComponent<RectTransform>().position = new Vector3(TextInfo.GetComponent<RectTransform>().position.x, TextInfo.GetComponent<RectTransform>().position.y + area.GetComponent<RectTransform>().sizeDelta.y, TextInfo.GetComponent<RectTransform>().position.z);
            pos = Input.mousePosition;
        }
        
        
        if (type == CustomerFactory.CustomerType.Teen) {
            CustomerType.GetComponent<Image>().sprite = Teen;
            Customertypetxt.text = "Teen";
        }
        else if (type == CustomerFactory.CustomerType.Adult) {
            CustomerType.GetComponent<Image>().sprite = Adult;
            Customertypetxt.text = "Adult";
        }
        else {
            CustomerType.GetComponent<Image>().sprite = Senior;
            Customertypetxt.text = "Senior";
        }

        // Needs come as fractions of full and are used as scale directly, clamped to 0 and 1.
        if (hunger < 0 || hunger > 1) {
            if (hunger < 0) Food.transform.localScale = new Vector3(0, 1, 1);
            else Food.transform.localScale = new Vector3(1, 1, 1);
        } else {
            Food.transform.localScale = new Vector3((float)hunger, 1, 1);
        }

        if (urgent < 0 || urgent > 1) {
            if (urgent < 0) Toilet.transform.localScale = new Vector3(0, 1, 1);
            else Toilet.transform.localScale = new Vector3(1, 1, 1);
        } else {
            Toilet.transform.localScale = new Vector3((float)urgent, 1, 1);
        }

        // Same clamp as the bars above: 1.3 gives a full bar and -0.2 an empty one.
        if (trash < 0) {
            Environment.transform.localScale = new Vector3(0, 1, 1);
        } else if (trash > 1) {
            Environment.transform.localScale = new Vector3(1, 1, 1);
        } else {
            Environment.transform.localScale = new Vector3((float)trash, 1, 1);
        }

        if (showstats)
            Customerstats.SetActive(true);
        else Customerstats.SetActive(false);
        Information.text = text;
        TextInfo.SetActive(true);
    }
}
