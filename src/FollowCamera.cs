/*
 * Keeps the camera behind a target, following its Y and Z. Y is clamped, X is held at 0 plus the
 * offset of the animated sidewaysTransition, and only Y and Z are smoothed. Start fades a screen
 * texture from gray to clear. ToggleSideways moves to a fixed side offset and Y lock and plays a
 * transition clip. When returning, LateUpdate raises OnPlatformCameraTransitionEnd once the end
 * clip passes percentageToGetPipeControl. StopFollowing freezes the target position at its last
 * computed value.
 */
using UnityEngine;
using System.Collections;

public class FollowCamera : MonoBehaviour
{
    public delegate void PlatformCameraTransitionEnd();

    public float distanceFromObject;
    public float clampDistanceY;
    public float followFactorY;
    public float followFactorZ;
    /// <summary>
    /// This is a fraction of the end clip's normalized time. For example, 0.8 hands back control
    /// 80% of the way through the clip.
    /// </summary>
    public float percentageToGetPipeControl = 0.8f;

    public Vector3 sidewaysOffset;
    public float sidewaysYLock;

    public Transform sidewaysTransition;
    public Animation sidewaysTransitionAnimation;
    public AnimationClip sidewaysTransitionStart;
    public AnimationClip sidewaysTransitionEnd;

    public GUITexture fadeTexture;
    public float fadeTime = 1.0f;

    private Transform objectToFollow;

    private bool shouldFollow = true;
    private bool useSidewaysOffset;
    private Vector3 lastOptimalPosition;
    private float initialFOV;
    private bool stoppingSidewaysCamera;
    public PlatformCameraTransitionEnd OnPlatformCameraTransitionEnd;

    private IEnumerator Start()
    {
        initialFOV = camera.fieldOfView;

        float lerpValue = 0.0f;
        // Each frame adds deltaTime / fadeTime, so the fade lasts about fadeTime seconds. After
        // that the texture object is switched off.
        while (lerpValue < 1.0f)
        {
            lerpValue += Time.deltaTime / fadeTime;
            fadeTexture.color = Color.Lerp(Color.gray, Color.clear, lerpValue);
            yield return null;
        }

        fadeTexture.gameObject.SetActiveRecursively(false);
    }

    public void Reset()
    {
        // Reset snaps straight to the target position without smoothing and clears the sideways
        // transform, so the next frame starts from a neutral view.
        transform.position = OptimalPosition();
        useSidewaysOffset = false;
        shouldFollow = true;

        sidewaysTransitionAnimation.Stop();
        sidewaysTransition.localPosition = Vector3.zero;
        sidewaysTransition.localRotation = Quaternion.identity;
    }

    public void ResetFOV()
    {
        animation.Stop();
        camera.fieldOfView = initialFOV;
    }

    public bool IsSideways
    {
        get { return useSidewaysOffset; }
    }

    public void SetTransformToFollow(Transform follow)
    {
        objectToFollow = follow;
        transform.position = OptimalPosition();

        // The broadcast reaches this object and its children, so effects such as CameraFovEffect
        // can rebind to the new target's cart.
        transform.BroadcastMessage("OnFollowingObject", follow.gameObject);
    }

    private void LateUpdate()
    {
        if (objectToFollow == null)
            return;

        // Only ToggleSideways sets this flag, when it leaves sideways mode, and it is cleared
        // here, so the event fires once per return.
        if (stoppingSidewaysCamera && sidewaysTransitionAnimation[sidewaysTransitionEnd.name].normalizedTime >= percentageToGetPipeControl)
        {
            stoppingSidewaysCamera = false;
            OnPlatformCameraTransitionEnd();
        }

        // The transition's world position is added to the follow position, and its rotation
        // replaces the camera's own.
        Vector3 position = OptimalPosition() + sidewaysTransition.transform.position;
        Quaternion rotation = sidewaysTransition.rotation;

        if (useSidewaysOffset)
        {
            position += sidewaysOffset;
            position.y = sidewaysYLock;
        }

        // Each frame covers part of the remaining gap. With deltaTime 0.02 and followFactorY 5 the
        // factor is 0.1, so the camera moves 10% closer in Y. X is copied without smoothing.
        float tempY = Mathf.Lerp(transform.position.y, position.y, Time.deltaTime * followFactorY);
        float tempZ = Mathf.Lerp(transform.position.z, position.z, Time.deltaTime * followFactorZ);

        Vector3 tempPosition = new Vector3(position.x, tempY, tempZ);
        transform.position = tempPosition;

        transform.rotation = rotation;
    }

    private Vector3 OptimalPosition()
    {
        // With no target, the current position is returned so the camera stays where it is.
        if (objectToFollow == null)
            return transform.position;

        // After StopFollowing, the last computed position is reused, so the camera no longer
        // advances with the target.
        if (!shouldFollow)
            return lastOptimalPosition;

        // For example, with clampDistanceY 3 a target at y 5 gives 3, and with distanceFromObject
        // 10 a target at z 100 puts the camera at z 90.
        float clampY = Mathf.Clamp(objectToFollow.transform.position.y, -clampDistanceY, clampDistanceY);
        Vector3 position = new Vector3(0, clampY, objectToFollow.transform.position.z - distanceFromObject);
        lastOptimalPosition = position;

        return position;
    }

    public void StopFollowing()
    {
        shouldFollow = false;
    }

    public void ToggleSideways()
    {
        useSidewaysOffset = !useSidewaysOffset;

        if (useSidewaysOffset)
        {
            sidewaysTransitionAnimation.Play(sidewaysTransitionStart.name);
        }
        else
        {
            sidewaysTransitionAnimation.Play(sidewaysTransitionEnd.name);
            stoppingSidewaysCamera = true;
        }
    }
}
