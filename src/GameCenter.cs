using UnityEngine;

public class GameCenter
{
	public static void AuthenticateLocalPlayer()
	{
		#if USE_GAME_CENTER
		GameCenterBinding.authenticateLocalPlayer();
		#endif
	}

	public static void ShowLeaderboard()
	{
		#if USE_GAME_CENTER
		GameCenterBinding.showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope.AllTime);
		#endif
	}
	
	public static void ReportScore(long score, string leaderboard)
	{
		#if USE_GAME_CENTER
		GameCenterBinding.reportScore(score, leaderboard);
		#endif
	}
	
	public static void ReportAchievement(string identifier)
	{
		#if USE_GAME_CENTER
		GameCenterBinding.reportAchievement(identifier, 100.0f);
        #endif
	}
}
