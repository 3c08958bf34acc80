using UnityEngine;

public class SpeedBoost : Pickup
{
	/// <summary>
	/// The cart is told first, then the pickup is handled with PickedUp(true).
	/// </summary>
	protected override void OnCart(CartLogic cart)
	{
		cart.OnSpeedBoost(this);
		PickedUp(true);
	}
}
