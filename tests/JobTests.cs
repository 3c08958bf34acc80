/*
 * Plays the game from end to end through the Play base class. Each test may first seed the saved
 * profile with Saved, then calls Start with no scene or a named one. It drives play with text
 * commands such as wait, tap, drag, twotap and hold, and checks the loaded scene, on-screen text,
 * live components, the saved profile and the log.
 */
using UnityEngine;
using Xunit;

/// <summary>One short test a job, played through the start's scenes and commands.</summary>
public class JobTests : Play
{
	[Fact]
	public void LaunchLoadsTheMenuWithTheSavedGamePoints()
	{
		Saved(data => { data.GamePoints = 1234; data.LastWorld = 1; });
		Start();
		Run("wait:1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("1234 Points", Text("GamePoints"));
		Assert.True(Logged("Game Center: sign-in asked"));
	}

	[Fact]
	public void StartScreenOpensTheWorldMenuShowsTheLeaderboardAndComesBack()
	{
		Start();
		Run("wait:1", "tap:LeaderboardButton");
		Assert.True(Logged("Game Center: leaderboard"));
		Run("tap:StartButton");
		// Right after the tap the menu's animation is playing and the menu still exists; one
		// second later it is gone.
		Assert.True(One<StartScreenMenu>().GetComponentInChildren<Animation>().isPlaying);
		Run("wait:1");
		Assert.Null(One<StartScreenMenu>());
		Assert.True(Logged("achievement start_the_game"));
		Run("tap:BackButton", "wait:1");
		Assert.Null(One<WorldMenu>());
		Assert.NotNull(Find("StartButton"));
	}

	[Fact]
	public void WorldOneOpensTheLevelMenuAndWorldTwoAsksForARating()
	{
		Start();
		// World 2 keeps the WorldMenu open and logs the rating prompt, while World 1 replaces it
		// with the LevelMenu.
		Run("wait:1", "tap:StartButton", "wait:1", "tap:World2Button", "wait:1");
		Assert.True(Logged("Rating prompt"));
		Assert.NotNull(One<WorldMenu>());
		Run("tap:World1Button", "wait:1");
		Assert.Null(One<WorldMenu>());
		Assert.NotNull(One<LevelMenu>());
	}

	[Fact]
	public void LevelSelectFollowsTheProfileAndLoadsAnUnlockedLevel()
	{
		Saved(data =>
		{
			data.Levels[1].Unlocked = true;
			data.Levels[1].ScoreMedal = LevelData.MedalType.Gold;
			data.Levels[1].BoostMedal = LevelData.MedalType.Silver;
		});
		Start();
		Run("wait:1", "tap:StartButton", "wait:1", "tap:World1Button", "wait:1");
		// LevelButton@0 is the story entry, showing Story and no Number. @1 shows the medals
		// seeded above, and @2 stays locked because only level 1 was unlocked.
		GameObject story = Find("LevelButton@0"), one = Find("LevelButton@1"), two = Find("LevelButton@2");
		Assert.True(Shown(story, "Story"));
		Assert.False(Shown(story, "Number"));
		Assert.True(Shown(one, "Unlocked"));
		Assert.True(Shown(one, "ScoreGoldMedal"));
		Assert.True(Shown(one, "BoostSilverMedal"));
		Assert.False(Shown(one, "BoostGoldMedal"));
		Assert.True(Shown(two, "Locked"));

		Run("drag:900,150:300,150:0.2", "wait:2");
		// Screen.width is 1024 in the stub, so a 600-pixel swipe to the left settles the scroll
		// root one full page away, at -1024; precision 0 compares the rounded values.
		Assert.Equal(-1024, One<SwipeArea>().scrollRoot.localPosition.x, 0);
		// Dragging back returns to the first page, and tapping the locked LevelButton@2 leaves the
		// Menu scene loaded.
		Run("drag:300,150:900,150:0.2", "wait:2", "tap:LevelButton@2", "wait:1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Run("tap:LevelButton@1", "tap:LevelButton@0", "wait:1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(1, Saved().LastLevel);
	}

	[Fact]
	public void StoryAdvancesPerTapAndUnlocksTheFirstLevel()
	{
		Start("Level0");
		Run("wait:0.1");
		// The bracketed part names the page shown on StorySurface, so one tap moves it from Page1
		// to Page2.
		Assert.Contains("Gallery/StorySurface [Story/Page1]", Host.Screen());
		Run("tap:StorySurface");
		Assert.Contains("Gallery/StorySurface [Story/Page2]", Host.Screen());
		Run("tap:StorySurface", "tap:StorySurface", "wait:1");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.True(Saved().Levels[1].Unlocked);
	}

	[Fact]
	public void RacePicksUpTurnsJumpsAndChangesGravityAndCamera()
	{
		Start("Level1");
		Run("wait:2.7");
		// By 2.7 seconds all 11 gold pickups and one of the level's two boosts are counted,
		// matching the 11/11 and 02/02 shown at completion.
		Assert.Equal("11", Text("GoldText"));
		Assert.Equal("1", Text("BoostText"));
		Assert.True(One<CameraFovEffect>().boostAnimationObject["BoostIn"].enabled);

		// A 30-pixel rightward drag turns the pipe off angle 0. The same drag back, plus half a
		// second, returns it to 0 within three decimals, by which time the second boost is
		// counted.
		Run("drag:200,200:230,200:0.1");
		Assert.NotEqual(0, PipeControl.instance.LogicalAngle.Radians);
		Run("drag:230,200:200,200:0.1", "wait:0.5");
		Assert.Equal(0, PipeControl.instance.LogicalAngle.Radians, 3);
		Assert.Equal("2", Text("BoostText"));

		CartLogic cart = One<CartLogic>();
		Run("twotap:600,300", "wait:0.4");
		// A two-finger tap lifts the cart from about -5 to above -3 within 0.4 seconds, and it is
		// back near -5 a second later.
		Assert.True(cart.transform.position.y > -3);
		Run("wait:1");
		Assert.Equal(-5, cart.transform.position.y, 1);

		// Three seconds on the cart sits near 5, and four seconds after that near -5 again, each
		// checked to one decimal.
		Run("wait:3");
		Assert.Equal(5, cart.transform.position.y, 1);
		Run("wait:4");
		Assert.Equal(-5, cart.transform.position.y, 1);
		Run("wait:1.5");
		// With the camera sideways and the pipe paused, a drag that starts and ends on one point
		// lifts the cart above -4. Both states clear 2.2 seconds later.
		Assert.True(One<FollowCamera>().IsSideways);
		Assert.True(PipeControl.instance.IsPaused);
		Run("drag:600,300:600,300:0.03", "wait:0.3");
		Assert.True(cart.transform.position.y > -4);
		Run("wait:2.2");
		Assert.False(One<FollowCamera>().IsSideways);
		Assert.False(PipeControl.instance.IsPaused);
	}

	[Fact]
	public void DeathShowsTheCountsAndRestartBringsANewCartAndThePickupsBack()
	{
		Saved(data => data.Levels[1].NumberOfTimesCompletedWithoutDying = 2);
		Start("Level1");
		Run("wait:1");
		CartLogic cart = One<CartLogic>();
		string gold = Text("GoldText");
		// After a 300-pixel drag the cart falls below -9. That resets the seeded 2 clean
		// completions to 0, and the score logged is the gold count read before the drag.
		Run("drag:200,200:500,200:0.2", "wait:1");
		Assert.True(cart.transform.position.y < -9);
		Assert.Equal(0, Saved().Levels[1].NumberOfTimesCompletedWithoutDying);
		Assert.True(Logged("\"score\": " + gold + " ,  \"speed_boosts\": 0"));
		Assert.True(Logged("\"type\": \"died\""));
		Run("wait:1.5");
		Assert.True(Logged("Analytics page view: Level1_Death"));
		Assert.Equal(gold, One<GameOverMenu>().scoreText.text);
		Assert.Equal("0", One<GameOverMenu>().boostText.text);
		Assert.False(Find("Gold0").GetComponent<Renderer>().enabled);

		// Restart brings a new CartLogic, shows Gold0 again and zeroes the gold text and pipe
		// angle. Gold counts up again after 1.5 seconds.
		Run("tap:RestartButton", "wait:0.1");
		Assert.NotSame(cart, One<CartLogic>());
		Assert.Equal(-5, One<CartLogic>().transform.position.y, 1);
		Assert.True(Find("Gold0").GetComponent<Renderer>().enabled);
		Assert.Equal("0", Text("GoldText"));
		Assert.Equal(0, PipeControl.instance.LogicalAngle.Radians);
		Run("wait:1.5");
		Assert.Null(One<GameOverMenu>());
		Assert.NotEqual("0", Text("GoldText"));
	}

	[Fact]
	public void LevelCompleteAwardsMedalsAndPointsUnlocksAndLoadsTheNextLevel()
	{
		Saved(data => data.GamePoints = 50);
		Start("Level1");
		Run("wait:20.6");
		PlayerProfileData saved = Saved();
		Assert.Equal(LevelData.MedalType.Gold, saved.Levels[1].ScoreMedal);
		Assert.Equal(LevelData.MedalType.Gold, saved.Levels[1].BoostMedal);
		Assert.True(saved.Levels[2].Unlocked);
		Assert.Equal(1, saved.Levels[1].NumberOfTimesCompletedWithoutDying);
		// (11 gold + 2 boosts) * 100 points, times level 1's multiplier of 1.5.
		Assert.Equal(50 + 1950, saved.GamePoints);
		// The saved total is already 2000, but the shown text still reads the old 50 until six
		// more seconds have passed.
		Assert.Equal("50 Points", Text("GamePoints"));
		Assert.True(Logged("achievement complete_lvl_1"));
		Assert.True(Logged("Analytics event: Level1 Level Summary Gold 11"));

		Run("wait:6");
		Assert.Equal("2000 Points", Text("GamePoints"));
		Assert.Equal("11/11", One<LevelCompleteMenu>().goldText.textMesh.text);
		Assert.Equal("02/02", One<LevelCompleteMenu>().speedBoostText.textMesh.text);
		Assert.NotNull(Find("ScoreGoldMedal"));
		Assert.NotNull(Find("BoostGoldMedal"));
		Assert.NotNull(Find("BoostMedalDust"));
		Assert.NotNull(Find("Hand"));

		Run("tap:NextLevelButton", "wait:1");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void PauseFreezesResumesRestartsChangesControlAndQuits()
	{
		Saved(data => data.Levels[1].NumberOfTimesCompletedWithoutDying = 3);
		Start("Level1");
		Run("wait:0.5", "tap:PauseButton", "wait:0.1");
		// A timeScale of 0 makes every later Time.deltaTime 0 in the stub, so the cart's z must
		// stay exactly equal over the next second.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, AudioListener.volume);
		float z = One<CartLogic>().transform.position.z;
		Run("wait:1");
		Assert.Equal(z, One<CartLogic>().transform.position.z);

		Run("tap:PlayButton", "wait:0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
		Assert.True(One<CartLogic>().transform.position.z > z);

		Run("tap:PauseButton", "tap:RestartButton", "wait:0.1");
		Assert.True(Logged("Level1_Restart"));
		Assert.True(One<CartLogic>().transform.position.z < 2);

		Run("tap:PauseButton", "tap:ControlPadButton", "wait:0.2");
		// Choosing the pad is saved in the profile and brings up its help. Two taps close the help
		// and set timeScale back to 1.
		Assert.Equal(PlayerProfileData.ControlMethodType.DirectionalPad, Saved().ControlMethod);
		Assert.NotNull(Find("DirectionalPadHelp"));
		Run("tap:HelpSurface", "tap:HelpSurface", "wait:0.2");
		Assert.Null(One<HelpScreen>());
		Assert.Equal(1, Time.timeScale);
		Run("hold:LeftButton:0.2");
		Assert.True(PipeControl.instance.LogicalAngle.Radians > 0.1f);
		Run("twotap:600,300", "wait:0.3");
		// The two-finger tap that lifted the cart above -3 in the race test leaves it below -4.5
		// here, with the directional pad as the control.
		Assert.True(One<CartLogic>().transform.position.y < -4.5f);

		Run("tap:PauseButton", "tap:MenuButton", "wait:1");
		Assert.Equal("Menu", Application.loadedLevelName);
		// Quitting to the menu resets the seeded 3 clean completions to 0.
		Assert.Equal(0, Saved().Levels[1].NumberOfTimesCompletedWithoutDying);
	}

	[Fact]
	public void EndingQuitLoadsTheMenu()
	{
		Start("Ending");
		Run("wait:0.1", "tap:QuitButton", "wait:1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void AchievementsForAJumpTurnedAFullCircleAndTheBellyRub()
	{
		Start("Level1");
		// A two-finger tap at 3.6 seconds, then a 715-pixel drag, earns both the 180 and 360
		// degree achievements before the cart settles near -5.
		Run("wait:3.6", "twotap:600,300", "wait:0.1", "drag:150,150:865,150:0.3", "wait:1.5");
		Assert.True(Logged("achievement 180_degrees"));
		Assert.True(Logged("achievement 360_degrees"));
		Assert.Equal(-5, One<CartLogic>().transform.position.y, 1);

		Run("tap:Belly");
		Assert.True(Logged("achievement rub_belly"));
		Assert.True(One<DwarfBellyButton>().bellyAnimation["BellyRub"].enabled);
	}

	[Fact]
	public void AnalyticsLogsPagesEventsAndUploadsAsJson()
	{
		Start("Level1");
		Run("wait:1");
		Assert.True(Logged("Analytics page view: Start"));
		Assert.True(Logged("Analytics page view: Level1_Start"));
		Assert.True(Logged("\"type\": \"level_start\" ,  \"level\": 1 ,"));
		// The pause and resume commands log the application_quit and application_resume events.
		Run("pause", "resume");
		Assert.True(Logged("\"type\": \"application_quit\""));
		Assert.True(Logged("\"type\": \"application_resume\""));
		Assert.True(Logged("\"control_method\": \"Touch\""));
	}
}
