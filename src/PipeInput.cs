/*
 * Converts swipes of the unbound touch into pipe rotation. EnableInput subscribes to touchInput's
 * begin, move and end delegates. DisableInput removes them and also runs on destroy. Each move
 * measures how far the finger travelled around a centre point raised 10% of screen height above
 * the screen middle. That distance is divided by the time since the last move, scaled by screen
 * width, platform and rotationFactor, and fed to pipeControl.
 */
using UnityEngine;

public class PipeInput : MonoBehaviour
{
	public PipeControl pipeControl;
	public MenuInput touchInput;
	
	public float rotationFactor = 0.0001f;
	
	private Vector2 lastTouchPosition;
	private float lastTouchTime;
	
	void Start()
	{
	}
	
	void OnDestroy()
	{
		DisableInput();
	}
	
	public void DisableInput()
	{
		touchInput.OnTouchBegan -= OnTouchBegan;
		touchInput.OnTouchEnded -= OnTouchEnded;
		touchInput.OnTouchMoved -= OnTouchMoved;
	}
	
	public void EnableInput()
	{
		touchInput.OnTouchBegan += OnTouchBegan;
		touchInput.OnTouchEnded += OnTouchEnded;
		touchInput.OnTouchMoved += OnTouchMoved;
	}
	
	private Angle GetAngleFromPosition(Vector2 position)
	{
		Vector2 centerPosition = new Vector2(Screen.width / 2, Screen.height / 2 + Screen.height * 0.1f);
		Vector2 delta = new Vector2(position.x - centerPosition.x, position.y - centerPosition.y);
		return new Angle(Mathf.Atan2(delta.y, delta.x));
	}
	
	private Vector2 RelativeCenterPosition(Vector2 position)
	{
		// Screen.width / 2 is integer division, so odd widths round down.
		Vector2 centerPosition = new Vector2(Screen.width / 2, Screen.height / 2 + Screen.height * 0.1f);
		Vector2 delta = new Vector2(position.x - centerPosition.x, position.y - centerPosition.y);
		return delta;
	}
	
	private void OnLevelRestart()
	{
	}
	
	private void OnTouchBegan(Vector2 position)
	{	
		lastTouchPosition = position;
		lastTouchTime = Time.time;
	}
	

	
	float AngleMovement(Vector2 position, Vector2 oldPosition)
	{
		Vector2 delta = position - oldPosition;
	
		Vector2 relativePosition = RelativeCenterPosition(position);


		// Signs pick the tangential direction around the centre. Example: relative position (100,
		// 50) moving by (0, -10) gives xDirection 1 and yDirection -1, so the result is 10.
		// Mathf.Sign(0) is 1.
		float xDirection = Mathf.Sign(relativePosition.y);
		float yDirection = Mathf.Sign(-relativePosition.x);
		
		return yDirection * delta.y + xDirection * delta.x;
	}
	
	private void OnTouchMoved(Vector2 position)
	{
		float move = AngleMovement(position, lastTouchPosition);
		
		lastTouchPosition = position;
		
		float timeDelta = Time.time - lastTouchTime;
		lastTouchTime = Time.time;
		
		// Time.time does not change within a frame, so two moves in one frame would divide by zero
		// without this floor.
		if(timeDelta< 0.00001f) 
			timeDelta = 0.00001f;
		
		float speed = move / timeDelta;

		// On the iPhone player the rotation is doubled.
		float deviceScale = Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;
		
		// Example: speed 2000 px/s on an 800 px wide screen with factor 0.0001 gives 0.00025 rad
		// on a scale of 1.
		Angle rotationDiff = new Angle(1) * (speed / Screen.width) * deviceScale * rotationFactor;
		
		pipeControl.FeedInput(rotationDiff);
	}
	
	private void OnTouchEnded(Vector2 position)
	{
		lastTouchPosition = position;
	}
}
