/*
 * On trigger entry, moves the shared camera offset from its current value toward cameraOffset over
 * duration seconds, shaped by curve. A level restart stops a move in progress.
 */
using UnityEngine;
using System.Collections;

public class SquishyTrigger : MonoBehaviour
{
	public AnimationCurve curve;
	public float duration = 1f;

	public Vector3 cameraOffset = new Vector3(0.0f, 0.0f, 80.0f);

	void OnTriggerEnter()
	{
		StartCoroutine(ChangeSquishyRoutine());
	}

	IEnumerator ChangeSquishyRoutine ()
	{
		// Needs SquishySettings.instance, which is assigned in that component's Awake.
		Vector3 initialOffset = SquishySettings.instance.cameraOffset;
		Vector3 offset = Vector3.zero;

		float lerpValue = 0.0f;
		while(lerpValue < 1)
		{
			lerpValue += (Time.deltaTime / duration);

			float evaluatedCurve = curve.Evaluate(lerpValue);
			// The curve maps progress to a blend amount. With an initial z of 80, a target z of 40
			// and a curve value of 0.5, z becomes 60; curve values above 1 overshoot the target.
			offset = initialOffset + (cameraOffset - initialOffset) * evaluatedCurve;

			SquishySettings.instance.cameraOffset = offset;
			yield return null;
		}

		//This will make sure we finish at the same place
		offset = cameraOffset;
		SquishySettings.instance.cameraOffset = offset;
	}

	void OnLevelRestart ()
	{
		StopAllCoroutines();
	}
}
