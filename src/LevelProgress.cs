/*
 * Holds a read-only Z position, which upload events report as the position reached in the level.
 */
using UnityEngine;

public class LevelProgress 
{
	float z;
	
	public LevelProgress(float Z)
	{
		z = Z;
	}
	
	public float Z {
		get {
			return z;
		}
	}
}
