/*
 * Shakes the camera once, using shakeIntensity and shakeTime, when a Player-tagged collider
 * enters, then destroys this object.
 */
using UnityEngine;
public class ShakeCameraTrigger : MonoBehaviour {

    public int containerId = 0;
    private bool isTriggered = false;
    public float shakeTime;
    public float shakeIntensity;
    void OnTriggerEnter(Collider col)
    {
        if (isTriggered)
            return;

        if (col.CompareTag("Player"))
        {
            CameraFollow.Instance.ShakeCamera(shakeIntensity, shakeTime);
            // The flag blocks repeat enters that arrive before the deferred Destroy takes effect.
            isTriggered = true;
            Destroy(this.gameObject);
        }   
    }
}
