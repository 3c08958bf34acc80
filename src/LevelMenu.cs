/*
 * Builds the level-select screen for one world, laying out a button per level across swipeable
 * pages and setting each button's medals and lock state from saved data. Only unlocked levels get
 * a LevelButton, so only those start a level load. Loading a level saves it as the last level,
 * which a later Start uses to open the swiper on that page.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMenu : Menu
{
	public Transform buttonRoot;
	public Button backButton;
	public GameObject mainMenuObject;
	public GameObject levelButtonToSpawn;
	public int numberOfLevels;
	public int startLevelId;
	public int levelsPerRow;
	public int rowsPerPage;
	public float buttonWidth;
	public float buttonHeight;
	public int pageWidth;
	public Transform startPosition;
	public GameObject levelLoaderPrefab;
	public int world;
    public SwipeArea swiper;		
	

	public Animation animationRoot;
	public AnimationClip exitAnimation;


	public List<LevelButton> levelButtons = new List<LevelButton>();
		
	void Start ()
	{
		// Restores full volume, which the pause menu sets to zero.
		AudioListener.volume = 1.0f;
		
		playerSettings.Data.LastWorld = world;
		playerSettings.Save();
		
		for(int i=0;i<numberOfLevels;++i)
		{
			// Buttons fill a page row by row: with 5 per row and 3 rows, i = 22 is on page 1 at
			// local index 7, row 1, column 2, giving x = 2 * buttonWidth + pageWidth and y =
			// -buttonHeight.
			int page = i / (rowsPerPage * levelsPerRow);
			float x = ((i%levelsPerRow) * buttonWidth) + (page * pageWidth);
			
			float y = -((i-( page*levelsPerRow*rowsPerPage))/levelsPerRow)*buttonHeight;
			
			GameObject levelButton = (GameObject)Instantiate(levelButtonToSpawn);
			levelButton.transform.parent = buttonRoot;
			Vector3 position = new Vector3(x, y, 0);
			levelButton.transform.localPosition = position;
			levelButton.transform.rotation = Quaternion.identity;
			
			LevelSelectButton lsButton = levelButton.GetComponentInChildren<LevelSelectButton>();
			
			int levelId = startLevelId+i;
			// Indexed by level id, so Levels must hold an entry for each level of this world.
			LevelData level = playerSettings.Data.Levels[levelId];
			
			if (levelId == playerSettings.Data.LastLevel) swiper.SelectPage (page);
			
			// LevelId is set before the award and unlock setters, which refresh the button and
			// read it to tell the story level.
			lsButton.LevelId = levelId;
			lsButton.LevelNumber = levelId;
			lsButton.ScoreAward = LevelAwardConverter.MedalTypeToAward(level.ScoreMedal);
			lsButton.BoostAward = LevelAwardConverter.MedalTypeToAward(level.BoostMedal);
			lsButton.Unlocked = level.Unlocked;
			
			
			
			
			lsButton.RefreshButtonAppearance();
			
			if(level.Unlocked)
			{
				Button button = levelButton.GetComponentInChildren<Button>();
				levelButtons.Add(new LevelButton(this, button, new LevelId(levelId)));
			}
		}
		
		backButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnBackPressed);
	}
	
	public void LoadLevel(LevelId level)	
	{
		playerSettings.Data.LastLevel = level.LevelIndex;
		playerSettings.Save();
		
		DisableInteraction();
		LevelLoader.LoadLevel(levelLoaderPrefab, level);
	}
	
	void OnBackPressed()
	{
		SpawnTransition(animationRoot, exitAnimation, OnExitAnimationDone);
	}
	
	void OnExitAnimationDone()
	{
		SpawnMenu(mainMenuObject);
	}
	
	public override void CloseMenu ()
	{
		Destroy(this.gameObject);
	}
}
