/*
 * Rotates the level geometry about z toward a target angle built up from input. FeedInput adds
 * rotation deltas while input is enabled and the control is not paused. Each unpaused Update eases
 * the current angle toward the target form chosen by Closest, records the implied angular velocity
 * and writes the angle to the _LEVELGEOMETRY transform. The static instance refers to the
 * component that woke most recently.
 */
using UnityEngine;

public class PipeControl : MonoBehaviour
{
	public static PipeControl instance;
	
	public float rotationSpeed;
	
	private Angle rotateInput = new Angle(0);
	private Angle zRotation = new Angle(0);
	
	private Transform targetTransform;
	
	public bool InputEnabled { get; set; }
	
	private float rotationVelocity;
	
	private bool paused;
	
	public void FeedInput(Angle rotate)
	{
		if (!InputEnabled || paused)
			return;
		
		rotateInput = rotateInput.Add(rotate);
	}

	public bool IsPaused
	{
		get { return paused; }
		set { paused = value ; }
	}

	public void ZeroRotation()
	{
		InputEnabled = true;
		rotateInput = new Angle(0);
		zRotation = new Angle(0);
		rotationVelocity = 0; // m/s
	}
	
	public void ResetRotation()
	{
		// Runs one easing step directly, so it moves the pipe even while Update is paused.
		RotatePipe();
	}
	
	private void Awake()
	{
		instance = this;
	}
	
	private void Start()
	{
		InputEnabled = true;
		
		targetTransform = GameObject.Find("_LEVELGEOMETRY").transform;
	}
	
	private void OnLevelRestart()
	{
		IsPaused = false;
		ZeroRotation();
	}
	
	public Angle LogicalAngle
	{
		get { return rotateInput; }
	}
	
	public Angle AngleRotation
	{
		get { return new Angle(targetTransform.localEulerAngles.z * Mathf.Deg2Rad); }
	}
	
	public float AngleVelocity
	{
		get { return rotationVelocity; }
	}
	
	private void RotatePipe()
	{
		Angle newRotation = zRotation.Closest(rotateInput);
		float diff = newRotation.Radians - zRotation.Radians;
		// Near-zero frame times give zero velocity rather than a huge ratio.
		if (Time.deltaTime > 0.001f)
		{
			rotationVelocity = diff / Time.deltaTime;
		}
		else
		{
			rotationVelocity = 0;
		}
		// Lerp factor is deltaTime * rotationSpeed; with 0.02 and 10 the angle covers 20% of the
		// remaining gap this frame.
		zRotation = new Angle(Mathf.Lerp(zRotation.Radians, newRotation.Radians, Time.deltaTime * rotationSpeed));
		targetTransform.localEulerAngles = new Vector3(0, 0, zRotation.Degrees);
	}

	void Update()
	{
		if (paused)
			return;
		RotatePipe();
	}
}
