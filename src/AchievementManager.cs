/*
 * Turns end-of-level race results into one-time achievements. CheckEndOfLevel runs every check
 * against a RaceInfo, and each check that matches calls ReportAchievement. ReportAchievement reads
 * a per-achievement flag from the profile data, indexed by the enum's integer value. On a first
 * award it sets the flag, saves the profile and sends a string identifier to GameCenter. After
 * each new award it reports AllAchievements through the same path once every flag below it is set.
 */
using System;

public class AchievementManager
{
	/// <summary>
	/// Set only by the constructor; every report reads and writes its data, so it must not be null.
	/// </summary>
	private PlayerProfile profile = null;
	
	public AchievementManager(PlayerProfile _profile)
	{
		profile = _profile;
	}
		
	/// <summary>
	/// Each id with a case maps to its identifier; any other id yields "UNKNOWN ACHIEVEMENT", which
	/// would still be sent to GameCenter.
	/// </summary>
	private string AchievementIdToString(AchievementId id)
	{
		switch (id)
		{
		case AchievementId.AllAchievements:
			return "get_all_achievements";
			
		case AchievementId.CompleteLevel1:
			return "complete_lvl_1";
			
		case AchievementId.CompleteLevel5:
			return "complete_lvl_5";
			
		case AchievementId.CompleteLevel13:
			return "complete_lvl_13";
			
		case AchievementId.CompleteLevel25:
			return "complete_lvl_25";

		case AchievementId.CompleteLevel30:
			return "complete_lvl_30";

		case AchievementId.CompleteLevel32:
			return "complete_lvl_32";
		
		case AchievementId.GamePoint1000:
			return "get_1000_points";
			
		case AchievementId.GamePoint12000:
			return "get_12000_points";
			
		case AchievementId.GamePoint24000:
			return "get_24000_points";

		case AchievementId.GamePoint500000:
			return "get_500000_points";
			
		case AchievementId.GoldAward6:
			return "get_6_tablets";
			
		case AchievementId.GoldAward12:
			return "get_12_tablets";
			
		case AchievementId.GoldAward32:
			return "get_32_tablets";

		case AchievementId.GoldAward64:
			return "get_64_tablets";

		case AchievementId.Immortal32:
			return "immortal_32";
			
		case AchievementId.Jump180:
			return "180_degrees";
			
		case AchievementId.Jump360:
			return "360_degrees";
			
		case AchievementId.RubBelly:
			return "rub_belly";
			
		case AchievementId.StartTheGame:
			return "start_the_game";
			
		case AchievementId.ZeroBoosters:
			return "0_boosters";
			
		case AchievementId.ZeroNuggets:
			return "0_nuggets";
		}
		
		return "UNKNOWN ACHIEVEMENT";
	}
	
	public void ReportAchievement(AchievementId id)
	{
		// The enum's integer value indexes AchievementLookup directly, so the lookup needs an
		// entry for every id that can be reported.
		int index = (int)id;

		bool completedAlready = profile.Data.AchievementLookup[index];
		
		string description = AchievementIdToString(id);
		
		string logLine = string.Format("Achievement: '{0}' triggered", description);
		
		if (completedAlready)
			logLine += " - but was already awarded...";
		else
			logLine += " - *** this is the first time! ***";
		
		// A repeated trigger stops here, before any save or GameCenter call, so a check may fire
		// every level at no cost.
		if (completedAlready)
			return;

		// The flag is set and saved before the external report, so the award is kept even if
		// reporting has no effect.
		profile.Data.AchievementLookup[index] = true;
		profile.Save();
		
		string identifier = AchievementIdToString(id);
		GameCenter.ReportAchievement(identifier);

		// The recursion ends because the inner call sets the AllAchievements flag, which makes
		// this check return false on the way back.
		if (CompletedAllAchievementsExceptLast())
			ReportAchievement(AchievementId.AllAchievements);
	}
	
	private bool CompletedAllAchievementsExceptLast()
	{
		// Only ids whose value is below AllAchievements count toward completion. For example, if
		// AllAchievements were 21, indices 0 to 20 would all need to be true.
		int index = Convert.ToInt32(AchievementId.AllAchievements);
		
		// Once AllAchievements itself is awarded, this returns false so it is never reported
		// again.
		if (profile.Data.AchievementLookup[index]) return false;
		
		for(int i=0; i<index; i++)
		{
			if (profile.Data.AchievementLookup[i] == false) return false;
		}
		
		return true;
	}
	
	//#####################################################################
	// SCORE AND LEADERBOARD SUPPORT FUNCTIONS
	
	private void CheckGamePoints(RaceInfo data)
	{
		// Each comparison is strict and independent, so exactly 1000 points awards nothing. A race
		// with 30000 points reports 1000, 12000 and 24000 in one call, and the earlier ones return
		// early.
		if (data.GamePoints > 1000)
			ReportAchievement(AchievementId.GamePoint1000);
			
		if (data.GamePoints > 12000)
			ReportAchievement(AchievementId.GamePoint12000);
			
		if (data.GamePoints > 24000)
			ReportAchievement(AchievementId.GamePoint24000);
		
		if (data.GamePoints > 500000)
			ReportAchievement(AchievementId.GamePoint500000);
	}
	
	public void CheckEndOfLevel(RaceInfo raceInfo)
	{
		CheckZeroSpeedBoostAchievement(raceInfo);
		CheckZeroGoldAchievement(raceInfo);
		CheckLevelNumberAchievement(raceInfo);
		CheckNumberOfGoldAwards(raceInfo);
		CheckImmortal(raceInfo);
		CheckGamePoints(raceInfo);
	}
	
	private void CheckImmortal(RaceInfo raceInfo)
	{
		// Needs level 32 and a count of exactly 5, so a count of 6 does not award it.
		if (raceInfo.LevelIndex == 32 && raceInfo.NumberOfTimesCompletedWithoutDying == 5)
			ReportAchievement(AchievementId.Immortal32);
	}
	
	//Never pickup up a single bonus
	private void CheckZeroSpeedBoostAchievement(RaceInfo raceInfo)
	{
		if (raceInfo.NumberOfSpeedBoostPickedUp == 0)
			ReportAchievement(AchievementId.ZeroBoosters);
	}
	
	//Never pick up a single nugget
	private void CheckZeroGoldAchievement(RaceInfo raceInfo)
	{
		if (raceInfo.NumberOfGoldPickedUp == 0)
			ReportAchievement(AchievementId.ZeroNuggets);
	}
	
	private void CheckNumberOfGoldAwards(RaceInfo raceInfo)
	{
		int numberOfGoldAwards = raceInfo.NumberOfGoldAwards;
		// Counts must match exactly. Seven awards report nothing, and 12 reports GoldAward12 but
		// not GoldAward6.
		switch(numberOfGoldAwards)
		{
		case 6:
			ReportAchievement(AchievementId.GoldAward6);
			break;
		case 12:
			ReportAchievement(AchievementId.GoldAward12);
			break;
		case 32:
			ReportAchievement(AchievementId.GoldAward32);
			break;
		case 64:
			ReportAchievement(AchievementId.GoldAward64);
			break;
		}
	}
	
	private void CheckLevelNumberAchievement(RaceInfo raceInfo)
	{
		int levelIndex = raceInfo.LevelIndex;
		
		// Only these exact level indices award anything; completing level 2 reports nothing here.
		switch(levelIndex)
		{
			case 1:
				ReportAchievement(AchievementId.CompleteLevel1);
				break;
			case 5:
				ReportAchievement(AchievementId.CompleteLevel5);
				break;
			case 13:
				ReportAchievement(AchievementId.CompleteLevel13);
				break;
			case 25:
				ReportAchievement(AchievementId.CompleteLevel25);
			break;
			case 30:
				ReportAchievement(AchievementId.CompleteLevel30);
			break;
			case 32:
				ReportAchievement(AchievementId.CompleteLevel32);
			break;
		}	
	}
}
