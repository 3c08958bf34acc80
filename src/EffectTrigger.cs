/*
 * Creates one inactive instance of an effect prefab at Start and activates it when something
 * enters the trigger. On level restart it clears the particles and hides the instance again.
 */
using UnityEngine;

public class EffectTrigger : MonoBehaviour
{
	public GameObject effectPrefab;
	
	private GameObject effectObject;
	private ParticleSystem[] particleSystems;
	
	void Start ()
	{	
		effectObject = Object.Instantiate(effectPrefab, transform.position, Quaternion.identity) as GameObject;
		particleSystems = effectObject.GetComponentsInChildren<ParticleSystem>();
		effectObject.SetActiveRecursively(false);
	}
	
	void OnTriggerEnter ()
	{
		effectObject.SetActiveRecursively(true);
	}
	
	void OnLevelRestart()
	{
		// Particles are cleared before deactivation, so the next activation starts without
		// leftover particles.
		foreach (ParticleSystem particleSystem in particleSystems)
			particleSystem.Clear();
		
		effectObject.SetActiveRecursively(false);
	}
}
