/// <summary>
/// Groups one race's pickup counts, level index, award counts and points into a plain value type.
/// </summary>
public struct RaceInfo
{
	public int NumberOfGoldPickedUp;
	public int NumberOfSpeedBoostPickedUp;
	public int LevelIndex;
	public int NumberOfGoldAwards;
	public int NumberOfTimesCompletedWithoutDying;
	
	public long GamePoints; 
}
