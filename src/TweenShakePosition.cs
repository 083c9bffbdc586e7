/*
 * Shakes the object's local position repeatedly while it is enabled. Enabling restores the
 * position captured in Awake and starts a loop that issues a shake after delay every cycleTime
 * seconds, or only once when oneTime is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
public class TweenShakePosition : MonoBehaviour
{
    public float delay = 0.2f;
    public float duration = 0.3f;
    public Vector3 strenth = new Vector3(15, 15, 0);
    public int vibrato = 50;
    public float randomess = 90;
    public bool oneTime = false;
    public float cycleTime = 4f;
    Vector3 position = Vector3.zero;
    public void Awake()
    {
        if(position == Vector3.zero)
        {
            position = transform.localPosition;
        }
    }

    public void OnEnable()
    {
        transform.localPosition = position;
        DOTween.Pause(this);
        StartCoroutine("coroutne_play");
    }

    IEnumerator coroutne_play()
    {
        do
        {
            // Pausing tweens tagged with this component first stops an unfinished shake before the
            // new one starts.
            DOTween.Pause(this);
            transform.DOShakePosition(duration, strenth, vibrato, randomess).SetDelay(delay).SetId<Tweener>(this);
            if (oneTime)
            {
                yield break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }
}
