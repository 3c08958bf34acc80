/*
 * Base class for collectibles. When an object with CartLogic enters the trigger, the subclass's
 * OnCart runs, and it calls PickedUp to play the optional effect and hide the pickup.
 * OnLevelRestart re-enables the collider and every child renderer.
 */
using UnityEngine;

public abstract class Pickup : MonoBehaviour 
{
	PickupEffectSpawner effectSpawner;
	Renderer[] renderers;
	
	// Use this for initialization
	void Start () 
	{
		effectSpawner = GetComponent<PickupEffectSpawner>();
		renderers = GetComponentsInChildren<Renderer>();
	}
	
	abstract protected void OnCart(CartLogic cart);
	
	/// <summary>
	/// Pass hide as false to keep the pickup visible and collectable after the effect plays.
	/// </summary>
	protected void PickedUp(bool hide = true)
	{
		if (effectSpawner != null)
		{
			effectSpawner.OnPickedUp();
		}
		
		if (hide)
		{
			EnablePickup(false);
		}
	}
	
	void EnablePickup(bool enabled)
	{
		collider.enabled = enabled;
		foreach(Renderer r in renderers)
		{
			r.enabled = enabled;
		}
	}
	
	public void OnLevelRestart()
	{
		EnablePickup(true);
	}
	
	void OnTriggerEnter (Collider collider)
	{
		CartLogic cart = collider.GetComponent<CartLogic>();
		if (cart != null)
		{
			OnCart(cart);
		}
	}
}
