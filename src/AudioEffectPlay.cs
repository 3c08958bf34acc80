/*
 * When no audio source is assigned, finds a scene object by name at Awake, takes its AudioHandler
 * and AudioSource, and plays the handler once.
 */
using UnityEngine;

public class AudioEffectPlay : MonoBehaviour
{	
	public string targetByName;
	public AudioHandler audioEffect;
	public AudioSource audioEffectSource;
	
	void Awake ()
	{
		if (audioEffectSource == null)
		{	
			GameObject target = GameObject.Find(targetByName);
			if (target != null)
			{
				audioEffect = target.GetComponent<AudioHandler>();
				audioEffectSource = target.GetComponent<AudioSource>();
				audioEffect.Play();
			}
		}
	}
}
