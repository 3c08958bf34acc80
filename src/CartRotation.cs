using UnityEngine;

/// <summary>
/// Leans the cart's model against the pipe's turning speed.
/// </summary>
public class CartRotation : MonoBehaviour
{
	public Transform model;
	/// <summary>
	/// Degrees of lean for each radian per second that the pipe turns.
	/// </summary>
	public float leanFactor = 10.0f;
	public float maxLean = 30.0f;
	
	PipeControl pipe;
	
	public void SetPipe(PipeControl pipeControl)
	{
		pipe = pipeControl;
	}
	
	void Update()
	{
		if (pipe == null)
			return;
		
		float lean = Mathf.Clamp(-pipe.AngleVelocity * leanFactor, -maxLean, maxLean);
		model.localRotation = Quaternion.Euler(0, 0, lean);
	}
}
