using UnityEngine;

public class PlayOnAwakeUnique : MonoBehaviour {
	/// <summary>
	/// This is static, so it is shared across instances and scene loads, and only the first Awake
	/// plays.
	/// </summary>
	public static bool isPlaying = false;
	
	public AudioHandler audioHandler;
					
	void Awake ()
	{
		if (isPlaying)
			return;
		isPlaying = true;
		
		audioHandler.Play();
	}
	
	void OnDestroy()
	{
		// Any instance that is destroyed clears the flag, including ones that never played.
		isPlaying = false;
	}
}
