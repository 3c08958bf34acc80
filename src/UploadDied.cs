/*
 * Tags an UploadEvent as died, with the given level, cart values and profile.
 */
using UnityEngine;

public class UploadDied : UploadEvent 
{
	public UploadDied(LevelId level, CartLogic logic, PlayerProfileData profileData)
		: base("died", level, logic, profileData)
	{
	}
}
