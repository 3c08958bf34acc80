using UnityEngine;

/// <summary>
/// The cart's race side: counts what it picks up and tells its subscribers, notices when it leaves
/// the world and how far the pipe turned while it was in the air. CartControl moves it.
/// </summary>
public class CartLogic : MonoBehaviour
{
	public delegate void PickedUpGoldDelegate(int totalGold);
	public PickedUpGoldDelegate OnPickedUpGold;
	
	public delegate void PickedUpSpeedBoostDelegate(int totalSpeedBoost);
	public PickedUpSpeedBoostDelegate OnPickedUpSpeedBoost;
	
	public delegate void PickUpEffectDelegate();
	public PickUpEffectDelegate OnPickedUpGoldEffect;
	public PickUpEffectDelegate OnPickedUpMegaGoldEffect;
	public PickUpEffectDelegate OnPickUpEffect;
	
	public delegate void PlatformCameraTriggeredDelegate();
	public PlatformCameraTriggeredDelegate OnPlatformCameraTriggered;
	
	public delegate void OutsideWorldDetectedDelegate();
	public OutsideWorldDetectedDelegate OnOutsideWorldDetected;
	
	public delegate void EndOfLevelDelegate();
	public EndOfLevelDelegate OnEndOfLevel;
	
	public delegate void JumpRotationDelegate(Angle rotation);
	public JumpRotationDelegate OnJumpRotation;
	
	public CartControl cartControl;
	
	/// <summary>
	/// Distance from the tunnel's axis, in x and y, past which the cart has left the world.
	/// </summary>
	public float outsideWorldDistance = 9.0f;
	
	int numberOfGold;
	int numberOfSpeedBoost;
	bool levelEnded;
	bool outsideWorld;
	Angle takeOffAngle;
	
	void Awake()
	{
		cartControl.OnGroundedChanged += OnGroundedChanged;
	}
	
	public int NumberOfGold
	{
		get { return numberOfGold; }
	}
	
	public int NumberOfSpeedBoost
	{
		get { return numberOfSpeedBoost; }
	}
	
	public bool IsPlatformMode
	{
		get { return cartControl.IsInPlatformMode; }
	}
	
	public LevelProgress Progress
	{
		get { return new LevelProgress(transform.position.z); }
	}
	
	public Transform CameraTransform
	{
		get { return transform; }
	}
	
	public void OnGold(Gold gold)
	{
		AddGold(1, OnPickedUpGoldEffect);
	}
	
	/// <summary>
	/// Counts the mega gold's goldCount, as RaceLogic does when it totals a level's gold.
	/// </summary>
	public void OnMegaGold(MegaGold megaGold)
	{
		AddGold(megaGold.goldCount, OnPickedUpMegaGoldEffect);
	}
	
	void AddGold(int count, PickUpEffectDelegate effect)
	{
		numberOfGold += count;
		if (OnPickedUpGold != null)
		{
			OnPickedUpGold(numberOfGold);
		}
		if (effect != null)
		{
			effect();
		}
		PickUpEffect();
	}
	
	public void OnSpeedBoost(SpeedBoost speedBoost)
	{
		numberOfSpeedBoost++;
		if (OnPickedUpSpeedBoost != null)
		{
			OnPickedUpSpeedBoost(numberOfSpeedBoost);
		}
		PickUpEffect();
		cartControl.SpeedBoost();
	}
	
	void PickUpEffect()
	{
		if (OnPickUpEffect != null)
		{
			OnPickUpEffect();
		}
	}
	
	public void OnGravityChange(GravityChange gravityChange)
	{
		InverseGravity();
	}
	
	public void OnGravityChangeTrigger(GravityChangeTrigger gravityChangeTrigger)
	{
		InverseGravity();
	}
	
	/// <summary>
	/// DwarfSounds hears the gravity change by message name only.
	/// </summary>
	void InverseGravity()
	{
		cartControl.InverseGravity();
		BroadcastMessage("OnPickupGravityChange", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnPlatformCamera(PlatformCameraTrigger platformCameraTrigger)
	{
		cartControl.IsInPlatformMode = !cartControl.IsInPlatformMode;
		if (OnPlatformCameraTriggered != null)
		{
			OnPlatformCameraTriggered();
		}
	}
	
	public void OnCartEndOfLevel()
	{
		if (OnEndOfLevel != null)
		{
			OnEndOfLevel();
		}
	}
	
	/// <summary>
	/// The cart rolls on, but no longer jumps or counts as outside the world.
	/// </summary>
	public void LevelEnded()
	{
		levelEnded = true;
		cartControl.LevelEnded();
	}
	
	public void UnSpawn()
	{
		Destroy(gameObject);
	}
	
	void Update()
	{
		if (levelEnded || outsideWorld)
			return;
		
		// The tunnel runs along z, so only x and y tell how far the cart is from its axis.
		Vector3 position = transform.position;
		if (new Vector2(position.x, position.y).magnitude > outsideWorldDistance)
		{
			// Reported once; the race logic ends the run.
			outsideWorld = true;
			if (OnOutsideWorldDetected != null)
			{
				OnOutsideWorldDetected();
			}
		}
	}
	
	/// <summary>
	/// Reports, on landing, how far the pipe turned since take-off; the logical angle is not
	/// wrapped, so a full turn reads 360 degrees.
	/// </summary>
	void OnGroundedChanged(bool grounded)
	{
		Angle pipeAngle = PipeControl.instance.LogicalAngle;
		if (!grounded)
		{
			takeOffAngle = pipeAngle;
			return;
		}
		
		if (takeOffAngle != null && OnJumpRotation != null)
		{
			OnJumpRotation(takeOffAngle.Diff(pipeAngle));
		}
	}
}
