/*
 * Starts two animations at one shared random point in their clips, so the pair stays in step while
 * separate instances of this object start at different points.
 */
using UnityEngine;

public class AnimationRandomizer : MonoBehaviour 
{
	public Animation animationObject1;
	public AnimationClip clipToRandomize1;
	public Animation animationObject2;
	public AnimationClip clipToRandomize2;
	
	// Use this for initialization
	void Start () 
	{
		float time = Random.Range(0.0f, 1.0f);
		SetAnimation(animationObject1, clipToRandomize1, time);
		SetAnimation(animationObject2, clipToRandomize2, time);
	}
	
	void SetAnimation(Animation anim, AnimationClip clip, float time)
	{
		AnimationState state = anim[clip.name];
		state.normalizedTime = time;
		state.enabled = true;
		anim.Play(clip.name);
	}
}
