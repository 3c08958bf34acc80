/*
 * World-selection menu. Each WorldButton wires its button to pass its world prefab to
 * WorldMenu.OnWorldSelect. Selecting a world plays the exit animation and then spawns the chosen
 * prefab as the next menu. The back button plays the same animation and spawns the start menu.
 */
using UnityEngine;

[System.Serializable]
public class WorldButton
{
	public Button button;
	public GameObject worldObject;
	
	private WorldMenu worldMenu;
	
	public void Init(WorldMenu worldMenuObject)
	{
		worldMenu = worldMenuObject;
		button.OnButtonPressed += OnWorldButtonPressed;
	}
	
	private void OnWorldButtonPressed()
	{
		worldMenu.OnWorldSelect(worldObject);
	}
}

public class WorldMenu : Menu
{
	public Transform buttonRoot;
	public GameObject startMenuPrefab;
	public Button backButton;
	public WorldButton[] worldButtons;
	public Animation animationRoot;
	public AnimationClip exitAnimation;

	private GameObject worldSelected;
		
	void Awake()
	{
		backButton.OnButtonPressed += OnBackPressed;
		
		foreach(WorldButton worldButton in worldButtons)
		{
			worldButton.Init(this);
		}
	}
	
	private void OnBackPressed()
	{
		//End
		SpawnTransition(animationRoot, exitAnimation, OnExitAnimationDone);
	}
	
	public void OnWorldSelect(GameObject prefab)
	{
		// Index 1 is the second entry; choosing it only shows a rating prompt and returns without
		// a transition.
		if(prefab == worldButtons[1].worldObject)
		{
			GoogleAnalytics.World2();
			RateMe.askToRate("APP_STORE_ID", "Rate The Game", "Please rate our game", "Rate Now", "Remind me later", "Cancel");
			return;
		}
		else
		{
			GoogleAnalytics.World1();
		}
		
		// Stored because the spawn happens later, in the animation-done callback.
		worldSelected = prefab;
		
		//End
		SpawnTransition(animationRoot, exitAnimation, OnWorldSelectExitAnimationDone);
	}
	
	private void OnWorldSelectExitAnimationDone()
	{
		SpawnMenu(worldSelected);
	}
	
	private void OnExitAnimationDone()
	{
		SpawnMenu(startMenuPrefab);
	}
	
	public override void CloseMenu ()
	{
		Destroy(gameObject);
	}
}
