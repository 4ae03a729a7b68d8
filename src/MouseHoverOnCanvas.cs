/*
 * Sets the shared EditMode.hovering flag when the pointer enters or clicks this UI element and
 * clears it on exit. These handlers only fire when the scene has an EventSystem and a raycaster
 * that reaches this element.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MouseHoverOnCanvas : MonoBehaviour, IPointerEnterHandler, IPointerClickHandler, IPointerExitHandler
{
    // Use this for initialization
    void Start()
    {
        
    }
	
    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        EditMode.hovering = true;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        EditMode.hovering = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        EditMode.hovering = false;
    }
}
