/*
 * A hover tooltip for the finance panel. UI events call the public methods to fill the text,
 * either with one stored day from FinancialInformation.FinancialInfo.Week or with a fixed label,
 * through UpdateNewInfo. That method resizes the background, places the panel near the mouse and
 * swaps the cursor to its hover image. HideInfo hides the panel and restores the normal cursor.
 * While the game is paused, Update hides the tooltip every frame; otherwise it keeps the
 * background sized to the text. It needs a MouseController on the same GameObject for both cursor
 * images.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinancialInfoPerDay : MonoBehaviour
{
    public GameObject TextInfo;
    public Text Information;
    public RawImage area;
    /// <summary>
    /// Mouse position at the last placement; ShowInfo moves the panel only when the mouse has moved
    /// since then.
    /// </summary>
    private Vector3 pos;

    void Start()
    {
        HideInfo();
    }

    void Update()
    {
        if (GameController.IsGamePause())
        {
            HideInfo();
            return;
        }

        UpdateSize();
    }

    private void UpdateSize()
    {
        // The background is padded 40 units wider and 10 taller than the text, so text sized
        // 200x50 gives a 240x60 background.
        area.GetComponent<RectTransform>().sizeDelta = new Vector2(Information.GetComponent<RectTransform>().sizeDelta.x + 40,
                                                                    Information.GetComponent<RectTransform>().sizeDelta.y + 10);
    }

    public void ChangeInfoMaterial(Material mat)
    {
        // A null material clears the texture; the child named "RawImage" is looked up again on
        // every call.
        TextInfo.transform.Find("RawImage").GetComponent<RawImage>().texture = mat ? mat.mainTexture : null;
    }

    public void HideInfo()
    {
        TextInfo.SetActive(false);
        Cursor.SetCursor(GetComponent<MouseController>().MouseImg, Vector2.zero, CursorMode.Auto);
    }

    public void ShowInfo()
    {

        // When the mouse has not moved, the panel keeps its old spot but is still activated below.
        if (pos != Input.mousePosition)
        {
            // The flip test uses the panel's previous x plus the background width against three
            // quarters of the screen width: on a 1600-wide screen the limit is 1200, so x 1000
            // with width 240 (1240) places the panel at mouse x minus 240.
            if (TextInfo.GetComponent<RectTransform>().position.x + area.GetComponent<RectTransform>().sizeDelta.x < Screen.width * 3f / 4f)
            {
                TextInfo.GetComponent<RectTransform>().position = Input.mousePosition;
            }
            else
            {
                TextInfo.GetComponent<RectTransform>().position = new Vector3(Input.mousePosition.x - area.GetComponent<RectTransform>().sizeDelta.x,
                                                                                Input.mousePosition.y,
                                                                                Input.mousePosition.z);
            }

            // If y minus the background height drops below zero, the panel is raised by that
            // height, so y 30 with height 60 becomes 90.
            if (TextInfo.GetComponent<RectTransform>().position.y - area.GetComponent<RectTransform>().sizeDelta.y < 0)
            {
                TextInfo.GetComponent<RectTransform>().position = new Vector3(TextInfo.GetComponent<RectTransform>().position.x,
                                                                                TextInfo.GetComponent<RectTransform>().position.y + area.GetComponent<RectTransform>().sizeDelta.y,
                                                                                TextInfo.GetComponent<RectTransform>().position.z);
            }

            // Stored only after placement, so the next call with the same mouse position skips all
            // of this.
            pos = Input.mousePosition;
        }

        TextInfo.SetActive(true);
    }

    private void UpdateInfo(FinancialInformation.DayInfo info)
    {
        UpdateNewInfo("Income: " + info.Income.ToString("C") + "\nExpenses: " + info.Expenses.ToString("C") + "\nMoney: " + info.Money.ToString("C"));
    }

    public void First()
    {
        // These indices must stay inside Week, which WeekInfo sizes to three; the fourth to seventh
        // elements have no stored day, so they show an empty one.
        UpdateInfo(FinancialInformation.FinancialInfo.Week[0]);
    }
    public void FirstExp()
    {
        // Sets the text directly, so unlike UpdateInfo it does not resize, show the panel or
        // change the cursor.
        Information.text = "Expenses: " + FinancialInformation.FinancialInfo.Week[0].Expenses.ToString("C");
    }

    public void Second()
    {
        UpdateInfo(FinancialInformation.FinancialInfo.Week[1]);
    }

    public void Third()
    {
        UpdateInfo(FinancialInformation.FinancialInfo.Week[2]);
    }

    public void Fourth()
    {
        UpdateInfo(new FinancialInformation.DayInfo());
    }

    public void Fifth()
    {
        UpdateInfo(new FinancialInformation.DayInfo());
    }

    public void Six()
    {
        UpdateInfo(new FinancialInformation.DayInfo());
    }

    public void Seven()
    {
        UpdateInfo(new FinancialInformation.DayInfo());
    }

    public void InfoOnMoneyColorCode()
    {
        UpdateNewInfo("Overall Money.");
    }
    public void InfoOnIncomeColorCode()
    {
        UpdateNewInfo("Overall Income.");
    }
    public void InfoOnExpensesColorCode()
    {
        UpdateNewInfo("Overall Expenses.");
    }

    /// <summary>
    /// UpdateSize must run before ShowInfo, because ShowInfo reads the background size to decide
    /// where the panel goes.
    /// </summary>
    public void UpdateNewInfo(string txt)
    {
        Information.text = txt;
        UpdateSize();
        ShowInfo();
        Cursor.SetCursor(GetComponent<MouseController>().MouseOverImg, Vector2.zero, CursorMode.Auto);
    }
}
