/*
 * Spawns the logic prefab on wake and gives its StoryLogic this scene's gallery.
 */
using UnityEngine;

public class StoryLevel : MonoBehaviour
{
	public Gallery gallery;
	public GameObject logicContent;
	
	void Awake()
	{
		GameObject obj = GameObject.Instantiate(logicContent) as GameObject;
		StoryLogic storyLogic = obj.GetComponentInChildren<StoryLogic>();
		storyLogic.Gallery = gallery;		
	}
}
