/*
 * Wraps Google analytics logging with fixed page names for game start, world and control-scheme
 * selection, and level start, restart, completion and death. It also logs per-level gold and boost
 * events. Each page view goes through FormatPageString, which returns the name unchanged.
 */
using UnityEngine;

public static class GoogleAnalytics
{
	static string FormatPageString(string pPage)
	{
		return pPage;
	}

	static void LogPageView(string pPage)
	{
		Google.analytics.logPageView(FormatPageString(pPage));
	}

	public static void Start()
	{
		LogPageView("Start");
	}
	public static void World1()
	{
		LogPageView("World1_Clicked");
	}
	public static void World2()
	{
		LogPageView("World2_Clicked");
	}
	public static void LevelStart(int pLevelId)
	{
		// The level id is concatenated into the page name, so level 3 logs "Level3_Start".
		LogPageView("Level" + pLevelId + "_Start");
	}
	public static void LevelRestart(int pLevelId)
	{
		LogPageView("Level" + pLevelId + "_Restart");
	}
	public static void LevelComplete(int pLevelId)
	{
		LogPageView("Level" + pLevelId + "_Complete");
	}
	public static void LevelFail(int pLevelId)
	{
		LogPageView("Level" + pLevelId + "_Death");
	}
	
	//Touch/Button tracking
	public static void TouchControls()
	{
		LogPageView("TouchControls_Clicked");
	}
	public static void ButtonControls()
	{
		LogPageView("ButtonControls_Clicked");
	}
	
	//Event tracking
	public static void LevelGold(int pLevelId, int pAmount)
	{
		// The level id forms the first string, for example "Level3", and the gold amount is passed
		// as the final argument.
		Google.analytics.logEvent("Level" + pLevelId, "Level", "Summary", "Gold", pAmount);
	}
	public static void LevelBoosts(int pLevelId, int pAmount)
	{
		Google.analytics.logEvent("Level" + pLevelId, "Level", "Summary", "Boosts", pAmount);
	}
}
