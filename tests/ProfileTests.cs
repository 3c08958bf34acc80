/*
 * Checks that profile data saved by one PlayerProfile is what a later one reads back, and that
 * awards are reported once and complete the full set. Both tests build components on fresh objects
 * and start no scene.
 */
using UnityEngine;
using Xunit;

public class ProfileTests : Play
{
	[Fact]
	public void SavedProfileIsReadBackWithTheFirstLevelUnlocked()
	{
		PlayerProfile first = new GameObject("First").AddComponent<PlayerProfile>();
		Assert.True(first.Data.Levels[0].Unlocked);
		first.Data.GamePoints = 4200;
		first.Data.ControlMethod = PlayerProfileData.ControlMethodType.DirectionalPad;
		first.Data.Levels[3].ScoreMedal = LevelData.MedalType.Silver;
		// Level 0 is locked before saving, yet the second profile finds it unlocked, so reading
		// back unlocks the first level again.
		first.Data.Levels[0].Unlocked = false;
		first.Save();

		PlayerProfile second = new GameObject("Second").AddComponent<PlayerProfile>();
		Assert.Equal(4200, second.Data.GamePoints);
		Assert.Equal(PlayerProfileData.ControlMethodType.DirectionalPad, second.Data.ControlMethod);
		Assert.Equal(LevelData.MedalType.Silver, second.Data.Levels[3].ScoreMedal);
		Assert.True(second.Data.Levels[0].Unlocked);
	}

	[Fact]
	public void AnAwardIsReportedOnceAndTheLastMissingOneBringsAll()
	{
		PlayerProfile profile = new GameObject("Profile").AddComponent<PlayerProfile>();
		AchievementManager achievements = new AchievementManager(profile);
		achievements.ReportAchievement(AchievementId.RubBelly);
		achievements.ReportAchievement(AchievementId.RubBelly);
		Assert.Equal(1, Count("achievement rub_belly"));
		// A new manager over a new profile, as the next scene would make, logs nothing more, so a
		// report outlives the manager and profile that made it.
		new AchievementManager(new GameObject("Next scene").AddComponent<PlayerProfile>()).ReportAchievement(AchievementId.RubBelly);
		Assert.Equal(1, Count("achievement rub_belly"));
		Assert.False(Logged("get_all_achievements"));

		// AllAchievements is both the loop bound and its own slot in the lookup, set once Jump360
		// fills the rest.
		for (int i = 0; i < (int)AchievementId.AllAchievements; i++)
			if (i != (int)AchievementId.Jump360)
				profile.Data.AchievementLookup[i] = true;
		achievements.ReportAchievement(AchievementId.Jump360);
		Assert.Equal(1, Count("achievement get_all_achievements"));
		Assert.True(profile.Data.AchievementLookup[(int)AchievementId.AllAchievements]);
	}
}
