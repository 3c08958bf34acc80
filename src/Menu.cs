/*
 * Base class for menus. It holds the race logic, the player profile and the menu input, and it
 * passes the profile and input on when it replaces itself with another menu. SpawnTransition
 * starts a clip and Update polls it each frame, then calls the stored delegate once the clip stops
 * playing.
 */
using UnityEngine;

public abstract class Menu : MonoBehaviour
{
	protected RaceLogic logic;
	protected PlayerProfile playerSettings;
	protected MenuInput menuInput;
	
	public void SetRaceLogic(RaceLogic raceLogic)
	{
		logic = raceLogic;
	}
	
	public abstract void CloseMenu();
	
	protected void DisableInteraction()
	{
		if (menuInput)
		{
			menuInput.DisableInteraction();
		}
	}
	
	public virtual void SetMenuInput(MenuInput input)
	{
		menuInput = input;
		
		if (menuInput)
		{
			menuInput.EnableInteraction();
		}
	}
	
	public virtual void SetPlayerSettings(PlayerProfile settings)
	{
		playerSettings = settings;
	}
	
	/// <summary>
	/// Closes this menu first, then expects the new prefab to contain a Menu among its children;
	/// the race logic is not passed on.
	/// </summary>
	public void SpawnMenu(GameObject menuObject)
	{
		CloseMenu();
		GameObject menu = Instantiate(menuObject) as GameObject;
		Menu menuComponent = menu.GetComponentInChildren<Menu>();
		menuComponent.SetPlayerSettings(playerSettings);
		menuComponent.SetMenuInput(menuInput);
	}
	
	public delegate void TransitionDoneDelegate();
	
	Animation waitingForAnimation;
	TransitionDoneDelegate waitingForAnimationDelegate;
	/// <summary>
	/// Only one transition is tracked, so a second call before the first one ends replaces both the
	/// animation and the delegate.
	/// </summary>
	public void SpawnTransition(Animation anim, AnimationClip clip, TransitionDoneDelegate d)
	{
		waitingForAnimation = anim;
		anim.Play(clip.name);
		waitingForAnimationDelegate = d;
		BroadcastMessage("OnTransitionOut", SendMessageOptions.DontRequireReceiver);
	}
	
	void Update()
	{
		if (waitingForAnimation != null)
		{
			if (!waitingForAnimation.isPlaying)
			{
				// Cleared before the call, so a delegate that starts a new transition keeps it.
				waitingForAnimation = null;
				waitingForAnimationDelegate();
			}
		}
	}
}
