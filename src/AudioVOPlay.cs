using UnityEngine;

public class AudioVOPlay : MonoBehaviour
{
	//Will play the audio only once, not from reloads of the level.
	public static bool voPlaying = false;
	
	private bool played = false;
	
	public string targetAudioHandler;
	public AudioHandler audioVO;
	
	private void Play ()
	{
		if(voPlaying)
		{
			return;
		}
		// The flag is set even when no handler is found or one was already assigned, so voPlaying
		// can stay true with no VO playing.
		voPlaying = true;
		if(audioVO == null)
		{
			GameObject target = GameObject.Find(targetAudioHandler);
			if (target != null)
			{
				audioVO = target.GetComponent<AudioHandler>();
				audioVO.Play();
				played = true;
			}
		}
	}
	
	/// <summary>
	/// Only the instance that actually played clears the flag.
	/// </summary>
	void OnDestroy()
	{
		if (played)
			voPlaying = false;
	}
}
