/*
 * Blends the dwarf's animation clips by layer, the same way the cart does. Idle is moved to base
 * layer 0, action clips use layer 1, and the gravity clip uses layer 2. Start plays idle and
 * jump-in and hooks the pickup clip to the cart logic's pickup event.
 */
using UnityEngine;

public class DwarfAnimations : MonoBehaviour
{
    public Animation dwarfAnimation;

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
        // Idle is moved back down to layer 0 after blending, so the jump-in clip that follows on
        // layer 1 takes priority over it.
        dwarfAnimation[idle.name].layer = 0;
    }

    private void BlendToAnimation(AnimationClip clip, int layer = 1)
    {
        dwarfAnimation[clip.name].layer = layer;
        dwarfAnimation.Blend(clip.name);
    }

    private void StopAnimation(AnimationClip clip)
    {
        // Blending to weight 0 fades the clip out smoothly. A jump uses this to drop anticipation
        // before blending in the jump clip.
        dwarfAnimation.Blend(clip.name, 0);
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
        // Layer 2 lets the gravity clip override any layer-1 action clip.
        BlendToAnimation(gravityInversed, 2);
    }
}
