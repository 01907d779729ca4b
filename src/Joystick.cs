using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Connects InputController to EventSystem pointer callbacks, adds the base and handle rects, and
/// exposes inputVector's axes; handleLimit scales how far the handle travels.
/// </summary>
public class Joystick : InputController, IDragHandler, IPointerUpHandler, IPointerDownHandler 
{
	[Header("Components")]
	public RectTransform background;
	public RectTransform handle;

	[Header("Options")]
	[Range(0, 2)]
	public float handleLimit = 1;
	public float Horizontal { get { return inputVector.x; } }
	public float Vertical { get { return inputVector.y; } }
}
