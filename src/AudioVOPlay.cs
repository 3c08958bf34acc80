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
		// A handler assigned beforehand is played as it is; otherwise it is looked up by name.
		if(audioVO == null)
		{
			GameObject target = GameObject.Find(targetAudioHandler);
			if (target != null)
			{
				audioVO = target.GetComponent<AudioHandler>();
			}
		}
		// The flag is set only when something plays, so the instance that set it clears it.
		if(audioVO != null)
		{
			voPlaying = true;
			audioVO.Play();
			played = true;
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
