/*
 * Title menu. Pressing start reports an achievement and plays the logo exit animation, then spawns
 * the main menu. Pressing leaderboard opens the GameCenter leaderboard. Start shows the saved game
 * points.
 */
using UnityEngine;

public class StartScreenMenu : Menu
{
	public Button startButton;
	public Button leaderboardButton;
	public GameObject mainMenuObject;
	public AnimationClip slideInAnimation;
	public Animation logoAnimation;
	public AnimationClip logoExitAnimation;
	public LevelCompleteGamePointsText gamePoints;
	
	void Start()
	{
		startButton.OnButtonPressed += OnStartPressed;
		leaderboardButton.OnButtonPressed += OnLeaderboardPressed;
		
		gamePoints.SetScore(new GamePoints(playerSettings.Data.GamePoints));
	}
	
	private void OnStartPressed()
	{		
		SpawnTransition(logoAnimation, logoExitAnimation, OnLogoExitDone);
		
		//GameCenter
		GameCenter.ReportAchievement ("start_the_game");
	}
	
	private void OnLeaderboardPressed()
	{
		GameCenter.ShowLeaderboard ();
	}
	
	private void OnLogoExitDone()
	{
		SpawnMenu(mainMenuObject);
	}
	
	/// <summary>
	/// Closing destroys this whole menu object.
	/// </summary>
	public override void CloseMenu ()
	{
		Destroy(gameObject);
	}
}
