/*
 * Each LateUpdate runs after the player has moved, and rebuilds the camera from scratch. It eases
 * curDistance and curHeight toward the distance and height that SetRide chose, then places the
 * camera behind the player's yaw plus shiftAngle. ShakeCamera and ShakeCameraEnemy share the shake
 * fields, which LateUpdate counts down and turns into a fading random offset. The field of view
 * and far clip plane are eased only when their targets are positive.
 */
using UnityEngine;

// Game core: the run camera: follows the player from behind and above with damping, and shakes.
public class CameraFollow : MonoBehaviour
{
    public static CameraFollow Instance;
    public bool isFollowTarget = true, isAutoRotate = true;
    public float distance = 10, distanceDamping = 10, height = 5, heightDamping = 2, shiftAngle, shiftDamping = 3;
    public Vector3 targetPos = new Vector3(0, 1.5f, 0), targetRot;
    public float targetPosDamping = 3, targetRotDamping = 3;
    public float fieldOfView, fieldOfViewDamping = 3, farClipPlane, farDamping = 3;
    public float rideDistance = 12, rideHeight = 6, footDistance = 10, footHeight = 5;
    float shakeIntensity, shakeTime, shakeLength;
    float curDistance, curHeight;
    Camera cam;

    void Awake()
    {
        Instance = this;
        cam = GetComponent<Camera>();
        curDistance = distance;
        curHeight = height;
    }

    public void SetRide(bool ride)
    {
        distance = ride ? rideDistance : footDistance;
        height = ride ? rideHeight : footHeight;
    }

    public void ShakeCamera(float intensity, float time)
    {
        shakeIntensity = intensity;
        shakeTime = shakeLength = time;
    }

    // An enemy's shake never weakens a stronger one already going.
    public void ShakeCameraEnemy(float intensity, float length)
    {
        // Current strength is shakeIntensity * shakeTime / shakeLength: with intensity 1, length 2
        // and 1 s left, that is 0.5, so an enemy shake of 0.4 is dropped and one of 0.6 replaces
        // it.
        if (shakeTime > 0 && shakeIntensity * shakeTime / shakeLength > intensity) return;
        ShakeCamera(intensity, length);
    }

    void LateUpdate()
    {
        // With no player, the camera stays where it last was.
        if (!isFollowTarget || PlayerControl.Instance == null) return;
        float dt = Time.deltaTime;
        Transform target = PlayerControl.Instance.trans;
        // Lerp with damping * dt covers a fixed share of the gap each frame: distance 10 toward 12
        // with damping 10 at dt 0.02 moves 20%, to 10.4.
        curDistance = Mathf.Lerp(curDistance, distance, distanceDamping * dt);
        curHeight = Mathf.Lerp(curHeight, height, heightDamping * dt);
        // Pitch and roll come from targetRot; only yaw follows the player.
        Quaternion turn = Quaternion.Euler(targetRot.x, target.eulerAngles.y + shiftAngle, targetRot.z);
        Vector3 look = target.position + targetPos;
        Vector3 pos = look - turn * Vector3.forward * curDistance + Vector3.up * curHeight;
        if (shakeTime > 0)
        {
            shakeTime -= dt;
            // The offset shrinks linearly to zero over shakeLength; Max keeps the last frame's
            // negative time from flipping it.
            pos += Random.insideUnitSphere * shakeIntensity * Mathf.Max(0, shakeTime) / shakeLength;
        }
        transform.position = pos;
        if (isAutoRotate) transform.rotation = Quaternion.LookRotation(look - pos);
        if (cam == null) return;
        // A target of zero or less leaves the camera's own value untouched.
        if (fieldOfView > 0) cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, fieldOfView, fieldOfViewDamping * dt);
        if (farClipPlane > 0) cam.farClipPlane = Mathf.Lerp(cam.farClipPlane, farClipPlane, farDamping * dt);
    }
}
