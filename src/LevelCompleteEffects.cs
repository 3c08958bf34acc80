/*
 * Plays the medal part of the level-complete sequence for score and for speed boosts, in answer to
 * messages broadcast by the menu. For a Gold or Silver award it spawns the matching button prefab
 * at buttonPosition and waits for that button to report hitting the surface; only then does it
 * spawn the hit effect and send the Done message upward that lets the menu move on. A None award
 * sends Done at once and spawns nothing.
 */
using UnityEngine;

public class LevelCompleteEffects : MonoBehaviour
{
	public GameObject	scoreGoldCompleteButton;
	public GameObject scoreSilverCompleteButton;
	public GameObject scoreCompleteButtonHitEffect;
	
	public GameObject speedBoostGoldCompleteButton;
	public GameObject speedBoostSilverCompleteButton;
	public GameObject speedBoostCompleteButtonHitEffect;
	
	public GameObject buttonPosition;
	public GameObject goldHand;
	public GameObject speedBoostHand;
	
	private LevelCompleteButtonEffect SpawnCompleteButton(GameObject completeButton)
	{
		// The spawned prefab must hold a LevelCompleteButtonEffect in its children, since the
		// callers subscribe to it straight away.
		return Spawn(completeButton).GetComponentInChildren<LevelCompleteButtonEffect>();
	}

	void OnShowScoreComplete(LevelAward.LevelAwardEnum awardLevel)
	{
		if(awardLevel == LevelAward.LevelAwardEnum.None)
		{
			SendMessageUpwards("OnShowScoreCompleteDone");
			return;
		}
			
		var completeButton = SpawnCompleteButton(awardLevel == LevelAward.LevelAwardEnum.Gold ?
			scoreGoldCompleteButton : scoreSilverCompleteButton);
		
			completeButton.OnButtonHitSurface += OnGoldButtonHitSurface;
	}
	
	void OnGoldButtonHitSurface()
	{
		Spawn(scoreCompleteButtonHitEffect);
		SendMessageUpwards("OnShowScoreCompleteDone");
	}
	
	void OnShowSpeedBoostComplete(LevelAward.LevelAwardEnum awardLevel)
	{
		if(awardLevel == LevelAward.LevelAwardEnum.None)
		{
			SendMessageUpwards("OnShowSpeedBoostCompleteDone");
			return;
		}
		
		var completeButton = SpawnCompleteButton(awardLevel == LevelAward.LevelAwardEnum.Gold ?
			speedBoostGoldCompleteButton : speedBoostSilverCompleteButton);
		
			completeButton.OnButtonHitSurface += OnSpeedBoostButtonHitSurface;
	}
	
	void OnSpeedBoostButtonHitSurface()
	{
		Spawn(speedBoostCompleteButtonHitEffect);
		SendMessageUpwards("OnShowSpeedBoostCompleteDone");
	}
	
	void OnShowScoreCompleteHand()
	{
		goldHand.SendMessage("OnShowCompleteHand");
	}
	
	void OnShowSpeedBoostCompleteHand()
	{
		speedBoostHand.SendMessage("OnShowCompleteHand");
	}
	
	GameObject Spawn(GameObject o)
	{
		return GameObjectSpawner.SpawnGameObject(buttonPosition.transform, o);
	}
}
