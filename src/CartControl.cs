using UnityEngine;
using System.Collections;

/// <summary>
/// Moves the cart along the tunnel: forward at its speed, pulled toward the floor (or the ceiling
/// while gravity is inversed) and resting on the ground that a ray finds. Also the jump, the speed
/// boost and platform mode.
/// </summary>
public class CartControl : MonoBehaviour
{
	public delegate void SpeedBoostDelegate();
	public SpeedBoostDelegate OnSpeedBoostOn;
	public SpeedBoostDelegate OnSpeedBoostOff;
	
	/// <summary>
	/// Raised when the cart takes off (false) and when it lands (true).
	/// </summary>
	public delegate void GroundedChangedDelegate(bool grounded);
	public GroundedChangedDelegate OnGroundedChanged;
	
	public float speed = 12.0f;
	public float speedBoostSpeed = 20.0f;
	public float speedBoostTime = 2.0f;
	public float gravity = 30.0f;
	public float jumpSpeed = 15.0f;
	public float jumpDelay = 0.1f;
	/// <summary>
	/// How far below the cart the ground is still found while it rolls.
	/// </summary>
	public float groundDistance = 0.6f;
	public LayerMask groundMask;
	
	bool isGrounded;
	bool gravityInversed;
	bool jumpPending;
	bool levelEnded;
	float verticalVelocity;
	float speedBoostTimeLeft;
	
	public bool IsInPlatformMode { get; set; }
	
	/// <summary>
	/// Away from the floor: up, or down while gravity is inversed.
	/// </summary>
	Vector3 Up
	{
		get { return gravityInversed ? -Vector3.up : Vector3.up; }
	}
	
	void Update()
	{
		float deltaTime = Time.deltaTime;
		UpdateSpeedBoost(deltaTime);
		
		float forwardSpeed = speedBoostTimeLeft > 0 ? speedBoostSpeed : speed;
		Vector3 position = transform.position + Vector3.forward * (forwardSpeed * deltaTime);
		
		verticalVelocity -= gravity * deltaTime;
		float fall = -verticalVelocity * deltaTime;
		
		// The ray starts half a unit above the cart's bottom, so a floor it reached this frame is
		// still found; a cart moving away from the floor is in the air.
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(position + Up * 0.5f, -Up);
		bool ground = verticalVelocity <= 0 && Physics.Raycast(ray, out hit, 0.5f + Mathf.Max(fall, groundDistance), groundMask);
		if (ground)
		{
			position = hit.point;
			verticalVelocity = 0;
		}
		else
		{
			position += Up * (verticalVelocity * deltaTime);
		}
		
		transform.position = position;
		SetGrounded(ground);
	}
	
	void SetGrounded(bool grounded)
	{
		if (grounded == isGrounded)
			return;
		
		isGrounded = grounded;
		if (OnGroundedChanged != null)
		{
			OnGroundedChanged(grounded);
		}
	}
	
	/// <summary>
	/// The jump: only on the ground and before the level ends; it leaves after jumpDelay, unless the
	/// cart left the ground meanwhile.
	/// </summary>
	public void UseAbility()
	{
		if (!isGrounded || levelEnded || jumpPending)
			return;
		
		StartCoroutine(JumpRoutine());
	}
	
	IEnumerator JumpRoutine()
	{
		jumpPending = true;
		SendEffect("OnJumpAnticipationEffect");
		
		float waited = 0.0f;
		while (waited < jumpDelay)
		{
			waited += Time.deltaTime;
			yield return null;
		}
		
		jumpPending = false;
		if (isGrounded)
		{
			verticalVelocity = jumpSpeed;
			SendEffect("OnJumpEffect");
		}
		else
		{
			SendEffect("OnJumpAnticipationCancelledEffect");
		}
	}
	
	/// <summary>
	/// A boost during a boost starts its time again instead of raising OnSpeedBoostOn twice.
	/// </summary>
	public void SpeedBoost()
	{
		bool wasBoosting = speedBoostTimeLeft > 0;
		speedBoostTimeLeft = speedBoostTime;
		if (wasBoosting)
			return;
		
		if (OnSpeedBoostOn != null)
		{
			OnSpeedBoostOn();
		}
		SendEffect("OnSpeedBoostOnEffect");
	}
	
	void UpdateSpeedBoost(float deltaTime)
	{
		if (speedBoostTimeLeft <= 0)
			return;
		
		speedBoostTimeLeft -= deltaTime;
		if (speedBoostTimeLeft <= 0 && OnSpeedBoostOff != null)
		{
			OnSpeedBoostOff();
		}
	}
	
	/// <summary>
	/// The cart turns upside down, so its collider and model face the new floor.
	/// </summary>
	public void InverseGravity()
	{
		gravityInversed = !gravityInversed;
		verticalVelocity = 0;
		transform.rotation = gravityInversed ? Quaternion.Euler(0, 0, 180) : Quaternion.identity;
		SendEffect("OnGravityInversedEffect");
	}
	
	public void LevelEnded()
	{
		levelEnded = true;
	}
	
	/// <summary>
	/// The cart's and the dwarf's animations hear these by message name.
	/// </summary>
	void SendEffect(string effect)
	{
		BroadcastMessage(effect, SendMessageOptions.DontRequireReceiver);
	}
}
