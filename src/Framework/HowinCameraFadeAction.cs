using System.Collections;
using UnityEngine;

public enum HowinCameraFadeType { Fade_In, Fade_Out }

// Base of a camera fade step (RoadEnterCameraFade): Play, run as a coroutine, calls OnFade at the start, OnUpdate
// with the progress 0..1 each frame, OnEnd at the end; OnGUI draws.
public class HowinCameraFadeAction
{
    public HowinCameraFadeType fadeType;

    public IEnumerator Play(HowinCameraFadeType type, float duration)
    {
        fadeType = type;
        OnFade();
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            OnUpdate(t / duration);
            yield return null;
        }
        OnUpdate(1f);
        OnEnd();
    }

    protected virtual void OnFade() { }
    protected virtual void OnUpdate(float progressVal) { }
    protected virtual void OnEnd() { }
    public virtual void OnGUI(Rect guiRect) { }
}
