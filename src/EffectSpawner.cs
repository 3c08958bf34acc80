/*
 * Static helpers that instantiate an effect prefab either at a transform's world pose or as a
 * child sitting exactly on that transform.
 */
using UnityEngine;

public class EffectSpawner
{
	public static GameObject SpawnEffect(Transform location, GameObject effectToSpawn)
	{
		GameObject effect = Object.Instantiate(effectToSpawn, location.position, location.rotation) as GameObject;		
		return effect;
	}
	
	public static GameObject SpawnEffectOnParent(Transform location, GameObject effectToSpawn)
	{
		GameObject effect = Object.Instantiate(effectToSpawn) as GameObject;
		// Zeroing the local pose after reparenting places the effect on the parent, whatever
		// position and rotation the prefab carries.
		effect.transform.parent = location;
		effect.transform.localPosition = Vector3.zero;
		effect.transform.localRotation = Quaternion.identity;
		
		return effect;
	}
}
