/*
 * Turns raw per-finger touch events into button presses, swipe-area callbacks and unbound touch
 * events. Start subscribes the three handlers to touchInput. Each touch is raycast through
 * menuCamera first and, only if that misses and a gameplay camera has been set, through the
 * gameplay camera. A touch on a button is remembered per finger so that release can match it. A
 * touch on no button becomes the single tracked unbound finger, and its begin, move and end go out
 * through the public delegates. DisableInteraction makes all three handlers ignore input until
 * EnableInteraction.
 */
using UnityEngine;

public class MenuInput : MonoBehaviour
{
	public delegate void TouchBeganDelegate(Vector2 position);
	public delegate void TouchMovedDelegate(Vector2 position);
	public delegate void TouchEndedDelegate(Vector2 position);
	public delegate void TouchExtraDelegate();
	
	public TouchInput touchInput;
	public LayerMask buttonMask;
	public LayerMask swipeAreaMask;
	public Camera menuCamera;
	
	//Set the gameplay camera after load!
	private Camera gameplayCamera;
	
	public TouchBeganDelegate OnTouchBegan;
	public TouchMovedDelegate OnTouchMoved;
	public TouchEndedDelegate OnTouchEnded;
	public TouchExtraDelegate OnTouchExtra;
	
	/// <summary>
	/// Indexed by finger id, so begin and end ignore finger ids of 4 and above.
	/// </summary>
	private Button[] touchedButtons = new Button[4];
	private SwipeArea touchedSwipeArea;
	
	private bool swipedHasBeenPerformed;
	/// <summary>
	/// -1 means no unbound finger is being tracked.
	/// </summary>
	private int lastUnboundStartedFingerId = -1;
	
	private bool interfaceLocked = false;
	
	void Start()
	{
		touchInput.OnTouchBegan += OnTouchInputBegan;
		touchInput.OnTouchMoved += OnTouchInputMoved;
		touchInput.OnTouchEnded += OnTouchInputEnded;
	}
	
	public void DisableInteraction()
	{
		interfaceLocked = true;
	}

	public void EnableInteraction()
	{
		interfaceLocked = false;
	}
	
	public void SetGameplayCamera(Camera _gameplayCamera)
	{
		if(_gameplayCamera == null)
			return;
			
		gameplayCamera = _gameplayCamera;
	}
	
	private GameObject FindGameObjectFromCamera(Vector2 position, LayerMask mask, Camera mainCamera)
	{
		Vector3 screenPosition = new Vector3(position.x, position.y, 0);
		Ray ray = mainCamera.ScreenPointToRay(screenPosition);
		// Hits farther than 1000 units along the ray are ignored.
		float distance = 1000;
		
		RaycastHit hit = new RaycastHit();
		bool hasRayHit = Physics.Raycast(ray, out hit, distance, mask);
		if (hasRayHit)
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	private GameObject FindGameObjectFromRay(Vector2 position, LayerMask mask)
	{		
		GameObject obj = FindGameObjectFromCamera(position, mask, menuCamera);
		
		// A menu hit always wins, so gameplay objects under a menu element are never found.
		if(obj == null && gameplayCamera != null)
		{
			obj = FindGameObjectFromCamera(position, mask, gameplayCamera);
		}
		
		return obj;
	}
	
	private void OnTouchInputBegan(int fingerId, Vector2 position)
	{
		if (fingerId >= touchedButtons.Length)
		{
			return;
		}
		
		if(interfaceLocked) 
			return;
		
		Button button = null;
		
		swipedHasBeenPerformed = false;
		
		GameObject obj = FindGameObjectFromRay(position, buttonMask);
		if (obj != null)
		{
			button = obj.GetComponent<Button>();
			// PerformDown fires only when this finger was not already on this same button.
			if (button != touchedButtons[fingerId])
			{
				button.PerformDown();
			}
			touchedButtons[fingerId] = button;
			// Buttons marked activateOnDown act immediately; all others wait for a matching
			// release in OnTouchInputEnded.
			if (button.activateOnDown)
			{
				OnActivatedButton(button);
			}
		}
		else
		{
			touchedButtons[fingerId] = null;
		}
		
		obj = FindGameObjectFromRay(position, swipeAreaMask);
		if (obj != null)
		{
			touchedSwipeArea = obj.GetComponent<SwipeArea>();
			if(touchedSwipeArea != null)
				touchedSwipeArea.OnSwipeBegan (position);
		}
		else
		{
			touchedSwipeArea = null;
		}
				
		// While one unbound finger is tracked, another unbound touch raises OnTouchExtra. If
		// nothing listens to OnTouchExtra, the new finger replaces the tracked one and raises
		// OnTouchBegan.
		if (button == null)
		{		
			if(lastUnboundStartedFingerId != -1 && OnTouchExtra != null)
			{
				OnTouchExtra();
			}
			else
			{
				lastUnboundStartedFingerId = fingerId;
				if (OnTouchBegan != null)
				{
					OnTouchBegan(position);
				}
			}
				
		}
	}
	
	private void OnTouchInputMoved(int fingerId, Vector2 position)
	{
		if(interfaceLocked) 
			return;
		
		if(touchedSwipeArea != null)
		{
			// A single shared flag, so any move over a swipe area blocks button activation on the
			// next release.
			swipedHasBeenPerformed = true;
			touchedSwipeArea.OnSwipeMoved(position);
		}
		
		if (lastUnboundStartedFingerId == fingerId && OnTouchMoved != null)
		{
			OnTouchMoved(position);
		}
	}
	
	private void OnTouchInputEnded(int fingerId, Vector2 position)
	{
		if(interfaceLocked) 
			return;
		
		if (fingerId >= touchedButtons.Length)
		{
			return;
		}
		Button lastButton = touchedButtons[fingerId];
		
		if (lastButton != null)
		{
			lastButton.PerformUp();
		}
		
		// Activation needs the release to land on the same button with no swipe in between. The
		// swipe area is ended only on the else branch, so a clean tap on a button leaves
		// touchedSwipeArea set.
		if (lastButton != null && !swipedHasBeenPerformed)
		{
			GameObject obj = FindGameObjectFromRay(position, buttonMask);
			if (obj != null)
			{
				Button button = obj.GetComponent<Button>();
				if (button == lastButton && !lastButton.activateOnDown)
				{
					OnActivatedButton(button);
				}
			}
		}
		else if(touchedSwipeArea != null)
		{
			touchedSwipeArea.OnSwipeEnded(position);
			touchedSwipeArea = null;
		}
		
		if (lastUnboundStartedFingerId == fingerId)
		{			
			lastUnboundStartedFingerId = -1;
			if (OnTouchEnded != null)
			{
				OnTouchEnded(position);
			}
		}
		
		// Frees this finger's slot whether or not a button fired.
		touchedButtons[fingerId] = null;
	}
	
	private void OnActivatedButton(Button button)
	{
		button.PerformAction();
	}
}
