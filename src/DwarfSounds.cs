/*
 * Plays a voice line for gold, mega gold and speed-boost pickups by subscribing to the cart
 * logic's pickup events in Start. The boost total passed in does not change which line plays.
 */
using UnityEngine;

public class DwarfSounds : MonoBehaviour
{
    public AudioHandler soundGoldVO;
    public AudioHandler soundGravityChangeVO;
    public AudioHandler soundMegaVO;
    public AudioHandler soundSpeedBoostVO;
    public AudioHandler soundStartVO;

    public CartLogic cartLogic;

    private void Start()
    {
        cartLogic.OnPickedUpGoldEffect += OnPickupGold;
        cartLogic.OnPickedUpSpeedBoost += OnPickupSpeedBoost;
        cartLogic.OnPickedUpMegaGoldEffect += OnPickupMegaGold;
    }

    private void OnPickupGold()
    {
        soundGoldVO.Play();
    }

    private void OnPickupMegaGold()
    {
        soundMegaVO.Play();
    }

    private void OnPickupSpeedBoost(int totalBoostPickedUp)
    {
        soundSpeedBoostVO.Play();
    }

    private void OnPickupGravityChange()
    {
        soundGravityChangeVO.Play();
    }
}
