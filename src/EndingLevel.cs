/*
 * Spawns a copy of the logic prefab as soon as this object wakes.
 */
using UnityEngine;

public class EndingLevel : MonoBehaviour
{
	public GameObject logicContent;
	
	void Awake()
	{
		GameObject.Instantiate(logicContent);
	}
}
