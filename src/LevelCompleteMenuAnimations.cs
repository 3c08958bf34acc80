/*
 * Plays the Quake clip on this object's animation when it receives OnQuake.
 */
using UnityEngine;

public class LevelCompleteMenuAnimations : MonoBehaviour
{
	void OnQuake()
	{
		animation.Play("Quake");
	}
}
