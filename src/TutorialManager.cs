/*
 * Plays a tutorial animation by index. On the player-dead or level-restart message it stops every
 * tutorial animation and poses it at the first frame of its clip.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour 
{
	public Animation[] tutorialAnimations;
	
	public void TriggerTutorial(int tutorialIndex)
	{
		tutorialAnimations[tutorialIndex].Play();
	}
	
	void OnPlayerDead()
	{
		ResetTutorialAnimations();
	}
	
	void OnLevelRestart()
	{
		ResetTutorialAnimations();
	}
	
	void ResetTutorialAnimations()
	{
		foreach(Animation anim in tutorialAnimations)
		{
			anim.Stop();
			anim.gameObject.SampleAnimation(anim.clip, 0.0f);
		}
	}
}
