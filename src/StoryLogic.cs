/*
 * Level logic for a story level: assigning a gallery subscribes to its completion, which unlocks,
 * completes and loads the next level.
 */
using UnityEngine;

public class StoryLogic : LevelLogic
{
	public Gallery gallery = null;
	
	protected override void Start ()
	{
		base.Start();
	}
	
	public Gallery Gallery
	{
		set
		{
			gallery = value;
			// Every assignment adds another subscription.
			gallery.OnGalleryComplete += OnStoryDone;
		}
	}
	
	private void OnStoryDone()
	{
		UnlockNextLevel();
		LevelComplete();
		LoadNextLevel();
	}
}
