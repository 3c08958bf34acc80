/*
 * Has one method per lifecycle moment, and each one builds the matching UploadEvent subclass and
 * passes it to Upload. The object holds no state, so callers can create a fresh instance for every
 * event.
 */
using UnityEngine;

/// <summary>
/// Builds analytics events for game and app lifecycle moments; Upload logs each one as JSON, and
/// nothing leaves the device.
/// </summary>
public class UploadObject 
{
	public UploadObject ()
	{
	}
	
	public void QuitToFrontend(LevelId level, CartLogic logic, PlayerProfileData profileData)
	{
		UploadQuitToFrontend ev = new UploadQuitToFrontend(level, logic, profileData);
		Upload(ev);
	}
	
	public void Died(LevelId level, CartLogic logic, PlayerProfileData profileData)
	{
		UploadDied ev = new UploadDied(level, logic, profileData);
		Upload(ev);
	}
	
	public void LevelComplete(LevelId level, CartLogic logic, PlayerProfileData profileData)
	{
		UploadLevelComplete ev = new UploadLevelComplete(level, logic, profileData);
		Upload(ev);
	}
	
	public void LevelStart(LevelId level, CartLogic logic, PlayerProfileData profileData)
	{
		UploadLevelStart ev = new UploadLevelStart(level, logic, profileData);
		Upload(ev);
	}
	
	public void LevelRestart(LevelId level, CartLogic logic, PlayerProfileData profileData)
	{
		UploadLevelRestart ev = new UploadLevelRestart(level, logic, profileData);
		Upload(ev);
	}
	
	/// <summary>
	/// App lifecycle events take only the profile, because no level or cart is involved.
	/// </summary>
	public void ApplicationQuit(PlayerProfileData profileData)
	{
		UploadApplicationQuit ev = new UploadApplicationQuit(profileData);
		Upload(ev);
	}
	
	public void ApplicationResume(PlayerProfileData profileData)
	{
		UploadApplicationResume ev = new UploadApplicationResume(profileData);
		Upload(ev);
	}
	
	/// <summary>
	/// Converts through reflection over public properties, so any property added to UploadEvent
	/// appears in the output without further changes; string values that parse as numbers are
	/// written without quotes.
	/// </summary>
	void Upload(object o)
	{
		Debug.Log(ObjectToJson.ConvertObject(o));
	}
}
