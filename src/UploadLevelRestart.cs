/*
 * Tags an UploadEvent as level_restart, with the given level, cart values and profile.
 */
using UnityEngine;

public class UploadLevelRestart : UploadEvent 
{
	public UploadLevelRestart(LevelId level, CartLogic logic, PlayerProfileData profileData)
		: base("level_restart", level, logic, profileData)
	{
	}
}
