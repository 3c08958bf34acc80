/*
 * Gold pickup: reports itself to the cart, then calls PickedUp with true.
 */
using UnityEngine;

public class Gold : Pickup
{
    protected override void OnCart(CartLogic cart)
    {
        cart.OnGold(this);
        PickedUp(true);
    }
}
