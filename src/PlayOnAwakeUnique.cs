using UnityEngine;

public class PlayOnAwakeUnique : MonoBehaviour {
	/// <summary>
	/// This is static, so it is shared across instances and scene loads, and only the first Awake
	/// plays.
	/// </summary>
	public static bool isPlaying = false;
	
	public AudioHandler audioHandler;
	
	private bool played = false;
					
	void Awake ()
	{
		if (isPlaying)
			return;
		isPlaying = true;
		
		audioHandler.Play();
		played = true;
	}
	
	void OnDestroy()
	{
		// Only the instance that played clears the flag.
		if (played)
			isPlaying = false;
	}
}
