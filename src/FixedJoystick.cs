/*
 * Drives a joystick whose base stays put: Start caches the base's screen point, each press or drag
 * measures the pointer from it to set inputVector and the handle, and release zeroes both.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FixedJoystick : Joystick
{
	[Header("Fixed Joystick")]
	private Vector2 joystickPosition = Vector2.zero;
	private Camera cam = new Camera();

	void Start()
	{
		joystickPosition = RectTransformUtility.WorldToScreenPoint(cam, background.position);
	}

	void OnEnable()
	{
		inputVector = Vector2.zero;
		handle.anchoredPosition = Vector2.zero;

	}
	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 direction = eventData.position - joystickPosition;

		// The radius is half the base width; e.g. with width 200, an offset of (50,0) gives
		// (0.5,0), and an offset of (300,400) is clamped to (0.6,0.8).
		inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
		handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;

		base.OnDrag(eventData);
	}

    public override void OnPointerDown(PointerEventData eventData)
    {
		OnDrag(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
	{
		inputVector = Vector2.zero;

		handle.anchoredPosition = Vector2.zero;

		base.OnDrag(eventData);
	}
}
