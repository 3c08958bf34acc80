/*
 * Runs the level-complete screen as a timed chain of steps: score percentage, score medal,
 * speed-boost count, speed-boost medal, then completion hands. Only one step is pending at a time,
 * held in nextEvent with its due time and polled from Update. After a step runs, the chain waits
 * for a matching Done message sent up by a child before scheduling the next step with its
 * configured delay. The points display starts from the points held before this level and rises by
 * the score share, then by the speed-boost share.
 */
using UnityEngine;

public class LevelCompleteMenu : Menu
{
	public ScoreText goldText;
	public ScoreText speedBoostText;
	public TextMesh levelNameText;
	public Button restartButton;
	public Button menuButton;
	public Button nextLevelButton;
	public GameObject levelLoaderPrefab;
	
	public float timeBeforeScorePercentage;
	public float timeBeforeGoldComplete;
	public float timeBeforeSpeedBoostPercentage;
	public float timeBeforeSpeedBoostComplete;
	
	enum EffectEvent
	{
		ScorePercentage,
		ScoreComplete,
		SpeedBoostPercentage,
		SpeedBoostComplete,
		Done,
		Nothing
	}
	
	EffectEvent nextEvent;
	float showNextEventAtTime;
	GamePoints startGamePoints;

	void Start ()
	{
		restartButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnRestartPressed);
		menuButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnMenuPressed);
		nextLevelButton.OnButtonPressed += new Button.ButtonPressedDelegate(OnNextLevel);
		
		// Saved points already include this level's earnings, so both shares are taken off to
		// start from the earlier total: 1000 saved with 200 for score and 50 for boosts starts at
		// 750, shows 950 after the score step and 1000 after the boost step.
		long points = logic.playerSettings.Data.GamePoints - logic.GamePointsForScore.Points - logic.GamePointsForSpeedBoost.Points;
		startGamePoints = new GamePoints(points);
		
		BroadcastMessage("OnShowGamePoints", startGamePoints);
		
		// Zero as the first value makes each ScoreText snap to 0, so the later call with the
		// pickup count counts up from there.
		goldText.SetScore(0, logic.NumberOfGold);
		speedBoostText.SetScore(0, logic.NumberOfSpeedBoost);
		levelNameText.text = LevelNameText.ToString(logic.LevelId);
		
		GoogleAnalytics.LevelGold(logic.LevelId.LevelIndex, logic.NumberOfGoldPickedUp);
		GoogleAnalytics.LevelBoosts(logic.LevelId.LevelIndex, logic.NumberOfSpeedBoostsPickedUp);
		
		ScheduleNextEvent(EffectEvent.ScorePercentage, timeBeforeScorePercentage);
	}
	
	void ShowNextEvent()
	{
		// The pending step is cleared before it runs so Update cannot fire it twice, while the
		// handler can still schedule a new one.
		EffectEvent eventToShow = nextEvent;
		nextEvent = EffectEvent.Nothing;
		showNextEventAtTime = 0.0f;
		
		switch(eventToShow)
		{
		case EffectEvent.ScorePercentage:
			HandleScorePercentage();
			break;
		case EffectEvent.ScoreComplete:
			HandleScoreComplete();
			break;
		case EffectEvent.SpeedBoostPercentage:
			HandleSpeedBoostPercentage();
			break;
		case EffectEvent.SpeedBoostComplete:
			HandleSpeedBoostComplete();
			break;
		case EffectEvent.Done:
			HandleDone();
			break;
		}
	}

	/// <summary>
	/// Overwrites any step still pending; the Done step uses the default half-second delay.
	/// </summary>
	void ScheduleNextEvent(EffectEvent eventToShow, float delay = 0.5f)
	{
		showNextEventAtTime = 	Time.time + delay;
		nextEvent = eventToShow;
	}

	void HandleDone()
	{
		ShowCompleteHands();
		// Back to Nothing, which CheckForNextEvent treats as idle, so the chain ends here.
		nextEvent = EffectEvent.Nothing;
	}

	void ShowCompleteHands()
	{
		if(logic.ScoreIsComplete)
		{
			ShowGoldCompleteHand();
		}
	
		if(logic.SpeedBoostIsComplete)
		{
			ShowSpeedBoostCompleteHand();
		}
	}

	void ShowGoldCompleteHand()
	{
		BroadcastMessage("OnShowScoreCompleteHand");
	}
	
	void ShowSpeedBoostCompleteHand()
	{
		BroadcastMessage("OnShowSpeedBoostCompleteHand");
	}

	void HandleScorePercentage ()
	{
		goldText.SetScore(logic.NumberOfGoldPickedUp, logic.NumberOfGold);
		ShowScorePercentage(logic.ScorePercentage);
	}

	void HandleScoreComplete()
	{
		ShowScoreComplete(logic.ScoreAward.AwardLevel);
	}
	
	void OnShowScoreCompleteDone()
	{
		ScheduleNextEvent(EffectEvent.SpeedBoostPercentage, timeBeforeSpeedBoostPercentage);
	}
	
	void OnShowScorePercentageDone()
	{
		ScheduleNextEvent(EffectEvent.ScoreComplete, timeBeforeGoldComplete);
	}

	void HandleSpeedBoostPercentage ()
	{
		ShowSpeedBoostCount(logic.NumberOfSpeedBoostsPickedUp);
		speedBoostText.SetScore(logic.NumberOfSpeedBoostsPickedUp, logic.NumberOfSpeedBoost);
		
	}
	
	void OnShowSpeedBoostPercentageDone()
	{
		ScheduleNextEvent(EffectEvent.SpeedBoostComplete, timeBeforeSpeedBoostComplete);
	}
	
	void OnShowSpeedBoostCompleteDone()
	{
		ScheduleNextEvent(EffectEvent.Done);
	}
	
	void HandleSpeedBoostComplete()
	{
		ShowSpeedBoostComplete(logic.SpeedBoostAward.AwardLevel);
	}

	void CheckForNextEvent()
	{
		if(nextEvent == EffectEvent.Nothing)
			return;
		
		if(Time.time >= showNextEventAtTime)
		{
			ShowNextEvent();
		}
	}

	void Update ()
	{
		CheckForNextEvent();
	}
		
	void ShowScorePercentage(float percentage)
	{
		BroadcastMessage("OnShowScorePercentage", percentage);
		
		GamePoints gamePoints = startGamePoints + logic.GamePointsForScore;
		BroadcastMessage("OnShowGamePoints", gamePoints);
	}
	
	void ShowSpeedBoostCount(int count)
	{
		BroadcastMessage("OnShowSpeedBoostCount", count);
		
		GamePoints gamePoints = startGamePoints + logic.GamePointsForScore + logic.GamePointsForSpeedBoost;
		BroadcastMessage("OnShowGamePoints", gamePoints);
	}
	
	void ShowScoreComplete(LevelAward.LevelAwardEnum awardLevel)
	{
		BroadcastMessage("OnShowScoreComplete", awardLevel);
	}
	
	void ShowSpeedBoostComplete(LevelAward.LevelAwardEnum awardLevel)
	{
		BroadcastMessage("OnShowSpeedBoostComplete", awardLevel);
	}

	void OnRestartPressed()
	{
		// Destroy takes effect at the end of the frame in Unity, so Restart still runs after
		// CloseMenu.
		CloseMenu();
		logic.Restart();
	}

	void OnMenuPressed()
	{
		DisableInteraction();
		LevelLoader.LoadFrontend(levelLoaderPrefab);
	}

	void OnNextLevel()
	{
		DisableInteraction();
		logic.LoadNextLevel();
	}
	
	public override void CloseMenu ()
	{
		Destroy(this.gameObject);
	}
}
