/*
 * Sets the assigned audio source to ignore the listener's volume at Awake, and does nothing when
 * none is assigned.
 */
using UnityEngine;

public class IgnoreListenerVolume : MonoBehaviour
{
	public AudioSource ignoreListener;
	
	void Awake ()
	{
		if(ignoreListener == null)
		{
			return;
		}		
		ignoreListener.ignoreListenerVolume = true;
	}
}
