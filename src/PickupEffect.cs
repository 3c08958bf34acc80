/*
 * Stores a per-effect timeUntilUnspawn value, set in the inspector, for other code to read.
 */
using UnityEngine;

public class PickupEffect : MonoBehaviour 
{
	public float timeUntilUnspawn;
	
}
