// Stand-in for the Game Center plug-in (sign-in, scores, achievements and leaderboard; a service
// that is not rebuilt): calls are logged with Debug.Log, the best score reported to each
// leaderboard is kept for the run and shown when the leaderboard is asked for. Nothing connects.
using System.Collections.Generic;
using UnityEngine;

public enum GameCenterLeaderboardTimeScope { Today, Week, AllTime }

public static class GameCenterBinding
{
	static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

	public static void authenticateLocalPlayer()
	{
		Debug.Log("Game Center: sign-in asked");
	}

	public static void reportScore(long score, string leaderboardId)
	{
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
		Debug.Log("Game Center: score " + score + " reported to " + leaderboardId);
	}

	public static void reportAchievement(string identifier, float percentComplete)
	{
		Debug.Log("Game Center: achievement " + identifier + " " + percentComplete + "%");
	}

	public static void showLeaderboardWithTimeScope(GameCenterLeaderboardTimeScope timeScope)
	{
		Debug.Log("Game Center: leaderboard (" + timeScope + ")");
		foreach (KeyValuePair<string, long> entry in bestScores)
			Debug.Log("Game Center: " + entry.Key + " best " + entry.Value);
	}
}
