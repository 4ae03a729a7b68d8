/*
 * Pages through a help panel. Awake gathers the nine page objects into Pages, the arrow keys or
 * buttons move the page index, and CheckPage hides the left button on the first page and the right
 * button on the last. Pages are stacked: moving right shows the next page over the current one,
 * and moving left hides the current one.
 */
using UnityEngine;

public class HelpPageController : MonoBehaviour
{
    public GameObject HelpPage;
    public GameObject Page1;
    public GameObject Page2;
    public GameObject Page3;
    public GameObject Page4;
    public GameObject Page5;
    public GameObject Page6;
    public GameObject Page7;
    public GameObject Page8;
    public GameObject Page9;

    public GameObject[] Pages;

    public GameObject LBtn;
    public GameObject RBtn;

    int page;
    // Use this for initialization
    void Awake()
    {
        // Pages is rebuilt from the nine fields in Awake, so any inspector value for Pages is
        // replaced.
        Pages = new GameObject[] { Page1, Page2, Page3, Page4, Page5, Page6, Page7, Page8, Page9 };
        page = 0;
    }

    void Start ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            HelpPage.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        if(PageIsOpen())
        {
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                FlipPageLeft();
            }
            else if(Input.GetKeyDown(KeyCode.RightArrow))
            {
                FlipPageRight();
            }
        }
    }

    public void OpenHelpPage()
    {
        if (!HelpPage.activeSelf)
        {
            LBtn.SetActive(false);
            RBtn.SetActive(true);
            // Starting at 1 leaves the first page as it is, so opening shows the first page with
            // every later page hidden.
            for (int i = 1; i < Pages.Length; ++i)
            {
                if (Pages[i].activeSelf)
                {
                    Pages[i].SetActive(false);
                }
            }

            HelpPage.SetActive(true);
        }
    }

    public void CloseHelpPage()
    {
        if (HelpPage.activeSelf)
        {
            HelpPage.SetActive(false);
            // The index resets only on close, which matches the later pages being hidden on the
            // next open.
            page = 0;
        }

    }

    public void FlipPageLeft()
    {
        // Bounds guard: at page 0 nothing is hidden and only the buttons are refreshed.
        if (page - 1 >= 0)
        {
            Pages[page].SetActive(false);
            --page;
        }

        CheckPage();
    }

    public void FlipPageRight()
    {
        if (page + 1 < Pages.Length)
        {
            ++page;
            Pages[page].SetActive(true);
        }

        CheckPage();
    }

    public void CheckPage()
    {
        if (page == 0)
        {
            LBtn.SetActive(false);
        }
        else if (!LBtn.activeSelf)
        {
            LBtn.SetActive(true);
        }

        if (page == Pages.Length - 1)
        {
            RBtn.SetActive(false);
        }
        else if (!RBtn.activeSelf)
        {
            RBtn.SetActive(true);
        }
    }

    public bool PageIsOpen()
    {
        return HelpPage.activeSelf;
    }
}
