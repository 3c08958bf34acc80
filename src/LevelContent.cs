/*
 * A menu that passes the shared touch input to its pipe input and race logic, and the player
 * profile to its race logic, after the base menu handles them.
 */
using UnityEngine;

public class LevelContent : Menu
{
	public PipeInput pipeInput;
	public RaceLogic raceLogic;
	
	public override void SetMenuInput (MenuInput input)
	{
		base.SetMenuInput (input);
		pipeInput.touchInput = menuInput;
		raceLogic.touchInput = menuInput;
	}
	
	public override void SetPlayerSettings(PlayerProfile playerSettings)
	{
		base.SetPlayerSettings(playerSettings);
		raceLogic.playerSettings = playerSettings;
	}
	
	public override void CloseMenu ()
	{

	}
}
