/*
 * Plays a camera animation clip when the followed cart's speed boost starts or stops, choosing the
 * platform-mode clips while the cart reports platform mode. OnFollowingObject arrives whenever a
 * new target is followed and moves the boost-event subscriptions from the old cart to the new one.
 */
using UnityEngine;

public class CameraFovEffect : MonoBehaviour
{
    public AnimationClip boostInAnimation;
    public AnimationClip boostOutAnimation;
    public AnimationClip platformBoostInAnimation;
    public AnimationClip platformBoostOutAnimation;
    public Animation boostAnimationObject;

    private CartControl cartControl;

    private void OnFollowingObject(GameObject following)
    {
        // Before switching carts, the boost-out clip is played so the camera does not stay in its
        // boosted look, and the old handlers are removed so the previous cart stops driving this
        // camera.
        if (cartControl)
        {
            OnSpeedBoostOffEffect();
            cartControl.OnSpeedBoostOn -= OnSpeedBoostOnEffect;
            cartControl.OnSpeedBoostOff -= OnSpeedBoostOffEffect;
        }

        cartControl = following.GetComponentInChildren<CartControl>();

        cartControl.OnSpeedBoostOn += OnSpeedBoostOnEffect;
        cartControl.OnSpeedBoostOff += OnSpeedBoostOffEffect;
    }

    private void OnSpeedBoostOnEffect()
    {
        CrossFadeToAnimation(cartControl.IsInPlatformMode ? platformBoostInAnimation : boostInAnimation);
    }

    private void OnSpeedBoostOffEffect()
    {
        CrossFadeToAnimation(cartControl.IsInPlatformMode ? platformBoostOutAnimation : boostOutAnimation);
    }

    private void CrossFadeToAnimation(AnimationClip clip)
    {
        boostAnimationObject.CrossFade(clip.name);
    }
}
