/*
 * Slides the object into its resting local position from m_vec3From with an elastic ease each time
 * it is enabled. It fires m_eventStart when the tween starts and m_eventComplete when it ends.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using UnityEngine.Events;

public class TweenPosition : MonoBehaviour
{
    public float delayTime = 0;
    public Vector3 m_vec3From = new Vector3(0,-1280);
    public float duration = 0.8f;
    Vector3 m_vec3Rest = Vector3.zero;
    public UnityEvent m_eventStart;
    public UnityEvent m_eventComplete;
    public void OnEnable()
    {
        init();
    }

    public void Awake()
    {
        if (m_vec3Rest == Vector3.zero)
        {
            m_vec3Rest = transform.localPosition;            
        }
    }

    /// <summary>
    /// Resets to the resting position captured in Awake and pauses earlier tweens tagged with this
    /// component. From() then jumps to the offset and moves back; the default y of -1280 slides the
    /// object up from below.
    /// </summary>
    public void init()
    {
        transform.localPosition = m_vec3Rest;
        DOTween.Pause(this);
        transform.DOLocalMove(m_vec3From, duration).SetEase(Ease.OutElastic).SetDelay(delayTime).From().OnStart(()=> {
            m_eventStart.Invoke();
        }).OnComplete(()=> {
            m_eventComplete.Invoke();
        }).SetId(this);
    }


}
