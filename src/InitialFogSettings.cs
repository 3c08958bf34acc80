/*
 * Applies initialColor to the fog and the main camera background one frame after start, and again
 * on each level restart.
 */
using UnityEngine;
using System.Collections;

public class InitialFogSettings : MonoBehaviour
{
	public Color initialColor = Color.white;

	IEnumerator Start ()
	{
		yield return null;
		RenderSettings.fogColor = initialColor;
		Camera.mainCamera.backgroundColor = initialColor;
	}

	void OnLevelRestart ()
	{
		RenderSettings.fogColor = initialColor;
		Camera.mainCamera.backgroundColor = initialColor;
	}
}
