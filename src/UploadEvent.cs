/*
 * Captures one analytics record: device identity, event type, level index and control method, plus
 * the cart's gold, boosts and position when a cart is given. Its public properties are what
 * ObjectToJson writes out.
 */
using UnityEngine;

public class UploadEvent 
{
	public UploadEvent (string eventType, LevelId levelId, CartLogic logic, PlayerProfileData profileData)
	{
		unique_id = SystemInfo.deviceUniqueIdentifier;
		device_name = SystemInfo.deviceName;
		device_model = SystemInfo.deviceModel;
		bundle_version = BundleVersion.BundleVersionString;
		
		type = eventType;
		if (levelId != null) {
			level = levelId.LevelIndex;
		} else {
			// -1 marks events that are not tied to a level, such as app pause and resume.
			level = -1;
		}
		
		control_method = profileData.ControlMethod.ToString();
		
		// Without a cart, the score, boost and position properties keep their default value of
		// zero.
		if (logic != null)
		{
			score = logic.NumberOfGold;
			speed_boosts = logic.NumberOfSpeedBoost;
			level_position = logic.Progress.Z;
		}
	}
	
	public int score { get; set; }
	
	public int speed_boosts { get; set; }
	
	public string device_name { get; set; }
	
	public string device_model { get; set; }
	
	public string unique_id { get; set; }
	
	public string type { get; set; }
	
	public int level { get; set; }
	
	public float level_position { get; set; }
	
	public string control_method { get; set; }
	
	public string bundle_version { get; set; }
}
