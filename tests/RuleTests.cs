/*
 * Exercises single rules apart from full play: medals, achievement tiers, level order, angle
 * wrapping, curved input, point truncation, padding, JSON and button and menu behaviour. Pure
 * value types are built and asserted directly. Tests that need scenes start through Play and drive
 * time with Run or Host.Wait. Play's Dispose then fails any test whose run logged an error.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
	/// <summary>Ends level 1 (11 gold, 2 boosts) right after the start with the given counts.</summary>
	static PlayerProfileData Finish(int gold, int boosts)
	{
		// Each call reloads Level1, so successive calls in one test add to the same saved profile.
		// The short wait lets the cart exist before One finds it, and the result is read back from
		// what the end of level saved.
		Engine.LoadScene("Level1");
		Host.Wait(0.05f);
		CartLogic cart = One<CartLogic>();
		for (int i = 0; i < gold; i++)
			cart.OnGold(null);
		for (int i = 0; i < boosts; i++)
			cart.OnSpeedBoost(null);
		cart.OnCartEndOfLevel();
		return Saved();
	}

	[Fact]
	public void MedalsGoldForAllSilverFromTheLimitNoneBelowAndNeverDown()
	{
		Start();
		// 9 of 11 gold earns Silver and 1 of 2 boosts earns nothing. A later 8 keeps Silver, since
		// medals never drop. 2 of 2 boosts earns Gold, and 0 boosts afterwards keeps it.
		PlayerProfileData saved = Finish(9, 1);
		Assert.Equal(LevelData.MedalType.Silver, saved.Levels[1].ScoreMedal);
		Assert.Equal(LevelData.MedalType.None, saved.Levels[1].BoostMedal);
		saved = Finish(8, 2);
		Assert.Equal(LevelData.MedalType.Silver, saved.Levels[1].ScoreMedal);
		Assert.Equal(LevelData.MedalType.Gold, saved.Levels[1].BoostMedal);
		saved = Finish(11, 0);
		Assert.Equal(LevelData.MedalType.Gold, saved.Levels[1].ScoreMedal);
		Assert.Equal(LevelData.MedalType.Gold, saved.Levels[1].BoostMedal);
	}

	[Fact]
	public void AchievementTiersAreStrictAndCountsExact()
	{
		PlayerProfile profile = new GameObject("Profile").AddComponent<PlayerProfile>();
		AchievementManager achievements = new AchievementManager(profile);
		bool[] got = profile.Data.AchievementLookup;
		// Nothing is granted: 1000 points does not reach the first tier, 7 gold awards is not
		// exactly 6, and one gold and one boost block the zero-pickup awards.
		achievements.CheckEndOfLevel(new RaceInfo { GamePoints = 1000, NumberOfGoldAwards = 7, LevelIndex = 2, NumberOfGoldPickedUp = 1, NumberOfSpeedBoostPickedUp = 1 });
		Assert.DoesNotContain(true, got);

		// 24001 grants all three lower point tiers in one check but not 500000. Gold picked up
		// defaults to 0, giving ZeroNuggets, and 6 deathless completions does not give Immortal32.
		achievements.CheckEndOfLevel(new RaceInfo { GamePoints = 24001, NumberOfGoldAwards = 6, LevelIndex = 32, NumberOfTimesCompletedWithoutDying = 6, NumberOfSpeedBoostPickedUp = 1 });
		Assert.True(got[(int)AchievementId.GamePoint1000] && got[(int)AchievementId.GamePoint12000] && got[(int)AchievementId.GamePoint24000]);
		Assert.False(got[(int)AchievementId.GamePoint500000]);
		Assert.True(got[(int)AchievementId.GoldAward6] && got[(int)AchievementId.CompleteLevel32] && got[(int)AchievementId.ZeroNuggets]);
		Assert.False(got[(int)AchievementId.ZeroBoosters]);
		Assert.False(got[(int)AchievementId.Immortal32]);

		// Exactly 5 deathless completions on level 32 grants Immortal32 where 6 did not.
		achievements.CheckEndOfLevel(new RaceInfo { LevelIndex = 32, NumberOfTimesCompletedWithoutDying = 5, NumberOfGoldPickedUp = 1, NumberOfSpeedBoostPickedUp = 1 });
		Assert.True(got[(int)AchievementId.Immortal32]);
	}

	[Fact]
	public void NextLevelAfterTheLastRaceIsTheEndingThenTheMenu()
	{
		// Level 32 is the last race and leads to the Ending; 33, the ending, leads to the Menu.
		Assert.Equal("Level2", new LevelId(1).NextLevel().SceneName);
		Assert.Equal("Ending", new LevelId(32).NextLevel().SceneName);
		Assert.Equal("Menu", new LevelId(33).NextLevel().SceneName);
	}

	[Fact]
	public void AngleClosestAndLerpTakeTheShortWayRound()
	{
		// 6.2 wraps to 6.2 − 2π ≈ −0.0832, nearest to 0.1. Lerp at half gives (0.1 − 0.0832) / 2 ≈
		// 0.0084, while Diff stays the unwrapped 6.1.
		Angle start = new Angle(0.1f);
		Assert.Equal(-0.0832f, start.Closest(new Angle(6.2f)).Radians, 3);
		Assert.Equal(0.0084f, start.Lerp(new Angle(6.2f), 0.5f).Radians, 3);
		Assert.Equal(6.1f, start.Diff(new Angle(6.2f)).Radians, 3);
	}

	[Fact]
	public void CurvedInputRampsHoldsItsEndAndDropsOnRelease()
	{
		// The curve runs from 0 at time 0 to 3 at 0.3. Unpressed, Value stays 0; held past the
		// last key it stays at 3, and release drops it straight to 0.
		CurvedInput input = new CurvedInput(new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 3)));
		Engine.Frame();
		input.Update();
		Assert.Equal(0, input.Value);
		input.Pressed();
		for (int i = 0; i < 3; i++)
			input.Update();
		Assert.Equal(1, input.Value, 3);
		for (int i = 0; i < 20; i++)
			input.Update();
		Assert.Equal(3, input.Value, 3);
		input.Released();
		input.Update();
		Assert.Equal(0, input.Value);
		Assert.False(input.IsPressed);
	}

	[Fact]
	public void GamePointsTruncateTowardZero()
	{
		// 2.9 gives 2, −2.9 gives −2, and 7 × 1.5 = 10.5 gives 10.
		Assert.Equal(2, new GamePoints(2.9f).Points);
		Assert.Equal(-2, new GamePoints(-2.9f).Points);
		Assert.Equal(10, (new GamePoints(7L) * 1.5f).Points);
		Assert.Equal(9, (new GamePoints(7L) + new GamePoints(2L)).Points);
	}

	[Fact]
	public void NumbersArePaddedToAtLeastTheirCount()
	{
		// Zeros fill to the count, longer numbers are not cut, and for −5 the zeros go before the
		// sign.
		Assert.Equal("05", TextUtility.Number(5, 2));
		Assert.Equal("123", TextUtility.Number(123, 2));
		Assert.Equal("0-5", TextUtility.Number(-5, 3));
		Assert.Equal("07/30", GoldText.ToString(7, 30));
	}

	[Fact]
	public void ASlowSwipeSnapsBackToTheNearestPage()
	{
		Start();
		// Dragging left moves the scroll past −20. The drag is slow, so after waiting it snaps
		// back to the first page at 0.
		Run("wait:1", "tap:StartButton", "wait:1", "tap:World1Button", "wait:1", "drag:800,150:400,150:2");
		Transform scroll = One<SwipeArea>().scrollRoot;
		Assert.True(scroll.localPosition.x < -20);
		Run("wait:3");
		Assert.Equal(0, scroll.localPosition.x, 1);
	}

	[Fact]
	public void PauseFreezesTimeOnlyWhenAskedAndResumeOrLeavingRestoresIt()
	{
		Start("Level1");
		Run("wait:0.1");
		RaceLogic logic = One<RaceLogic>();
		// Only Pause(true) sets timeScale to 0, and Pause(false) still pauses at full speed.
		// Pausing again while paused leaves a single PauseMenu.
		logic.Pause(true);
		Assert.Equal(0, Time.timeScale);
		logic.Pause(false);
		Assert.Equal(1, Time.timeScale);
		Assert.True(logic.IsPaused);
		logic.Pause(true);
		Assert.Equal(0, Time.timeScale);
		Run("wait:0.1");
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PauseMenu)));
		logic.Resume();
		Assert.Equal(1, Time.timeScale);
		Assert.False(logic.IsPaused);

		logic.Pause(true);
		// Leaving the scene while paused brings timeScale back to 1.
		Engine.LoadScene("Menu");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void JsonWritesNumbersAndNullBareAndTextQuoted()
	{
		UploadLevelStart start = new UploadLevelStart(new LevelId(7), null, new PlayerProfileData());
		// Numbers and null are written bare and text quoted; score 0 comes first and the default
		// control method is Touch.
		start.device_name = null;
		string json = ObjectToJson.ConvertObject(start);
		Assert.StartsWith("{ \"score\": 0 , ", json);
		Assert.Contains(" \"type\": \"level_start\" ", json);
		Assert.Contains(" \"level\": 7 ", json);
		Assert.Contains(" \"control_method\": \"Touch\" ", json);
		Assert.Contains(" \"device_name\": null ", json);
		Assert.EndsWith("}", json);
	}

	[Fact]
	public void AButtonThatHidesOnClickHidesAndStillActs()
	{
		Start("Level1");
		Run("wait:0.5");
		Button pause = Find("PauseButton").GetComponent<Button>();
		// Set before the tap, so the same tap both hides the button and pauses the race.
		pause.hideOnClick = true;
		Run("tap:PauseButton", "wait:0.1");
		Assert.True(One<RaceLogic>().IsPaused);
		Assert.False(pause.GetComponent<Renderer>().enabled);
		Assert.False(pause.GetComponent<Collider>().enabled);
	}

	[Fact]
	public void BothPadButtonsWithoutACartUseNoAbility()
	{
		Saved(data => data.ControlMethod = PlayerProfileData.ControlMethodType.DirectionalPad);
		Start("Level1");
		Run("wait:0.1");
		One<Hud>().ReleaseCart();
		// With the cart released, pressing both pad buttons uses no ability, so the cart only
		// falls below −4.5.
		Find("RightButton").GetComponent<Button>().PerformDown();
		Find("LeftButton").GetComponent<Button>().PerformDown();
		Assert.True(One<CartLogic>().transform.position.y < -4.5f);
	}

	[Fact]
	public void ALevelMenuShowsTheMedalsOfItsOwnLevels()
	{
		Saved(data => { data.Levels[2].Unlocked = true; data.Levels[2].ScoreMedal = LevelData.MedalType.Gold; });
		Start();
		Run("wait:1", "tap:StartButton", "wait:1");
		LevelMenu world = One<WorldMenu>().worldButtons[0].worldObject.GetComponent<LevelMenu>();
		// The first world's menu is moved to levels 2 and 3 before its button is tapped. Level 2
		// shows its saved gold medal and level 3 shows as locked.
		world.startLevelId = 2;
		world.numberOfLevels = 2;
		Run("tap:World1Button", "wait:1");
		Assert.True(Shown(Find("LevelButton@2"), "ScoreGoldMedal"));
		Assert.True(Shown(Find("LevelButton@3"), "Locked"));
	}

	[Fact]
	public void AVoiceOverAssignedBeforehandPlaysOnItsCue()
	{
		Start("Level1");
		AudioVOPlay cue = One<AudioVOPlay>();
		// Assigned right after load, before the half-second wait, so the voice-over plays when its
		// cue fires.
		cue.audioVO = Find("VoiceOver").GetComponent<AudioHandler>();
		Run("wait:0.5");
		Assert.True(cue.audioVO.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void GamePointsCountUpToATargetLessThanAStepAway()
	{
		Start();
		LevelCompleteGamePointsText points = new GameObject("Points").AddComponent<LevelCompleteGamePointsText>();
		points.textMesh = points.gameObject.AddComponent<TextMesh>();
		// The new target is only 10 above the last, less than a counting step, yet the text still
		// ends exactly at 1010.
		points.SetScore(new GamePoints(1000L));
		points.SetScore(new GamePoints(1010L));
		Run("wait:0.5");
		Assert.Equal("1010 Points", points.textMesh.text);
	}
}
