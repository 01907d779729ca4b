/*
 * Holds the shared inputVector and exposes drag and release events; the pointer overloads serve
 * EventSystem callbacks through Joystick, while the parameterless ones let polled input such as
 * the mouse controller raise the same events.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class InputController : MonoBehaviour
{
	[HideInInspector]
	public Vector2 inputVector = Vector2.zero;

	public event DOnDrag EOnDrag;
	public delegate void DOnDrag(Vector2 direction);

    public virtual void OnDrag(PointerEventData eventData)
    {
        if (EOnDrag != null) EOnDrag(inputVector);
    }

    public virtual void OnDrag()
    {
        if (EOnDrag != null) EOnDrag(inputVector);
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
		OnDrag(eventData);
    }

	public event DOnUp EOnUp;
	public delegate void DOnUp();

    public virtual void OnPointerUp(PointerEventData eventData)
    {
		if (EOnUp != null) EOnUp();

    }

    public virtual void OnPointerUp()
    {
        if (EOnUp != null) EOnUp();

    }

}
