/*
 * Forwards pointer press and release on this UI object to the onDown and onUp UnityEvents set in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonUpgraded : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{
    public UnityEvent onDown;
    public UnityEvent onUp;

    public void OnPointerDown(PointerEventData eventData)
    {
        onDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        onUp.Invoke();
    }
}
