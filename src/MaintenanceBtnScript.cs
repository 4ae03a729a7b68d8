/*
 * Swaps a button's sprite between a maintain set and a back set according to a flag that flips on
 * each ToggleBtn call. Each set has normal, highlighted and pressed looks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaintenanceBtnScript : MonoBehaviour
{
    public Sprite MaintainImg;
    public Sprite BackImg;
    public Sprite MaintainH;
    public Sprite MaintainP;
    public Sprite BackImgH;
    public Sprite BackImgP;
    public Sprite MaintainD;
    /// <summary>
    /// Static, so every instance shares one state, and each instance's Start resets it to false.
    /// </summary>
    static bool toggle;

    // Start is called before the first frame update
    void Start()
    {
        toggle = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ToggleBtn()
    {
        toggle = !toggle;
        UpdateNormal();
    }

    public void UpdateNormal()
    {
        if (toggle)
        {
            GetComponent<Image>().sprite = BackImg;
        }
        else
        {
            GetComponent<Image>().sprite = MaintainImg;
        }

    }
    /// <summary>
    /// The hover and press handlers pick their sprite from the same shared flag as the normal look.
    /// </summary>
    public void UpdateHighlight()
    {
        if (toggle)
        {
            GetComponent<Image>().sprite = BackImgH;
        }
        else
        {
            GetComponent<Image>().sprite = MaintainH;
        }
    }
    public void UpdatePressed()
    {
        if (toggle)
        {
            GetComponent<Image>().sprite = BackImgP;
        }
        else
        {
            GetComponent<Image>().sprite = MaintainP;
        }
    }
}
