/*
 * Spawns the hand prefab under this object on request and destroys it four seconds later.
 */
using UnityEngine;

public class LevelCompleteHand : MonoBehaviour
{
public GameObject handToSpawn;

	void OnShowCompleteHand()
	{
		var hand = GameObjectSpawner.SpawnGameObject(transform, handToSpawn);
		Destroy(hand, 4.0f);
	}
	
}
