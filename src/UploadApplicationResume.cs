/*
 * An application_resume event with no level or cart, so level is -1 and the cart fields stay zero.
 */
using UnityEngine;

public class UploadApplicationResume : UploadEvent 
{
	public UploadApplicationResume(PlayerProfileData profileData)
		: base("application_resume", null, null, profileData)
	{
		
	}
}
