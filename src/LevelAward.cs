public class LevelAward
{
private LevelAwardEnum award;

	public LevelAward( LevelAwardEnum awardLevel)
	{
		award = awardLevel;
	}
	
	
	public LevelAwardEnum AwardLevel
	{
		get
		{
			return award;		
		}
	}
	
	/// <summary>
	/// Compares enum order, so Gold is better than Silver, which is better than None.
	/// </summary>
	public bool IsBetterThan(LevelAward other)
	{
		return award > other.award;
	}

	public enum LevelAwardEnum
	{
		None,
		Silver,	//don't reorganise these.  The > operator is used to determine which value is better.  
		Gold,
	}
}
