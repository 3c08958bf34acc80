/*
 * Creates maxSize instances of an effect prefab up front and hands them out in a repeating cycle.
 */
using UnityEngine;

class EffectList
{
	private Effect[] effects;
	private int index = 0;
	private int maxSize = 2;
	
	public EffectList(GameObject prefab, Transform transform)
	{
		effects = new Effect[maxSize];
		for (int i = 0; i < maxSize; i++)
			effects[i] = InternalSpawn(prefab, transform);
	}
	
	public Effect Spawn()
	{
		Effect effect = effects[index];
		// With maxSize 2, calls return instances 0, 1, 0, 1 and so on. The third request reuses
		// the first instance even if it is still playing.
		index++;
		if (index >= maxSize)
			index = 0;
		return effect;
	}
	
	private Effect InternalSpawn(GameObject prefab, Transform transform)
	{
		GameObject effectObject = EffectSpawner.SpawnEffect(transform, prefab);
		Effect effect = effectObject.GetComponent<Effect>();
		return effect;
	}
}
