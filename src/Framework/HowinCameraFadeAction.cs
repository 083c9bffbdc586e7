using UnityEngine;

public enum HowinCameraFadeType { Fade_In, Fade_Out }

// Base of a camera fade step (RoadEnterCameraFade): a fade runner (none in this game yet) calls OnFade at the
// start, OnUpdate with the progress 0..1, OnEnd at the end, OnGUI to draw.
public class HowinCameraFadeAction
{
    public HowinCameraFadeType fadeType;

    protected virtual void OnFade() { }
    protected virtual void OnUpdate(float progressVal) { }
    protected virtual void OnEnd() { }
    public virtual void OnGUI(Rect guiRect) { }
}
