/*
 * Stops a set of audio sources each time this object is enabled. When none are assigned, Awake
 * collects the audio component of every object tagged audioTag.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioStop : MonoBehaviour
{
	public AudioSource[] audioToStop = null;
	public string audioTag = "IngameMusic";
	
	void Awake()
	{
		if (audioToStop == null || audioToStop.Length == 0)
		{
			List<AudioSource> list = new List<AudioSource>();
			GameObject[] audioObjects = GameObject.FindGameObjectsWithTag(audioTag);
			foreach (GameObject o in audioObjects)
				list.Add(o.audio);
			// The list is gathered once at Awake, so objects tagged later are not stopped.
			audioToStop = list.ToArray();
		}
	}
	
	void OnEnable()
	{
		foreach (AudioSource audio in audioToStop)
			audio.Stop();
	}
}
