/*
 * Defines the save data that XmlSerializer writes and reads: per-level medals and unlock state,
 * plus profile-wide progress, control choice, points and achievement flags.
 */
using UnityEngine;
using System.Xml.Serialization;

public class LevelData
{
	public enum MedalType { None, Silver, Gold };
	
	public MedalType BoostMedal;
	public MedalType ScoreMedal;
	public bool Mithril;
	public bool Unlocked;
	
	public int NumberOfTimesCompletedWithoutDying;
}

public class PlayerProfileData
{	
	public int LastWorld;
	public int LastLevel;
	
	public int LastVersionPlayed;
	
	public enum ControlMethodType {Touch, DirectionalPad};
	public ControlMethodType ControlMethod;
	
	public long GamePoints;
	
	/// <summary>
	/// Fixed at 256 entries, and the constructor fills every slot, so on a freshly built profile a
	/// lookup by level index never returns null.
	/// </summary>
	[XmlArray("Levels")]
	[XmlArrayItem("LevelData")]
	public LevelData[] Levels = new LevelData[256];
	
	[XmlArray("AchievementIds")]
	[XmlArrayItem("bool")]
	public bool[] AchievementLookup = new bool[256];
	
	public PlayerProfileData()
	{
		for (int levelIdx = 0; levelIdx < Levels.Length; ++levelIdx)
		{
			Levels[levelIdx] = new LevelData();
		}
	}
}
