/*
 * Opens the front-end menu prefab indexed by the last world played, and gives it the profile and
 * this object's child menu input.
 */
using UnityEngine;

public class PlayerUi : MonoBehaviour 
{
	public GameObject[] menuObjects;
	public PlayerProfile playerSettings;
	
	public void ShowFrontEnd()
	{
		// LastWorld must be a valid index into menuObjects.
		int world = playerSettings.Data.LastWorld;
		
		GameObject mainMenu = Instantiate(menuObjects[world]) as GameObject;
		Menu comp = mainMenu.GetComponentInChildren<Menu>();
		comp.SetPlayerSettings(playerSettings);
		comp.SetMenuInput(GetComponentInChildren<MenuInput>());
	}
}
