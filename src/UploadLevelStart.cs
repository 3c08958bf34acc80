/*
 * Tags an UploadEvent as level_start, with the given level, cart values and profile.
 */
using UnityEngine;

public class UploadLevelStart : UploadEvent 
{
	public UploadLevelStart(LevelId level, CartLogic logic, PlayerProfileData profileData)
		: base("level_start", level, logic, profileData)
	{
	}
}
