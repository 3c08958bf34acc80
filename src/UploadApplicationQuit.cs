/*
 * An application_quit event with no level or cart, so level is -1 and the cart fields stay zero.
 */
using UnityEngine;

public class UploadApplicationQuit : UploadEvent 
{
	public UploadApplicationQuit(PlayerProfileData profileData)
		: base("application_quit", null, null, profileData)
	{
		
	}
}
