using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A touch area. The input side (the scene's pointer events; here the host) reports a touch that
/// begins, moves, ends or is aborted, with its position in the area's local space, and the area
/// raises the matching event, whose listeners the scene sets (ButtonPresses' touch handlers).
/// While its object is inactive it raises nothing.
/// </summary>
public class TouchBox : MonoBehaviour
{
	public class TouchData
	{
		public Vector2 localPosition;
	}

	[System.Serializable]
	public class TouchEvent : UnityEvent<TouchData> {}

	public TouchEvent onTouchBegan = new TouchEvent();
	public TouchEvent onTouchMoved = new TouchEvent();
	public TouchEvent onTouchEnded = new TouchEvent();
	public TouchEvent onTouchAborted = new TouchEvent();

	public void TouchBegan(Vector2 localPosition)
	{
		Raise(onTouchBegan, localPosition);
	}

	public void TouchMoved(Vector2 localPosition)
	{
		Raise(onTouchMoved, localPosition);
	}

	public void TouchEnded(Vector2 localPosition)
	{
		Raise(onTouchEnded, localPosition);
	}

	public void TouchAborted(Vector2 localPosition)
	{
		Raise(onTouchAborted, localPosition);
	}

	private void Raise(TouchEvent touchEvent, Vector2 localPosition)
	{
		if (!gameObject.activeInHierarchy) return;
		TouchData data = new TouchData();
		data.localPosition = localPosition;
		touchEvent.Invoke(data);
	}
}
