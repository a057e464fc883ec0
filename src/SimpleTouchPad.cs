using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The movement zone's touch pad. A press starts it, a drag gives the normalized direction from the
/// press point, and letting go ends it.
/// </summary>
public class SimpleTouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public bool isUsingTouchPad;
	private Vector2 origin;
	private Vector2 direction;

	public void OnPointerDown (PointerEventData data)
	{
		origin = data.position;
		isUsingTouchPad = true;
	}

	public void OnDrag (PointerEventData data)
	{
		direction = (data.position - origin).normalized;
	}

	public void OnPointerUp (PointerEventData data)
	{
		direction = Vector2.zero;
		isUsingTouchPad = false;
	}

	public Vector2 GetDirection ()
	{
		return direction;
	}
}
