/*
 * Spawns the player prefab at scene start and tells its PlayerUi to show the front end.
 */
using UnityEngine;

public class MenuFrontend : MonoBehaviour
{
	public GameObject player;
	
	void Start ()
	{
		GameObject playerInstance = Instantiate(player) as GameObject;
		PlayerUi ui = playerInstance.GetComponentInChildren<PlayerUi>();
		ui.ShowFrontEnd();	
	}
}
