/*
 * Tags an UploadEvent as level_complete, with the given level, cart values and profile.
 */
using UnityEngine;

public class UploadLevelComplete : UploadEvent 
{
	public UploadLevelComplete(LevelId level, CartLogic logic, PlayerProfileData profileData)
		: base("level_complete", level, logic, profileData)
	{
	}
}
