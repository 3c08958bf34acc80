/*
 * When the belly button is pressed, it reports the rub_belly achievement, blends the belly clip in
 * on layer 1 and plays its sound.
 */
using UnityEngine;

public class DwarfBellyButton : MonoBehaviour
{
    public Button belly;

    public AnimationClip bellyAnimationClip;
    public Animation bellyAnimation;
    public AudioSource bellyAudio;

    private void Start()
    {
        belly.OnButtonPressed += OnBellyButton;
    }

    private void OnBellyButton()
    {
        GameCenter.ReportAchievement("rub_belly");

        bellyAnimation[bellyAnimationClip.name].layer = 1;
        bellyAnimation.Blend(bellyAnimationClip.name);

        bellyAudio.Play();
    }
}
