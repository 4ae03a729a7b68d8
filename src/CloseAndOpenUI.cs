/*
 * Animates a sign panel when the cafe opens or closes, and shows the end-day button only while the
 * shop is open. OpenCafe and CloseCafe only set textures and flags. UpdateCafeState then runs
 * every frame and scales and fades Panel according to Opening, Closing and End. When no flag is
 * set and no customers remain, the panel switches to the Close sprite and fades away.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseAndOpenUI : MonoBehaviour {

    public Sprite Open;
    public Sprite Close;
    public Sprite AlertClosing;
    public RawImage Panel;
    public GameObject ClosingPanel;
    /// <summary>
    /// Closed stops CloseCafe from replaying the alert once it has been shown, and OpenCafe clears
    /// it.
    /// </summary>
    public bool Closing, Opening, Closed ,End;
    public GameObject EndDayBtn;

    // Use this for initialization
    void Start () {
        Closed = Opening = Closing = false;
        Panel.transform.localScale = Vector3.zero ;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateCafeState();
        if (ShopStats.StatsofGame.IsOpen())
        {
            // While the tutorial runs, the button stays hidden even if the shop is open.
            if (!EndDayBtn.activeSelf && !CafeTutorialQuest.Tutorial)
                EndDayBtn.SetActive(true);
        }
        else
        {
            if(EndDayBtn.activeSelf)
                EndDayBtn.SetActive(false);
        }
    }
    void UpdateCafeState()
    {
        if (Opening)
        {
            if(Panel.color.a > 0f)
            {
                // Alpha falls by one fifth per second, so the open sign fades over about five
                // seconds while its width reaches full size in about one.
                Panel.color = new Color(Panel.color.r, Panel.color.b, Panel.color.g,Panel.color.a - Time.deltaTime / 5);
                if (Panel.transform.localScale.x < 1f)
                {
                    Panel.transform.localScale = new Vector3(Panel.transform.localScale.x + Time.deltaTime , 1f, 1f);
                }
                else
                    Panel.transform.localScale = Vector3.one;
            }
            else
            {
                // CloseCafe checks for a scale of zero to tell that no sign is showing.
                Panel.transform.localScale = Vector3.zero;
                Panel.color = Color.white;
                Opening = false;
            }
        }

        if (Closing || End)
        {
            // Height and alpha both rise at one per second. End stays set until alpha is full and
            // Closing has finished, so both animations run to completion.
            if (Panel.transform.localScale.y < 1f)
            {
                Panel.transform.localScale = new Vector3( 1f, Panel.transform.localScale.y + Time.deltaTime, 1f);
            }
            else
            { 
                Panel.transform.localScale = Vector3.one;
                Closing = false;
            }

            if (Panel.color.a < 1f)
            {
                Panel.color = new Color(Panel.color.r, Panel.color.b, Panel.color.g, Panel.color.a + Time.deltaTime);
            }
            else
            {
                Panel.color = new Color(Panel.color.r, Panel.color.g, Panel.color.b, 1f);
                if(!Closing) End = false;
            }

            if(!ClosingPanel.activeSelf)
            {
                ClosingPanel.SetActive(true);
            }
        }
        else if(!Opening && !Closing && CustomerFactory.totalcustomers == 0)
        {

            // Reached only when no animation is running and no customers are left; alpha falls by
            // a third per second.
            Panel.texture = Close.texture;
            if (Panel.color.a > 0f)
            {
                Panel.color = new Color(Panel.color.r, Panel.color.b, Panel.color.g, Panel.color.a - Time.deltaTime / 3);
            }
            else
            {
                Panel.color = new Color(Panel.color.r, Panel.color.g, Panel.color.b, 0f);
            }

            if(ClosingPanel.activeSelf)
            {
                ClosingPanel.SetActive(false);
            }
        }
    }


    public void OpenCafe( )
    {
        Panel.texture = Open.texture;
        Panel.color = Color.white;
        Opening = true;
        End = Closed = Closing = false;
        Panel.transform.localScale = Vector3.zero;
    }

    public void CloseCafe()
    {
        Panel.texture = AlertClosing.texture;
        Opening = false;
        // If the panel is hidden, the grow-and-fade-in alert starts. If it is visible, it is
        // collapsed to zero and End replays the alert once, until OpenCafe clears Closed.
        if (Panel.transform.localScale == Vector3.zero)
        {
            Panel.color = Color.white;
            Closing = true;
        }
        else if(!Closed && !End)
        {
            Panel.transform.localScale = Vector3.zero;
            End = Closed = true;
        }
    }

    public void ClosingCafe()
    {
        
    }

    public void RemovePanel()
    {
        Panel.transform.localScale = Vector3.zero;
    }
}
