/*
 * Drives the look of one level-select button: the number text, locked or unlocked art, a story
 * marker, and a gold or silver medal for each of score and boost. Each award and unlock setter
 * redraws at once, while LevelId does not, so it must be set first. Level id 0 counts as the story
 * level, which hides both medals and the number.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour
{
public GameObject scoreGoldMedal;
public GameObject scoreSilverMedal;
public GameObject boostGoldMedal;
public GameObject boostSilverMedal;
public GameObject locked;
public GameObject unlocked;
public GameObject story;

public TextMesh number;
private bool unlockedOn;

/// <summary>
/// Start at None so a redraw before any award is set shows no medals.
/// </summary>
LevelAward scoreAward = new LevelAward(LevelAward.LevelAwardEnum.None);
LevelAward boostAward = new LevelAward(LevelAward.LevelAwardEnum.None);

	
	public int LevelNumber
	{
		set
		{
			number.text = value.ToString();
		}
	}
	
	public LevelAward ScoreAward
	{
		set
		{
			scoreAward = value;
			RefreshButtonAppearance();
		}
	}
	
	public LevelAward BoostAward
	{
		set
		{
			boostAward = value;
			RefreshButtonAppearance();
		}
	}
	
	void ShowMedal(LevelAward award, GameObject silverMedal, GameObject goldMedal, bool enabled)
	{
		if(enabled == false)
		{
			silverMedal.SetActiveRecursively(false);
			goldMedal.SetActiveRecursively(false);
			return;
		}
	
		switch(award.AwardLevel)
		{
		case LevelAward.LevelAwardEnum.Gold:
			silverMedal.SetActiveRecursively(false);
			goldMedal.SetActiveRecursively(true);
			break;
		case LevelAward.LevelAwardEnum.Silver:
			silverMedal.SetActiveRecursively(true);
			goldMedal.SetActiveRecursively(false);
			break;
		default:
			silverMedal.SetActiveRecursively(false);
			goldMedal.SetActiveRecursively(false);
			break;
		}
	}
	
	public void RefreshButtonAppearance()
	{
		// scoreEnabled goes with the boost medals and boostEnabled with the score medals below, so
		// each pair is shown only when its own award is not None.
		bool scoreEnabled = boostAward.AwardLevel!=LevelAward.LevelAwardEnum.None;
		bool boostEnabled = scoreAward.AwardLevel!=LevelAward.LevelAwardEnum.None;
		bool numberEnabled = unlockedOn;
		bool newUnlocked = unlockedOn;
		if (IsStory) {
			scoreEnabled = false;
			boostEnabled = false;
			numberEnabled = false;
		}
		
		ShowMedal(boostAward, boostSilverMedal, boostGoldMedal, scoreEnabled);
		ShowMedal(scoreAward, scoreSilverMedal, scoreGoldMedal, boostEnabled);
		
		story.SetActiveRecursively(IsStory);		
		unlocked.SetActiveRecursively(newUnlocked);
		locked.SetActiveRecursively(!newUnlocked);
		
		number.gameObject.SetActiveRecursively(numberEnabled);
	}
	
	public bool Unlocked
	{
		set
		{
			unlockedOn = value;
			RefreshButtonAppearance();
		}
	}
	
	bool IsStory {
		get {
			return LevelId == 0;
		}
	}
	
	public int LevelId
	{
		get;
		set;
	}
}
