/*
 * Turns a score-percentage message into a CartFillerStatic fill. It listens for one completion,
 * then unsubscribes and sends OnShowScorePercentageDone up the hierarchy.
 */
using UnityEngine;

public class CartFillerGold : MonoBehaviour
{
    public CartFillerStatic cartFiller;

    private void OnShowScorePercentage(float percentage)
    {
        cartFiller.OnCartIsFilled += OnCartIsFilled;
        cartFiller.FillPercentage(percentage);
    }

    private void OnCartIsFilled()
    {
        cartFiller.OnCartIsFilled -= OnCartIsFilled;
        SendMessageUpwards("OnShowScorePercentageDone");
    }
}
