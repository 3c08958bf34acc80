/*
 * Runs one race level. Awake counts gold, with each MegaGold adding its goldCount, and counts
 * speed boosts. Start spawns the follow camera and then the cart, hooks the cart's events and
 * reports the level start. Cart events drive the rest. Leaving the world resets the no-death
 * streak and starts the game-over wait. Reaching the end awards medals and game points, unlocks
 * the next level and calls LevelComplete levelCompleteDelay seconds later. Platform-camera
 * triggers pause the pipe. Restart respawns the cart, and Quit resets the streak and reports.
 */
using UnityEngine;
using System.Collections;

public class RaceLogic : LevelLogic
{
	public float levelCompleteDelay = 3f;
	public float deathTimer = 1f;
	public float speedBoostSilverThreshold = 0.7f;
	public float scoreSilverThreshold = 0.8f;
	public int gamePointsPerScore = 100;
	public int gamePointsPerSpeedBoost = 100;
	
	public GameObject cartToSpawn;
	public GameObject cameraToSpawn;
	public Hud hud;
	public MenuInput touchInput;
	public GameObject pauseButton;
	
	private LevelInfo levelInfo;
	private CartLogic cart;
	private FollowCamera followCamera;
	private PipeControl pipe;
	private int numberOfGoldNuggets;
	private int numberOfSpeedBoost;
	private float timeUntilLevelComplete;
	
	void Awake()
	{
		// Counts only what exists in the scene at Awake, so these totals are fixed for the whole
		// level.
		numberOfGoldNuggets = FindObjectsOfType(typeof(Gold)).Length;
		numberOfGoldNuggets += CountMegaGold();
		
		numberOfSpeedBoost= FindObjectsOfType(typeof(SpeedBoost)).Length;
		levelInfo = GameObject.Find("LevelInfo").GetComponentInChildren<LevelInfo>();
	}
	
	private int CountMegaGold()
	{
		int count = 0;
		MegaGold[] megaGolds = FindObjectsOfType(typeof(MegaGold)) as MegaGold[];
		foreach (MegaGold megaGold in megaGolds)
		{
			count += megaGold.goldCount;
		}
		return count;
	}
	
	protected override void Start() {
		base.Start();
		hud.SetMenuInput(touchInput);
		
		pipe = GameObject.Find ("PipeControl").GetComponentInChildren<PipeControl>();
		
		// The camera must exist first, because SpawnAvatar gives followCamera the cart's camera
		// transform.
		SpawnCamera();
		SpawnAvatar();
		
		//Send LevelStarted upload analytic
		UploadObject uploadObject = new UploadObject();
		uploadObject.LevelStart(this.LevelId, cart, playerSettings.Data);
		
		//Google Analytics
		GoogleAnalytics.LevelStart(this.LevelId.LevelIndex);
	}
	
	public int NumberOfGold
	{
		get { return numberOfGoldNuggets; }
	}
	
	public int NumberOfSpeedBoost
	{
		get { return numberOfSpeedBoost; }
	}
	
	public bool ScoreIsComplete
	{
		get { return numberOfGoldNuggets == cart.NumberOfGold; }
	}
	
	public LevelAward SpeedBoostAward
	{
		get { return PercentageToAward(cart.NumberOfSpeedBoost, numberOfSpeedBoost, speedBoostSilverThreshold); }
	}
	
	
	/// <summary>
	/// Going to the background pauses the race; returning does not resume it here.
	/// </summary>
	public void OnApplicationPause(bool paused)
	{
		if(paused) 
		{
			Chartboost.CBBinding.init();
			Pause(true);
		}
	}
	
	public LevelAward ScoreAward
	{
		get { return PercentageToAward(cart.NumberOfGold, numberOfGoldNuggets, scoreSilverThreshold); }
	}
	
	
	
	public bool SpeedBoostIsComplete
	{
		get { return numberOfSpeedBoost == cart.NumberOfSpeedBoost; }
	}
	
	public float SpeedBoostPercentage
	{
		get 
		{ 
			// A level with no boosts gives 0 rather than dividing by zero.
			int max = numberOfSpeedBoost;
			if (max == 0)
				return 0;
			
			return (float)cart.NumberOfSpeedBoost / (float)max;
		}
	}
	
	public float ScorePercentage
	{
		get 
		{ 
			int max = numberOfGoldNuggets;
			if (max == 0)
				return 0;
			
			return (float)cart.NumberOfGold / (float)max; 
		}
	}
	
	public GamePoints GamePointsForScore
	{
		get 
		{ 
			// Example: 12 gold * 100 points * multiplier 1.5 gives 1800 points.
			return new GamePoints(cart.NumberOfGold * gamePointsPerScore * levelInfo.gamePointsMultiplier);
		}
	}

	public GamePoints GamePointsForSpeedBoost
	{
		get
		{
			return new GamePoints(cart.NumberOfSpeedBoost * gamePointsPerSpeedBoost * levelInfo.gamePointsMultiplier);
		}
	}

	public int NumberOfGoldPickedUp
	{
		get { return cart.NumberOfGold; }
	}
	
	public int NumberOfSpeedBoostsPickedUp
	{
		get { return cart.NumberOfSpeedBoost; }
	}
	
	private void OnCartOutsideWorld()
	{
		//Send Died upload analytic
		UploadObject uploadObject = new UploadObject();
		
		// Dying sets this level's completed-without-dying streak to zero and saves it before the
		// death is reported.
		LevelData levelData = playerSettings.Data.Levels[this.LevelId.LevelIndex]; 
		levelData.NumberOfTimesCompletedWithoutDying = 0;
		playerSettings.Save ();
		
		uploadObject.Died(this.LevelId, cart, playerSettings.Data);
		
		//Tell all game world objects that we've died
		SendWorldEvent("OnPlayerDead");
		
		StartCoroutine(GameOverRoutine());

	}
		
	private IEnumerator GameOverRoutine()
	{
		pauseButton.SetActiveRecursively(false);
		float timer = 0;
		// Waits up to deathTimer seconds, and a press of mouse button 0 or a touch ends the wait
		// early. The pause button stays hidden meanwhile.
		while (!Input.GetMouseButtonDown(0) && timer < deathTimer)
		{
			timer += Time.deltaTime;
			yield return null;
		}
		pauseButton.SetActiveRecursively(true);
		
		followCamera.ResetFOV();
				
		GameOver();		
	}	
	
	private void OnJumpRotation(Angle rotation)
	{
		// Abs counts either spin direction; a spin of 360 degrees or more reports both
		// achievements.
		float degrees = Mathf.Abs(rotation.Degrees);
		if (degrees >= 180)
		{
			achievements.ReportAchievement(AchievementId.Jump180);
		}
		if (degrees >= 360)
		{
			achievements.ReportAchievement(AchievementId.Jump360);
		}
	}
	
	private void OnPlatformCamera()
	{
		followCamera.ToggleSideways();
		// Only entering sideways view pauses the pipe here; the pipe resumes when the camera's
		// transition-end event arrives.
		if (followCamera.IsSideways)
		{
			NotifyPlatformCamera(true);
		}		
	}
	
	private void NotifyPlatformCamera(bool on)
	{
		pipe.IsPaused = on;
		pipe.ResetRotation();
	}
	
	private void OnPlatformCameraTransitionEnd()
	{
		NotifyPlatformCamera(false);
	}	
	
	private int GetNumberOfGoldAwards()
	{
		LevelData[] levelDatas = playerSettings.Data.Levels;
		int goldCounter = 0;
		// Each level can add up to two: one for a gold boost medal and one for a gold score medal.
		foreach (LevelData levelData in levelDatas)
		{
			if (levelData.BoostMedal == LevelData.MedalType.Gold)
			{
				goldCounter += 1;				
			}
			if (levelData.ScoreMedal == LevelData.MedalType.Gold)
			{
				goldCounter += 1;
			}
		}
		return goldCounter;
	}
	
	private void CheckAchievements()
	{
		RaceInfo raceInfo = new RaceInfo();
		raceInfo.NumberOfGoldPickedUp = NumberOfGoldPickedUp;
		raceInfo.NumberOfSpeedBoostPickedUp = NumberOfSpeedBoostsPickedUp;
		raceInfo.LevelIndex = this.LevelId.LevelIndex;
		raceInfo.NumberOfGoldAwards = GetNumberOfGoldAwards();
		raceInfo.NumberOfTimesCompletedWithoutDying = playerSettings.Data.Levels[this.LevelId.LevelIndex].NumberOfTimesCompletedWithoutDying;
		raceInfo.GamePoints = playerSettings.Data.GamePoints;
		achievements.CheckEndOfLevel(raceInfo);
	}
	
	private void OnCartEndOfLevel()
	{
		//Unlock next level and figure out if this level won
		bool won = LevelCompleteResult();
		if(!won)
		{
			TestFlightUnity.PassCheckpoint(this.LevelId.SceneName);
		}

		//Send LevelComplete upload analytic
		UploadObject uploadObject = new UploadObject();
		// Runs after LevelCompleteResult, so the upgraded medals, streak and game points are
		// included in the check.
		CheckAchievements();
		uploadObject.LevelComplete(this.LevelId, cart, playerSettings.Data);
		
		cart.LevelEnded();
		pipe.InputEnabled = false;
		followCamera.StopFollowing();
		// Update counts this down and calls LevelComplete when it reaches zero.
		timeUntilLevelComplete = levelCompleteDelay;
	}
	
	private void SetLevelDataAwards(LevelData data, LevelAward score, LevelAward boost)
	{
	}
	
	private LevelAward PercentageToAward(int count, int max, float silverLimit)
	{
		LevelAward.LevelAwardEnum award = LevelAward.LevelAwardEnum.None;
		// Gold requires every item, and count == max also holds for an empty level, which avoids
		// dividing by zero. Otherwise 8 of 10 against 0.8 gives Silver, and 7 of 10 gives None.
		if(count == max)
		{
			award = LevelAward.LevelAwardEnum.Gold;
		}
		else
		{		
			float percent = (float)count / (float)max;
			if (percent >= silverLimit)
			{
				award = LevelAward.LevelAwardEnum.Silver;
			}
		}
		return new LevelAward(award);
	}
	
	private bool LevelCompleteResult()
	{		
		LevelAward scoreAward = ScoreAward;
		LevelAward boostAward = SpeedBoostAward;
		LevelData data = playerSettings.Data.Levels[this.LevelId.LevelIndex];
				
		LevelAward dataScore = LevelAwardConverter.MedalTypeToAward(data.ScoreMedal);
		LevelAward dataBoost = LevelAwardConverter.MedalTypeToAward(data.BoostMedal);
		
		// Stored medals are only upgraded, never lowered by a worse run.
		if(boostAward.IsBetterThan(dataBoost))
			data.BoostMedal = LevelAwardConverter.AwardToMedalType(boostAward);
		
		if(scoreAward.IsBetterThan(dataScore)) 
			data.ScoreMedal = LevelAwardConverter.AwardToMedalType(scoreAward);
		
		data.NumberOfTimesCompletedWithoutDying ++;
		
		PlayerProfileData profileData = playerSettings.Data;
		// Both point totals are added to the profile's running total, which is then reported as a
		// score.
		GamePoints points = GamePointsForScore + GamePointsForSpeedBoost;
		profileData.GamePoints += points.Points;
		GameCenter.ReportScore(profileData.GamePoints, "gamepoints");
			
		// This result becomes the won flag in OnCartEndOfLevel.
		return UnlockNextLevel();
	}
	
	void Update()
	{
		// The countdown runs only while positive, so LevelComplete fires once for each end of
		// level.
		if (timeUntilLevelComplete > 0)
		{
			timeUntilLevelComplete -= Time.deltaTime;
			if (timeUntilLevelComplete <= 0)
			{
				LevelComplete();
			}
		}
	}
	
	public CartControl CartController
	{
		get 
		{ 
			// Null between UnspawnAvatar and the next spawn.
			if (cart == null)
				return null;
			return cart.cartControl;
		}
	}
	
	private void SpawnAvatar()
	{
		SpawnCart();
		
		followCamera.SetTransformToFollow(cart.CameraTransform);
	}
	
	private void SpawnCart()
	{
		GameObject cartObject = GameObject.Instantiate(cartToSpawn) as GameObject;
		cart = cartObject.GetComponentInChildren<CartLogic>();
		// Each new cart is subscribed afresh; UnspawnAvatar does not unsubscribe the old cart.
		cart.OnOutsideWorldDetected += OnCartOutsideWorld;
		cart.OnEndOfLevel += OnCartEndOfLevel;
		cart.OnPlatformCameraTriggered += OnPlatformCamera;
		cart.OnJumpRotation += OnJumpRotation;
		
		CartRotation cartRotation = cartObject.GetComponentInChildren<CartRotation>();
		cartRotation.SetPipe(pipe);
		
		hud.AssignCart(cart);
	}
	
	private void UnspawnAvatar()
	{		
		// The Unity object test also skips a cart whose object has been destroyed.
		if(cart)
		{		
			hud.ReleaseCart();
			cart.UnSpawn();
			cart = null;
		}
	}
	
	private void SpawnCamera()
	{
		GameObject cameraObject = GameObject.Instantiate(cameraToSpawn) as GameObject;
		followCamera = cameraObject.GetComponentInChildren<FollowCamera>();
		followCamera.OnPlatformCameraTransitionEnd += OnPlatformCameraTransitionEnd;
		
		// Lets MenuInput fall back to raycasting through the gameplay camera when the menu camera
		// misses.
		touchInput.SetGameplayCamera( cameraObject.GetComponentInChildren<Camera>() );
	}
	
	private void ActivateAllPickups()
	{
		//Tell all game world objects that the level has been restarted (probably not neccessary)
		SendWorldEvent("OnLevelRestart");
	}
	
	private void ResetFollowCamera()
	{
		followCamera.Reset();
	}
	
	public override void Restart()
	{
		//Send LevelRestart upload analytic
		UploadObject uploadObject = new UploadObject();
		// Reported before UnspawnAvatar while the old cart still exists. World objects are then
		// told of the restart before the new cart spawns.
		uploadObject.LevelRestart(this.LevelId, cart, playerSettings.Data);
		UnspawnAvatar();
		ActivateAllPickups();
		SpawnAvatar();
		ResetFollowCamera();
		Resume();
		base.Restart();
	}
	
	public override void Quit ()
	{
		// Quitting resets the no-death streak and saves it, the same as dying.
		LevelData levelData = playerSettings.Data.Levels[this.LevelId.LevelIndex];
		levelData.NumberOfTimesCompletedWithoutDying = 0;
		playerSettings.Save ();
		
		//Send QuitToFrontend upload analytic
		UploadObject uploadObject = new UploadObject();
		uploadObject.QuitToFrontend(this.LevelId, cart, playerSettings.Data);
	}
}
