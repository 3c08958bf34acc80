using UnityEngine;

//Base audio handling class, singular access to audio.
public class AudioHandler : MonoBehaviour
{
	public AudioClip[] sounds;
	public bool playOnAwake = false;
	public bool interruptPlayingSound = false;
	
	void Start()
	{
		if(playOnAwake)
		{
			Play();
		}
	}
	
	//Play Randomly from sound bank.	
	public virtual void Play()
	{
		// When interruptPlayingSound is false, a call made while a clip is still playing is
		// ignored.
		if(!audio.isPlaying || interruptPlayingSound)
		{
			// Fails with an empty sound bank, since the modulo would divide by zero.
			int randomFactor = Random.Range(0,32767) % sounds.Length;	
			AudioClip audioToPlay = sounds[randomFactor];
			audio.clip = audioToPlay;
			audio.Play();
		}
	}
}
