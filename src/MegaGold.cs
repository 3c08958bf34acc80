/*
 * Larger gold pickup that holds a goldCount. It reports itself to the cart through OnMegaGold,
 * then calls PickedUp with true.
 */
using UnityEngine;

public class MegaGold : Pickup
{
    public int goldCount;

    protected override void OnCart(CartLogic cart)
    {
        cart.OnMegaGold(this);
        PickedUp(true);
    }
}
