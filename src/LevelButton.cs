/*
 * Binds one menu button to one level id, so a press asks the level menu to load that level.
 */
using UnityEngine;

public class LevelButton
{
	Button button;
	LevelId level;
	LevelMenu menu;
	
	public LevelButton (LevelMenu _menu, Button _button, LevelId levelId)
	{
		level = levelId;
		button = _button;
		menu = _menu;
		button.OnButtonPressed += new Button.ButtonPressedDelegate(OnLevelButtonPressed);
	}
	
	void OnLevelButtonPressed ()
	{
		menu.LoadLevel(level);
	}	
}
