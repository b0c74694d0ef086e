using UnityEngine;

/// <summary>
/// Reads the first touch from Input. It sits on the GameManager object and on the main camera.
/// </summary>
public class InputHandler : MonoBehaviour
{
	/// <summary>
	/// Last position seen, returned by touchPositions while no finger is down.
	/// </summary>
	private Vector3 mvLastPosition = Vector3.zero;
	
	/// <summary>
	/// True on the frame a finger goes down.
	/// </summary>
	public bool isTouchBegan()
	{
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}
	
	/// <summary>
	/// True on the frame the finger lifts or the touch is cancelled.
	/// </summary>
	public bool isTouchEnded()
	{
		if(Input.touchCount == 0)
			return false;
		TouchPhase lPhase = Input.GetTouch(0).phase;
		return lPhase == TouchPhase.Ended || lPhase == TouchPhase.Canceled;
	}
	
	/// <summary>
	/// True while a finger is held down after its first frame, still or moving, so that a drag
	/// reads its delta from deltaXAndDeltaY on these frames.
	/// </summary>
	public bool isTouchStationary()
	{
		if(Input.touchCount == 0)
			return false;
		TouchPhase lPhase = Input.GetTouch(0).phase;
		return lPhase == TouchPhase.Stationary || lPhase == TouchPhase.Moved;
	}
	
	/// <summary>
	/// Touch position in screen pixels with z 0. Without a touch, the last position seen.
	/// </summary>
	public Vector3 touchPositions()
	{
		if(Input.touchCount > 0)
		{
			Vector2 lPosition = Input.GetTouch(0).position;
			mvLastPosition = new Vector3(lPosition.x, lPosition.y, 0.0f);
		}
		return mvLastPosition;
	}
	
	/// <summary>
	/// Movement of the touch in pixels since the last frame; zero without a touch.
	/// </summary>
	public Vector2 deltaXAndDeltaY()
	{
		if(Input.touchCount == 0)
			return Vector2.zero;
		return Input.GetTouch(0).deltaPosition;
	}
}
