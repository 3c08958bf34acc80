/*
 * Instantiates a prefab at a transform's world pose and parents it to that transform.
 */
using UnityEngine;

public class GameObjectSpawner : MonoBehaviour
{
	public static GameObject SpawnGameObject(Transform location, GameObject effectToSpawn)
	{
		GameObject effect = Object.Instantiate(effectToSpawn, location.position, location.rotation) as GameObject;
		effect.transform.parent = location;
		return effect;
	}
}
