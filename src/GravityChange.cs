/*
 * Gravity pickup: reports itself to the cart, then calls PickedUp with false, where the gold
 * pickups pass true.
 */
using UnityEngine;

public class GravityChange : Pickup
{
    protected override void OnCart(CartLogic cart)
    {
        cart.OnGravityChange(this);
        PickedUp(false);
    }
}
