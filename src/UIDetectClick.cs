/*
 * Records a world-space pointer position from UI pointer events on this element, read through the
 * static GetPosMouse. The static isPointerClicked flag, shared by all instances, lets only the
 * first press set the position; drags update it while pressed, and release clears the flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIDetectClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public static bool isPointerClicked;
    private static UIDetectClick instance;
    private Vector3 posMouse;
    private void Awake()
    {
        instance = this;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isPointerClicked)
        {
            isPointerClicked = true;
            posMouse = Camera.main.ScreenToWorldPoint(eventData.position);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        isPointerClicked = false;

    }
    public static Vector3 GetPosMouse()
    {
        return instance.posMouse;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isPointerClicked)
        {
            posMouse = Camera.main.ScreenToWorldPoint(eventData.position);
        }
    }
}
