/*
 * Asks the shared EffectPool to spawn the configured effect at this object's transform.
 */
using UnityEngine;

public class PickupEffectSpawner : MonoBehaviour 
{
	public EffectPool.EffectType effectTypeToSpawn;
	
	public void OnPickedUp()
	{
		EffectPool.instance.SpawnEffect(effectTypeToSpawn, this.transform);
	}
}
