/*
 * Called when a button hits a surface: raises OnButtonHitSurface, then sends OnQuake up the
 * hierarchy.
 */
using UnityEngine;

public class LevelCompleteButtonEffect : MonoBehaviour
{
    public delegate void ButtonHitSurface();

    public ButtonHitSurface OnButtonHitSurface;

    public void OnHitTheSurface()
    {
        OnButtonHitSurface();
        SendMessageUpwards("OnQuake");
    }
}
