/*
 * Tags an UploadEvent as quit_to_frontend, with the given level, cart values and profile.
 */
using UnityEngine;

public class UploadQuitToFrontend : UploadEvent 
{
	public UploadQuitToFrontend(LevelId level, CartLogic logic, PlayerProfileData profileData)
		: base("quit_to_frontend", level, logic, profileData)
	{
	}
}
