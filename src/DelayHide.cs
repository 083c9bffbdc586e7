/*
 * Deactivates its GameObject once delayTime seconds have passed since it was last enabled.
 */
using UnityEngine;

public class DelayHide : MonoBehaviour
{
    public float delayTime;

    float curDelayTime;

    private void OnEnable()
    {
        curDelayTime = delayTime+Time.time;
    }

    void Update ()
    {
        if (curDelayTime <= Time.time)
            gameObject.SetActive(false);
    }
}
