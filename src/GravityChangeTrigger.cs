/*
 * Gravity trigger pickup: reports itself to the cart through OnGravityChangeTrigger, then calls
 * PickedUp with true.
 */
using UnityEngine;

public class GravityChangeTrigger : Pickup
{
    protected override void OnCart(CartLogic cart)
    {
        cart.OnGravityChangeTrigger(this);
        PickedUp(true);
    }
}
