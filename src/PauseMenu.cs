/*
 * Pause screen for a running race: it mutes audio on open and restores full volume in CloseMenu.
 * Play resumes and restart restarts the race after closing the menu; the menu button quits the
 * race and loads the front end. The two control buttons save the chosen control method, then open
 * the matching help screen, hand it the race logic and close the pause menu.
 */
using UnityEngine;

public class PauseMenu : Menu
{
	public Button restartButton;
	public Button playButton;
	public Button menuButton;
	public Button controlDirectionalPad;
	public Button controlTouch;
	public TextMesh levelNameText;
	public GameObject helpScreenPrefab;
	public GameObject directionalPadHelpScreenPrefab;
	public GameObject touchHelpScreenPrefab;
	public GameObject levelLoaderPrefab;
	
	void Start ()
	{
		AudioListener.volume = 0.0f;
		
		restartButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnRestartPressed);
		playButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnPlayPressed);
		menuButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnMenuPressed);
		controlDirectionalPad.OnButtonPressed += new Button.ButtonPressedDelegate(OnControlDirectionalPad);
		controlTouch.OnButtonPressed += new Button.ButtonPressedDelegate(OnControlTouch);
		
		levelNameText.text = LevelNameText.ToString(logic.LevelId);
	}

	void OnControlDirectionalPad()
	{
		GoogleAnalytics.ButtonControls();
		// Saved before the help screen opens, so the stored method already matches the help shown.
		playerSettings.Data.ControlMethod = PlayerProfileData.ControlMethodType.DirectionalPad;
		playerSettings.Save();
		
		ShowHelpScreens(directionalPadHelpScreenPrefab);
	}
	
	void ShowHelpScreens (GameObject helpScreen)
	{
		GameObject fullScreenHelper = Instantiate(helpScreen) as GameObject;
		fullScreenHelper.GetComponent<HelpScreen>().SetRaceLogic(logic);
		
		CloseMenu();
	}

	void OnControlTouch()
	{
		GoogleAnalytics.TouchControls();
		playerSettings.Data.ControlMethod = PlayerProfileData.ControlMethodType.Touch;
		playerSettings.Save();
		
		ShowHelpScreens(touchHelpScreenPrefab);
	}

	void OnRestartPressed ()
	{
		CloseMenu();
		logic.Restart();
	}

	void OnPlayPressed ()
	{
		CloseMenu();
		logic.Resume();
	}

	void OnHelpPressed ()
	{
		GameObject fullScreenHelper = Instantiate(helpScreenPrefab) as GameObject;
		fullScreenHelper.GetComponent<HelpScreen>().SetRaceLogic(logic);
		CloseMenu();
	}
	
	void OnMenuPressed ()
	{
		DisableInteraction();
		logic.Quit();
		LevelLoader.LoadFrontend(levelLoaderPrefab);
	}
	
	public override void CloseMenu ()
	{
		// Every close path through here ends the mute set in Start.
		AudioListener.volume = 1f;
		Destroy(this.gameObject);
	}
}
