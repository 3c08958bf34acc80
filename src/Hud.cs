/*
 * Keeps the race HUD in step with the race logic and the current cart: the gold and boost counters
 * with their icon animations, the pause button, and which input scheme is active. Pause and resume
 * events hide or restore the pause button and turn the inputs off or back to the player's chosen
 * method. Level start, level end and game over show or hide the race HUD. AssignCart and
 * ReleaseCart must be called in pairs, because ReleaseCart unsubscribes from the stored cart.
 */
using UnityEngine;

public class Hud : MonoBehaviour
{
    public RaceLogic raceLogic;

    public Animation goldIconAnimation;
    public AnimationClip goldIconAnimationClip;

    public Animation boostIconAnimation;
    public AnimationClip boostIconAnimationClip;

    public TextMesh goldText;
    public TextMesh boostText;
    public Button pauseButton;

    public Transform raceHud;

    public InputDirectionalPad directionalPad;
    public CartInput cartTouchInput;
    public PipeInput pipeInput;

    private CartLogic cart;

    private void Start()
    {
        pauseButton.OnButtonPressed += OnPausePressed;

        raceLogic.OnResume += OnLogicResume;
        raceLogic.OnPause += OnLogicPause;
        raceLogic.OnLevelComplete += OnRaceEnded;
        raceLogic.OnGameOver += OnRaceEnded;
        raceLogic.OnLevelStart += OnRaceStarted;

        // Both counters start at "0" before any cart reports a pickup.
        UpdateGoldCount(0);
        UpdateBoostCount(0);
    }

    public void SetMenuInput(MenuInput menuInput)
    {
        cartTouchInput.SetInput(menuInput);
        // Every input is disabled first, so only the method chosen in the player's settings ends
        // up enabled.
        DisableControlMethods();
        SetControlMethod();
    }

    private void OnLevelRestart()
    {
        UpdateGoldCount(0);
        UpdateBoostCount(0);
    }

    public void AssignCart(CartLogic cartLogic)
    {
        cart = cartLogic;
        cart.OnPickedUpGold += OnPickedUpGold;
        cart.OnPickedUpSpeedBoost += OnPickedUpSpeedBoost;

        directionalPad.AssignCart(cartLogic);
        cartTouchInput.AssignCart(cartLogic.cartControl);
    }

    public void ReleaseCart()
    {
        // These removals match the additions in AssignCart, so the old cart stops updating this
        // HUD.
        cart.OnPickedUpGold -= OnPickedUpGold;
        cart.OnPickedUpSpeedBoost -= OnPickedUpSpeedBoost;

        directionalPad.ReleaseCart();
        cartTouchInput.ReleaseCart();
    }

    private void Update()
    {
    }

    private void PlayPickupAnimation(Animation anim, AnimationClip animClip)
    {
        // Rewinding to time 0 restarts the icon clip even if it is still playing from an earlier
        // pickup.
        anim[animClip.name].normalizedTime = 0f;
        anim.Play(animClip.name);
    }

    private void OnPickedUpGold(int gold)
    {
        PlayPickupAnimation(goldIconAnimation, goldIconAnimationClip);
        UpdateGoldCount(gold);
    }

    private void OnPickedUpSpeedBoost(int boost)
    {
        PlayPickupAnimation(boostIconAnimation, boostIconAnimationClip);
        UpdateBoostCount(boost);
    }

    private void UpdateGoldCount(int gold)
    {
        goldText.text = gold.ToString();
    }

    private void UpdateBoostCount(int boost)
    {
        boostText.text = boost.ToString();
    }

    private void OnLogicPause()
    {
        pauseButton.Hide();
        DisableControlMethods();
    }

    private void DisableControlMethods()
    {
        pipeInput.DisableInput();
        directionalPad.DisableInput();
        cartTouchInput.DisableInput();
    }

    private void SetControlMethod()
    {
        // The directional pad setting enables only the pad. The touch setting enables both cart
        // touch input and pipe input. Any other value leaves every input disabled.
        switch (raceLogic.playerSettings.Data.ControlMethod)
        {
            case PlayerProfileData.ControlMethodType.DirectionalPad:
                directionalPad.EnableInput();
                break;
            case PlayerProfileData.ControlMethodType.Touch:
                cartTouchInput.EnableInput();
                pipeInput.EnableInput();
                break;
        }
    }

    private void OnLogicResume()
    {
        pauseButton.Activate();
        SetControlMethod();
    }

    private void OnRaceEnded()
    {
        // SetActiveRecursively switches off raceHud and all of its children, and the same call
        // turns them back on when a race starts.
        raceHud.gameObject.SetActiveRecursively(false);
    }

    private void OnRaceStarted()
    {
        raceHud.gameObject.SetActiveRecursively(true);
    }

    private void OnPausePressed()
    {
        raceLogic.Pause(true);
    }
}
