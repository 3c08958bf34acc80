/*
 * Blends the cart's animation clips on layers. Idle sits on layer 0 under everything, the action
 * clips go on layer 1, and the gravity clip goes on layer 2 above them. Start begins idle and the
 * jump-in clip and subscribes the pickup clip to the cart logic's pickup event.
 */
using UnityEngine;

public class CartAnimations : MonoBehaviour
{
    public Animation cartAnimation;

    public AnimationClip idle;
    public AnimationClip jumpIn;
    public AnimationClip pickup;
    public AnimationClip speedUp;

    public AnimationClip jump;
    public AnimationClip jumpAnticipation;

    public AnimationClip gravityInversed;

    public CartLogic cartLogic;

    private void Start()
    {
        StartIdle();
        JumpIn();

        cartLogic.OnPickUpEffect += OnPickupEffect;
    }

    private void Update()
    {
    }

    private void StartIdle()
    {
        BlendToAnimation(idle);
        // BlendToAnimation has just put idle on layer 1, so it is moved down to layer 0. Layer-1
        // clips such as jumpIn then play over idle instead of sharing a layer with it.
        cartAnimation[idle.name].layer = 0;
    }

    private void BlendToAnimation(AnimationClip clip, int layer = 1)
    {
        cartAnimation[clip.name].layer = layer;
        cartAnimation.Blend(clip.name);
    }

    private void StopAnimation(AnimationClip clip)
    {
        // Blending toward weight 0 fades the clip out instead of stopping it at once. Jump uses
        // this to clear the anticipation pose before the jump clip blends in.
        cartAnimation.Blend(clip.name, 0);
    }

    public void JumpIn()
    {
        BlendToAnimation(jumpIn);
    }

    private void OnPickupEffect()
    {
        BlendToAnimation(pickup);
    }

    private void OnSpeedBoostOnEffect()
    {
        BlendToAnimation(speedUp);
    }

    private void OnJumpEffect()
    {
        StopAnimation(jumpAnticipation);
        BlendToAnimation(jump);
    }

    private void OnJumpAnticipationEffect()
    {
        BlendToAnimation(jumpAnticipation);
    }

    private void OnJumpAnticipationCancelledEffect()
    {
        StopAnimation(jumpAnticipation);
    }

    private void OnGravityInversedEffect()
    {
        // Layer 2 ranks above the layer-1 clips, so the gravity clip overrides them while it
        // plays.
        BlendToAnimation(gravityInversed, 2);
    }
}
