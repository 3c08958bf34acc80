/// <summary>
/// Maps between the level award and the stored medal type in both directions, Gold to Gold and
/// Silver to Silver, while any other value in either direction becomes None.
/// </summary>
public class LevelAwardConverter
{


	public static	LevelData.MedalType		AwardToMedalType(LevelAward award)
	{
		switch(award.AwardLevel)
		{
			case LevelAward.LevelAwardEnum.Gold:
				return LevelData.MedalType.Gold;
			case LevelAward.LevelAwardEnum.Silver:
				return LevelData.MedalType.Silver;
			default:
				return LevelData.MedalType.None;
		}
	}
	
	public static	LevelAward		MedalTypeToAward(LevelData.MedalType type)
	{
		switch(type)
		{
			case LevelData.MedalType.Gold:
				return new LevelAward(LevelAward.LevelAwardEnum.Gold);
			case LevelData.MedalType.Silver:
				return new LevelAward(LevelAward.LevelAwardEnum.Silver);
			default:
				return new LevelAward(LevelAward.LevelAwardEnum.None);
		}
	}
}
