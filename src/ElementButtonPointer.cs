/*
 * Moves a marker image onto the button of the newly selected element by copying that button's
 * anchored position. The element is found by comparing it with the four element variables; an
 * unmatched value leaves the marker where it is. Copied anchored coordinates line up on screen
 * only when the marker and the buttons share a parent and anchors.
 */
using UnityEngine;

public class ElementButtonPointer : MonoBehaviour
{
    public StringVariable earthElement;
    public StringVariable fireElement;
    public StringVariable waterElement;
    public StringVariable windElement;

    public RectTransform earthButton;
    public RectTransform fireButton;
    public RectTransform waterButton;
    public RectTransform windButton;
    public RectTransform imageTransform;

    public void OnElementChanged(StringVariable newElement)
    {
        if (newElement == earthElement)
        {
            imageTransform.anchoredPosition = earthButton.anchoredPosition;
        }
        else if(newElement == fireElement)
        {
            imageTransform.anchoredPosition = fireButton.anchoredPosition;
        }
        else if (newElement == waterElement)
        {
            imageTransform.anchoredPosition = waterButton.anchoredPosition;
        }
        else if (newElement == windElement)
        {
            imageTransform.anchoredPosition = windButton.anchoredPosition;
        }
    }
}
