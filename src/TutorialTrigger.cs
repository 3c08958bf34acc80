/*
 * Entering this trigger plays the configured tutorial on the linked manager.
 */
using UnityEngine;

public class TutorialTrigger : MonoBehaviour 
{
	public TutorialManager tutorialManager;
	public int tutorialIndex;
	
	void OnTriggerEnter()
	{
		tutorialManager.TriggerTutorial(tutorialIndex);
	}
}
