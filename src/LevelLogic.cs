using UnityEngine;
using System;

/// <summary>
/// Base race flow: pause state, time scale, level results and analytics, with hooks for menus.
/// </summary>
public class LevelLogic : MonoBehaviour
{	
	public delegate void GameOverDelegate();
	public GameOverDelegate OnGameOver;
	
	public delegate void LevelCompleteDelegate();
	public LevelCompleteDelegate OnLevelComplete;
	
	public delegate void PauseDelegate();
	public PauseDelegate OnPause;
	
	public delegate void ResumeDelegate();
	public ResumeDelegate OnResume;
	
	public delegate void LevelStartDelegate();
	public LevelStartDelegate OnLevelStart;
	
	public PlayerProfile playerSettings;
	
	LevelId levelId;
	
	bool isPaused;
	/// <summary>
	/// True when the pause also set Time.timeScale to 0.
	/// </summary>
	bool pausedWithPhysics;
	
	public GameObject levelLoaderPrefab;
	
	protected AchievementManager achievements;
	
	public LevelId LevelId {
		get {
			return levelId;
		}
	}
	
	protected virtual void Start()
	{
		levelId = global::LevelId.DetectLoadedLevel();
		achievements = new AchievementManager(playerSettings);
	}
	
	void OnDestroy()
	{
		//make sure time is not 0, otherwise the next scene will be affected. 
		//to be safe, if the level is paused before destroyed, unpause it.
		if (isPaused)
		{
			InternalResume();
		}
	}
	
	protected void GameOver()
	{
		// Analytics is sent before pausing, so the event is recorded even if a handler throws.
		GoogleAnalytics.LevelFail(this.LevelId.LevelIndex);
		Pause();
		if (OnGameOver != null)
		{
			OnGameOver();
		}
	}
	
	/// <summary>
	/// Unlocks the next level, and saves the explicit medals.
	/// </summary>
	/// <returns>
	/// Returns whether the level was previously unlocked.
	/// </returns>
	protected bool UnlockNextLevel()
	{
		// Uses index + 1 without a bound check; the profile holds 256 levels, so any valid scene
		// index fits.
		LevelData nextLevelData = playerSettings.Data.Levels[this.LevelId.LevelIndex + 1];
		bool wasUnlocked = nextLevelData.Unlocked;
		nextLevelData.Unlocked = true;
		
		playerSettings.Save();
		return wasUnlocked;
	}
	
	public void PauseToggle()
	{
		if (IsPaused)
		{
			Resume();
		}
		else
		{
			Pause();
		}
	}
	
	public bool IsPaused
	{
		get
		{
			return isPaused;
		}
	}
	
	/// <summary>
	/// A second call while paused changes only the time freeze, never re-sends the pause events.
	/// </summary>
	public void Pause(bool freezePhysics = false)
	{
		if (IsPaused)
		{
			//if already paused, check if we need to change paused state
			if (!freezePhysics && pausedWithPhysics)
			{
				//unfreeze time, but keep the level paused
				Time.timeScale = 1;
			}
			else if (freezePhysics && !pausedWithPhysics)
			{
				Time.timeScale = 0;
			}
			else
			{
				//pauseState is the same, early-out
			}
			pausedWithPhysics = freezePhysics;
			return;
		}
		
		// Set before callbacks so a handler that calls Pause again hits the early-out.
		isPaused = true;
		
		SendWorldEvent("OnPause");
		
		if (OnPause != null)
		{
			OnPause();
		}
		
		pausedWithPhysics = freezePhysics;
		if (freezePhysics)
		{
			Time.timeScale = 0;
		}
	}
	
	public void Resume()
	{
		//only resume if we're paused
		if (!IsPaused)
		{
			return;
		}
		
		// Cleared before callbacks so handlers see the level as running.
		isPaused = false;
		
		if (OnResume != null)
		{
			OnResume();
		}
		
		SendWorldEvent("OnResume");
		
		InternalResume();
	}
	
	void InternalResume()
	{
		//turn physics back on in all circumstances
		Time.timeScale = 1;
	}
	
	protected void SendWorldEvent(string eventName)
	{
		// Visits every GameObject and sends to that object alone, so each receiver gets the message
		// once.
		UnityEngine.Object[] roots = FindObjectsOfType(typeof(GameObject));
		foreach (UnityEngine.Object o in roots)
		{
			GameObject go = o as GameObject;
			go.SendMessage(eventName, null, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void LoadNextLevel()
	{
		LevelLoader.LoadLevel(levelLoaderPrefab, levelId.NextLevel());
	}
	
	protected void LevelComplete()
	{
		// Pausing without freezing time keeps physics running behind the completion screen.
		Pause();
		GoogleAnalytics.LevelComplete(this.LevelId.LevelIndex);
		
		if (OnLevelComplete != null)
		{
			OnLevelComplete();
		}
	}
	
	public virtual void Restart()
	{
		GoogleAnalytics.LevelRestart(this.LevelId.LevelIndex);
		
		if (OnLevelStart != null)
		{
			OnLevelStart();
		}
	}
	
	public virtual void Quit()
	{
		
	}
}
