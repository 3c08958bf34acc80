using UnityEngine;

/// <summary>
/// Spawns the player and level content, then hands each menu in the content the profile, race logic
/// and input.
/// </summary>
public class Level : MonoBehaviour
{
	public GameObject levelContent;		// levelContent
	public GameObject player; 			// player to Instantiate
	
	void Awake()
	{
				// created Player Instance
		GameObject playerInstance = GameObject.Instantiate(player) as GameObject;
		
		PlayerProfile profile = playerInstance.GetComponentInChildren<PlayerProfile>();
					
		MenuInput input = playerInstance.GetComponentInChildren<MenuInput>();

		// The player is created first, so its profile and input exist before the menus receive
		// them.
		GameObject levelContentInstance = GameObject.Instantiate(levelContent) as GameObject;
		
		//Assign Logic based on the content
		RaceLogic raceLogic = levelContentInstance.GetComponentInChildren<RaceLogic>();

		//Assign Profiles and Logic to all menus
		Menu[] menus = levelContentInstance.GetComponentsInChildren<Menu>();
		foreach(Menu menu in menus)
		{
			menu.SetPlayerSettings(profile);
			menu.SetRaceLogic(raceLogic);
			menu.SetMenuInput(input);
		}
	}
}
