/*
 * Turns device touches, and mouse buttons in the editor only, into began, moved and ended
 * callbacks tagged with a finger id. Each frame, Update polls touches first and then the mouse,
 * with mouse buttons 0 and 1 standing in for finger ids 0 and 1. A mouse move is reported only
 * after travelling more than 2 pixels, while touch moves pass through as the platform reports
 * them.
 */
using UnityEngine;

public class TouchInput : MonoBehaviour 
{
	public delegate void TouchBeganDelegate(int fingerId, Vector2 position);
	public TouchBeganDelegate OnTouchBegan;
	
	public delegate void TouchEndedDelegate(int fingerId, Vector2 position);
	public TouchEndedDelegate OnTouchEnded;
	
	public delegate void TouchMovedDelegate(int fingerId, Vector2 position);
	public TouchMovedDelegate OnTouchMoved;
	
	/// <summary>
	/// Shared by every finger and mouse button: it is set on each begin and on each reported mouse
	/// move, so two held buttons measure against each other's positions.
	/// </summary>
	private Vector2 lastMovePosition;
	
	void Update()
	{
		CheckTouches();
		CheckMouseTouch();
	}
	
	void CheckKeyboard()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			TouchBegan(0, new Vector2(0,0));
			TouchBegan(1, new Vector2(0,0));
		}
		
		if (Input.GetKeyUp(KeyCode.A))
		{
			TouchEnded(0, new Vector2(0,0));
			TouchEnded(1, new Vector2(0,0));
		}
		
		if (Input.GetKeyUp(KeyCode.P))
		{
			//pause
			Debug.Log("Pressed P");
			GameObject[] roots = (GameObject[])FindObjectsOfType(typeof(GameObject));
			foreach (GameObject go in roots)
			{
				go.BroadcastMessage("OnApplicationPause", true, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	Vector2 ConvertMousePosition()
	{
		return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
	}
	
	void CheckMouseTouch()
	{
		if (!Application.isEditor)
			return;
		
		for (int mouseId = 0; mouseId < 2; mouseId++)
		{
			if (Input.GetMouseButtonDown(mouseId))
			{
				TouchBegan(mouseId, ConvertMousePosition());
			} 
			else if (Input.GetMouseButtonUp(mouseId))
			{
				TouchEnded(mouseId, ConvertMousePosition());
			} 
			else if (Input.GetMouseButton(mouseId))
			{
				Vector2 moveValue = ConvertMousePosition();
				// E.g. a move from (100,100) to (101,101) is about 1.4 pixels and is skipped,
				// while a move from (100,100) to (103,100) is reported and becomes the new
				// reference point.
				bool moved = (lastMovePosition - moveValue).magnitude > 2.0f;
				
				if (moved)
				{
					TouchMoved(mouseId, moveValue);
					lastMovePosition = moveValue;
				}
			}
		}
	}
	
	void CheckTouches()
	{
		Touch[] touches = Input.touches;
		
		foreach(Touch touch in touches)
		{
			// Stationary and Canceled phases match no case and fire no callback, so a cancelled
			// touch never produces an ended event.
			switch(touch.phase)
			{
			case TouchPhase.Began:
				TouchBegan(touch.fingerId, touch.position);
				break;
			case TouchPhase.Moved:
				TouchMoved(touch.fingerId, touch.position);
				break;
			case TouchPhase.Ended:
				TouchEnded(touch.fingerId, touch.position);
				break;
			}
		}
	}
	
	void TouchBegan(int fingerId, Vector2 position)
	{
		// Resetting here makes a mouse drag measure its distance from where the press began.
		lastMovePosition = position;
		
		if (OnTouchBegan != null)
		{
			OnTouchBegan(fingerId, position);
		}
	}
	
	void TouchMoved(int fingerId, Vector2 position)
	{
		if (OnTouchMoved != null)
		{
			OnTouchMoved(fingerId, position);
		}
	}
	
	void TouchEnded(int fingerId, Vector2 position)
	{	
		if (OnTouchEnded != null)
		{
			OnTouchEnded(fingerId, position);
		}
	}
}
