/*
 * Holds a target animation at the first frame of its clip until a trigger entry plays it with
 * probability chanceFactor, and rewinds it on level restart.
 */
using UnityEngine;

public class AnimationTrigger : MonoBehaviour
{
	public Animation targetAnimation;
	public float chanceFactor = 1.0f;
		
	void Awake ()
	{
		targetAnimation.playAutomatically = false;
		ResetTrigger();
	}
	
	void ResetTrigger()
	{
		targetAnimation.Stop();
		targetAnimation.gameObject.SampleAnimation(targetAnimation.clip, 0.0f);
	}
	
	void OnTriggerEnter ()
	{
		// Random.value lies in 0..1, so a chanceFactor of 1 always plays and 0.25 plays about a
		// quarter of the time.
		if (Random.value <= chanceFactor)
			targetAnimation.Play();
	}
	
	void OnLevelRestart ()
	{
		ResetTrigger();
	}
}
