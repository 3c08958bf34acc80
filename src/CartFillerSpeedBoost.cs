/*
 * Turns a speed-boost count message into a CartFillerStatic fill by count. On completion it
 * unsubscribes and sends OnShowSpeedBoostPercentageDone up the hierarchy.
 */
using UnityEngine;

public class CartFillerSpeedBoost : MonoBehaviour
{
    public CartFillerStatic cartFiller;

    private void OnShowSpeedBoostCount(int boostCount)
    {
        cartFiller.OnCartIsFilled += OnCartIsFilled;
        cartFiller.FillCount(boostCount);
    }

    private void OnCartIsFilled()
    {
        cartFiller.OnCartIsFilled -= OnCartIsFilled;
        SendMessageUpwards("OnShowSpeedBoostPercentageDone");
    }
}
