/*
 * Holds a per-level factor that RaceLogic multiplies into game points.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
	public float gamePointsMultiplier;
}
