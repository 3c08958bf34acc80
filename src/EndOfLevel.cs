/*
 * Ending pickup that tells the touching cart the level has ended. Unlike the other pickups, it
 * does not call PickedUp.
 */
using UnityEngine;

public class EndOfLevel : Pickup
{
    protected override void OnCart(CartLogic cart)
    {
        cart.OnCartEndOfLevel();
    }
}
