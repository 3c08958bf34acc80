using UnityEngine;

//Audio handling that plays through a separately assigned audio source.
public class AudioHandlerExtended : AudioHandler
{
	public AudioSource source;
	
	//Play Randomly from sound bank.	
	public override void Play()
	{
		if(!source.isPlaying || interruptPlayingSound)
		{
			int randomFactor = Random.Range(0,32767) % sounds.Length;	
			AudioClip audioToPlay = sounds[randomFactor];
			source.clip = audioToPlay;
			source.Play();
		}
	}
}
