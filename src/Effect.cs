using UnityEngine;

public class Effect : MonoBehaviour
{
	private ParticleSystem[] particleSystems;
	private AudioHandler[] audioHandlers;
	private Animation[] animations;
	
	/// <summary>
	/// Children are cached once, so components added later are never played.
	/// </summary>
	void Awake()
	{
		particleSystems = GetComponentsInChildren<ParticleSystem>();
		audioHandlers = GetComponentsInChildren<AudioHandler>();
		animations = GetComponentsInChildren<Animation>();
	}
	
	/// <summary>
	/// The effect becomes a child of the transform and sits exactly on it.
	/// </summary>
	public void PlayEffectOnParent(Transform spawnTransform)
	{
		transform.parent = spawnTransform;
		transform.localRotation = Quaternion.identity;
		transform.localPosition = Vector3.zero;
		PlayInternalEffect();
	}
	
	/// <summary>
	/// The effects start once the object is moved into place and activated, so a stopped pooled
	/// effect plays again.
	/// </summary>
	public void PlayEffect(Transform spawnTransform)
	{
		transform.position = spawnTransform.position;
		transform.rotation = spawnTransform.rotation;
		gameObject.SetActiveRecursively(true);
		PlayInternalEffect();
	}
	
	private void PlayInternalEffect()
	{
		foreach (ParticleSystem particleSystem in particleSystems)
		{
			// Cleared and rewound so that a reused pooled effect starts fresh instead of carrying
			// on its old particles.
			particleSystem.Clear();
			particleSystem.time = 0.0f;
			particleSystem.enableEmission = true;
			particleSystem.Play();
		}
		
		foreach (AudioHandler audioHandler in audioHandlers)
			audioHandler.Play();
		
		foreach (Animation anim in animations)
		{
			// Play the first clip of the animation
			string clipName = string.Empty;
			// Takes the first state in the iteration order. With no states, clipName stays empty.
			foreach (AnimationState state in anim)
			{
				clipName = state.name;
				break;
			}
			anim.clip = anim.GetClip(clipName);
			anim.Play();
		}
	}
	
	public void StopEffect()
	{
		// Children get OnStopEffect before they are deactivated, while they can still react to it.
		gameObject.BroadcastMessage("OnStopEffect");
		gameObject.SetActiveRecursively(false);
	}
}
