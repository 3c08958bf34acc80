/*
 * A clickable button whose press, down and up actions are delegates fired by outside input code
 * through PerformAction, PerformDown and PerformUp. With oneClick set, a press turns off the
 * collider so the button fires once, and hideOnClick also hides the renderer; Activate turns both
 * back on.
 */
using UnityEngine;

public class Button : MonoBehaviour 
{
	
	public bool oneClick = true;
	public bool hideOnClick = false;
	public bool activateOnDown = false;
	
	public ButtonPressedDelegate OnButtonPressed;
	public ButtonPressedDelegate OnButtonDown;
	public ButtonPressedDelegate OnButtonUp;
	
	/// <summary>
	/// Shared by all buttons and looked up lazily on the first press, from the object named
	/// Player(Clone).
	/// </summary>
	static AudioHandlerExtended clickSound;
	
	public delegate void ButtonPressedDelegate();
	
	public void PerformAction()
	{
		if (oneClick)
			Deactivate ();
		
		// The click sound plays only when a press handler is attached.
		if (OnButtonPressed != null)
		{
			PlayButtonSound();
			OnButtonPressed();
		}
	}
	
	void PlayButtonSound()
	{
		if (clickSound == null)
			clickSound = GameObject.Find("Player(Clone)").GetComponentInChildren<AudioHandlerExtended>();
		
		if (clickSound != null)
			clickSound.Play();
	}
	
	public void PerformDown()
	{
		if (OnButtonDown != null)
		{
			OnButtonDown();
		}
	}
	
	public void PerformUp()
	{
		if (OnButtonUp != null)
		{
			OnButtonUp();
		}
	}
	
	public void Activate()
	{
		collider.enabled = true;
		renderer.enabled = true;
	}
	
	public void Deactivate()
	{
		if (hideOnClick)
			Hide();
		
		collider.enabled = false;
	}
	
	public void Hide()
	{
		collider.enabled = false;
		renderer.enabled = false;
	}
}
