/*
 * Identifies a level by its index in a fixed table of scene names. It can map the loaded scene
 * back to an index and step forward to the next scene. Past the last entry, NextLevel returns a
 * FrontendLevelId in place of a plain index.
 */
using UnityEngine;
using System;

public class LevelId
{	
	protected int levelIndex;
	
	public LevelId (int id)
	{
		levelIndex = id;
	}
	
	
	static string[] levelNames = new string[]{
		"Level0",
		"Level1",
		"Level2",
		"Level3",
		"Level4",
		"Level5",
		"Level6",
		"Level7",
		"Level8",
		"Level9",
		"Level10",
		"Level11",
		"Level12",
		"Level13",
		"Level14",
		"Level15",
		"Level16",
		"Level17",
		"Level18",
		"Level19",
		"Level20",
		"Level21",
		"Level22",
		"Level23",
		"Level24",
		"Level25",
		"Level26",
		"Level27",
		"Level28",
		"Level29",
		"Level30",
		"Level31",
		"Level32",
		"Ending"
	};
	
	/// <summary>
	/// A scene name that is not in the table makes IndexOf return -1, so the result is a LevelId
	/// with index -1.
	/// </summary>
	public static LevelId DetectLoadedLevel()
	{
		string name = Application.loadedLevelName;
		int id = Array.IndexOf(levelNames, name);
		LevelId levelId = new LevelId(id);
		return levelId;
	}
	
	public override string ToString ()
	{
		return "LevelId(" + levelIndex + ")";
	}
	
	public LevelId NextLevel()
	{
		// With 34 names the last index is 33, the Ending scene, so index 32 advances to 33 and
		// index 33 leaves the level table.
		if (levelIndex == levelNames.Length - 1)
		{
			return new FrontendLevelId();
		}
		
		LevelId nextLevel = new LevelId(levelIndex + 1);
		return nextLevel;
	}
	
	public virtual string SceneName
	{
		get
		{
			return levelNames[levelIndex];
		}
	}
	
	public int LevelIndex
	{
		get
		{
			return levelIndex;
		}
	}
}
