/*
 * Makes a joystick appear where the pointer lands: a press shows the hidden base there and records
 * that centre, drags set inputVector and the handle from the offset, and release hides the base
 * and zeroes the vector.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
	private Vector2 joystickCenter = Vector2.zero;

	// Start is called before the first frame update
	void Start()
	{
		background.gameObject.SetActive(false);
	}


	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickCenter;

		// Offsets beyond half the base width are scaled to unit length; shorter ones are divided
		// by that half-width.
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
		handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
	}

    public override void OnPointerDown(PointerEventData eventData)
    {
		background.gameObject.SetActive(true);

		background.position = eventData.position;
		handle.anchoredPosition = Vector2.zero;

		joystickCenter = eventData.position;
	}

    public override void OnPointerUp(PointerEventData eventData)
    {
		background.gameObject.SetActive(false);

		inputVector = Vector2.zero;
	}
}
