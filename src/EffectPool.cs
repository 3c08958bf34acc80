/*
 * Scene-wide singleton that builds cycling lists of gold and gravity-field pickup effects on
 * Start, then moves and plays one of them on request.
 */
using UnityEngine;

public class EffectPool : MonoBehaviour
{
	public GameObject pickupGold;
	public GameObject pickupSpeedBoost;
	public GameObject pickupGravityField;
	
	public enum EffectType {
		PickupGold,
		PickupSpeedBoost,
		PickupGravityField
	}
	
	public static EffectPool instance;
	
	private EffectList pickupGoldEffects;
	private EffectList pickupGravityFieldEffects;
	
	void Start()
	{
		// Instance is only assigned when Start runs, so callers reaching it earlier will not find
		// this pool.
		instance = this;		
		pickupGoldEffects = new EffectList(pickupGold, transform);
		pickupGravityFieldEffects = new EffectList(pickupGravityField, transform);
	}
	
	public Effect SpawnEffect(EffectType type, Transform spawnTransform)
	{
		Effect effect = null;
		switch (type)
		{
		case EffectType.PickupGold:
			effect = pickupGoldEffects.Spawn();
			break;
		case EffectType.PickupGravityField:
			effect = pickupGravityFieldEffects.Spawn();
			break;
		// PickupSpeedBoost has no list and falls through here, so callers must handle a null
		// result.
		default:
			return null;
		}
		effect.PlayEffect(spawnTransform);
		return effect;
	}
}
