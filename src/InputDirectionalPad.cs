/*
 * Turns two on-screen buttons into steering and ability input for a cart. Each button drives its
 * own CurvedInput, and every frame Update feeds the left value minus the right value, scaled by
 * frame time, into the pipe control as an angle. Pressing both buttons together, or the right
 * button alone while the cart is in platform mode, triggers the cart's ability. AssignCart must
 * run before platform-mode events or ability presses can reach the cart, and ReleaseCart undoes
 * it.
 */
using UnityEngine;

public class InputDirectionalPad : MonoBehaviour
{
	public Button left;
	public Button right;
	public PipeControl pipeControl;
	
	CartControl cartControl;
	CartLogic cartLogic;
	
	public AnimationCurve curvedInput;
	CurvedInput leftInput;
	CurvedInput rightInput;
	
	bool inputIsEnabled;
	
	void Awake()
	{
		// Two separate instances built from the same curve, so each button keeps its own press
		// state.
		leftInput = new CurvedInput(curvedInput);
		rightInput = new CurvedInput(curvedInput);
	}
	
	public void DisableInput()
	{
		inputIsEnabled = false;
		
		ShowControls(false);
		left.OnButtonDown -= OnPressedLeftDown;
		left.OnButtonUp -= OnPressedLeftUp;
		right.OnButtonDown -= OnPressedRightDown;
		right.OnButtonUp -= OnPressedRightUp;
		
		leftInput.Released();
		rightInput.Released();
	}
	
	public void EnableInput()
	{
		inputIsEnabled = true;
		
		left.OnButtonDown += OnPressedLeftDown;
		left.OnButtonUp += OnPressedLeftUp;
		right.OnButtonDown += OnPressedRightDown;
		right.OnButtonUp += OnPressedRightUp;
		
		ShowControls(true);
	}
	
	public void AssignCart(CartLogic logic)
	{
		cartLogic = logic;
		cartControl = cartLogic.cartControl;
		
		cartLogic.OnPlatformCameraTriggered += OnPlatformToggle;
	}
	
	void ShowControls(bool on)
	{
		ShowButton(left, on);
		ShowButton(right, on);
	}
	
	void ShowButton(Button button, bool on)
	{
		button.gameObject.SetActiveRecursively(on);
	}
	
	public void ReleaseCart()
	{
		cartLogic.OnPlatformCameraTriggered -= OnPlatformToggle;
		cartControl = null;	
		cartLogic = null;
	}
	
	void OnPlatformToggle()
	{
		if(!inputIsEnabled)
			return;
		
		if(cartLogic.IsPlatformMode)
		{
			OnPlatformStart();
		}
		else
		{
			OnPlatformEnd();
		}
	}
	
	void OnPlatformStart()
	{
		ShowButton(left, false);
	}
	
	void OnPlatformEnd()
	{
		ShowButton(left, true);
	}
	
	void OnPressedLeftDown()
	{
		leftInput.Pressed();
		
		if(rightInput.IsPressed && cartControl != null) 
			UseAbility();
	}
	
	void OnPressedRightDown()
	{
		rightInput.Pressed();
		
		if(cartControl == null)
			return;
		
		if(cartControl.IsInPlatformMode || leftInput.IsPressed)
			UseAbility();
	}
	
	void OnPressedLeftUp()
	{
		leftInput.Released();
	}
	
	void OnPressedRightUp()
	{
		rightInput.Released();
	}
	
	void UseAbility()
	{
		cartControl.UseAbility();
	}
	
	void Update()
	{
		leftInput.Update();
		rightInput.Update();
		
		// Left and right cancel out: with left at 1, right at 0 and a 0.02 s frame the fed angle
		// value is 0.02, and equal values feed zero.
		float diff = leftInput.Value - rightInput.Value;
		Angle toFeed = new Angle(diff * Time.deltaTime);
		
		pipeControl.FeedInput(toFeed);
	}
}
