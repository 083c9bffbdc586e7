/*
 * Plays an elastic pop that scales the object up from 0.8 to its resting scale, once or
 * repeatedly. init restores the resting scale captured in Awake, pauses tweens tagged with this
 * component and restarts the coroutine. Enabling calls init when auto is set, and disabling stops
 * the loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
public class TweenPop : MonoBehaviour
{
    public float delay = 0;
    public float duration = 0.8f;
    private Ease easeType = Ease.OutElastic;
    Vector3 m_vec3Scale = Vector3.zero;
    public float cycleTime = 4f;
    public bool oneTime = true;
    public bool auto = true;
    public void Awake()
    {
        if (m_vec3Scale == Vector3.zero)
        {
            m_vec3Scale = transform.localScale;
        }
    }

    public void OnEnable()
    {
        if (auto) init();
    }

    /// <summary>
    /// One cycle waits delay, starts the pop, then waits cycleTime. With delay 0 and cycleTime 4, a
    /// pop begins every 4 seconds while the component is enabled.
    /// </summary>
    IEnumerator coroutne_play()
    {
        do
        {
            yield return new WaitForSeconds(delay);
            transform.DOScale(new Vector3(0.8f, 0.8f, 1), duration).SetEase(easeType).From().SetId(this);
            if (oneTime)
            {
                yield break;
            }
            yield return new WaitForSeconds(cycleTime);
        } while (isActiveAndEnabled);
    }

    public void init(float delay)
    {
        this.delay = delay;
        init();
    }

    public void init()
    {
        transform.localScale = m_vec3Scale;
        DOTween.Pause(this);
        if (isActiveAndEnabled)
        {
            // Started and stopped by name, because StopCoroutine with a string only stops
            // coroutines started by name. Stopping first prevents two loops from running at once.
            StopCoroutine("coroutne_play");
            StartCoroutine("coroutne_play");
        }
    }

    public void OnDisable()
    {
        StopCoroutine("coroutne_play");
    }
}
