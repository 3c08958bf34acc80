/// <summary>
/// Numbers achievements consecutively from zero in declaration order, so inserting a member shifts
/// the int value of every later one.
/// </summary>
public enum AchievementId : int
{
	StartTheGame = 0,
	ZeroBoosters,
	ZeroNuggets,
	Jump180,
	Jump360,
	Immortal32,
	RubBelly,
	CompleteLevel1,
	CompleteLevel5,
	CompleteLevel13,
	CompleteLevel25,
	CompleteLevel30,
	CompleteLevel32,
	GamePoint1000,
	GamePoint12000,
	GamePoint24000,
	GamePoint500000,
	GoldAward6,
	GoldAward12,
	GoldAward32,
	GoldAward64,
	AllAchievements,
}
