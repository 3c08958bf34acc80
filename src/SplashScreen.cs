/*
 * On start, sets up TestFlight and Game Center, resets and saves the profile's last world to 0,
 * then asynchronously loads the next scene in build order.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public PlayerProfile playerSettings;
	
	void Start ()
	{
		TestFlightUnity.TakeOff("YOUR_TESTFLIGHT_TEAM_TOKEN");
		GameCenter.AuthenticateLocalPlayer();
		playerSettings.Data.LastWorld = 0;
		playerSettings.Save();
		Application.LoadLevelAsync(Application.loadedLevel + 1);
	}
}
