/*
 * Extends the engine's Button: it shrinks to 90% of its scale while pressed, restores that scale
 * on release, and can log each click through GameHelper.sendLogButton before the normal click
 * runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The game's button: shrinks a little while pressed (needChangeScale) and can log its clicks (needSendPageLog).
public class UButton : Button, IPointerDownHandler, IPointerUpHandler
{
    public bool needChangeScale = true;
    public bool needSendPageLog;
    Vector3 m_scale = Vector3.one;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!needChangeScale) return;
        // The scale is taken fresh at each press, so a scale set since the last press is the one
        // release restores.
        m_scale = transform.localScale;
        transform.localScale = m_scale * 0.9f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (needChangeScale) transform.localScale = m_scale;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        // The parent's name is logged as the page, or "" when the button has no parent.
        if (needSendPageLog) GameHelper.sendLogButton(transform.parent != null ? transform.parent.name : "", name);
        base.OnPointerClick(eventData);
    }
}
