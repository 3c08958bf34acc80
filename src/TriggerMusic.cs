/*
 * Starts the assigned music on trigger entry unless it is already playing, so repeated entries do
 * not restart it.
 */
using UnityEngine;

public class TriggerMusic : MonoBehaviour
{
	public AudioSource music;
	
	void OnTriggerEnter()
	{
		if (!music.isPlaying)
			music.Play();
	}
}
