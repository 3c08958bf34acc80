/*
 * On trigger entry, blends the fog color and the main camera background from the current fog color
 * to targetColor over fogChangeTime seconds. A level restart stops a blend in progress.
 */
using UnityEngine;
using System.Collections;

public class FogTrigger : MonoBehaviour
{
	public Color targetColor;
	public float fogChangeTime = 1.0f;
	
	void OnTriggerEnter()
	{
		StartCoroutine(ChangeFogRoutine());
	}
	
	IEnumerator ChangeFogRoutine ()
	{
		Color initialColor = RenderSettings.fogColor;
		
		float lerpValue = 0.0f;
		while(lerpValue < 1)
		{
			// With fogChangeTime 1 at 30 fps, each frame adds about 0.033, so the blend takes
			// about 30 frames. The last step may pass 1, and Color.Lerp clamps it.
			lerpValue += (Time.deltaTime / fogChangeTime);
			RenderSettings.fogColor = Color.Lerp(initialColor, targetColor, lerpValue);
			// The background blends from the fog's starting color, not its own current color.
			Camera.mainCamera.backgroundColor = Color.Lerp(initialColor, targetColor, lerpValue);
			yield return null;
		}
		//This will make sure we finish at the same place
		RenderSettings.fogColor = targetColor;
		Camera.mainCamera.backgroundColor = targetColor;
	}
	
	void OnLevelRestart ()
	{
		StopAllCoroutines();
	}
}
