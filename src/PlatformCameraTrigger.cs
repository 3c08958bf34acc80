/*
 * A pickup that, when a cart hits it, calls the cart's OnPlatformCamera and marks itself picked
 * up.
 */
using UnityEngine;

public class PlatformCameraTrigger : Pickup
{
	protected override void OnCart(CartLogic cart)
	{
		cart.OnPlatformCamera(this);
		PickedUp(true);
	}
}
