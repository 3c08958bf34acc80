using UnityEngine;

public class TransitionAnimation : MonoBehaviour
{
	public AnimationClip exitAnimation;
	
	// Will stop immediately at the current frame and play the exitAnimation
	public void OnTransitionOut()
	{
		// Needs an Animation component on this object that contains the exit clip.
		animation.Play(exitAnimation.name);
	}
}
