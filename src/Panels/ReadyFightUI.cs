using System.Collections;
using UnityEngine;

// The ready-to-fight page: the 2-second clip "ReadyFightModelAnim" turns the stage between the role
// (time 0 or 2), the mount (1.5), the pet (1) and the weapon (0.5). A drag scrubs it (SetModelAnim), a
// tap or a release plays it to the next stop (PlayModelAnim); the buttons go out while it moves and come
// back when it stops, if isNeedRefeshBtnState.
public class ReadyFightUI : UPanelBase<ReadyFightUI>
{
    const string c_clip = "ReadyFightModelAnim";
    const float c_clipLength = 2f;

    public Animation modelAnim;
    public GameObject btnRoot;
    public bool isNeedRefeshBtnState;
    public string curTag;
    // Half the clip time of the current stop (0..1).
    public float curAnimLength;

    Coroutine m_stop;

    public void PlayBtnOutAnim()
    {
        btnRoot.SetActive(false);
    }

    // Holds the clip at the given time.
    public void SetModelAnim(float time)
    {
        modelAnim.Play(c_clip);
        AnimationState state = modelAnim[c_clip];
        state.speed = 0;
        state.time = Mathf.Clamp(time, 0, c_clipLength);
    }

    // Plays the clip from `from` for `length` seconds, backwards if asked, then holds it there.
    public void PlayModelAnim(float from, float length, bool backward)
    {
        modelAnim.Play(c_clip);
        AnimationState state = modelAnim[c_clip];
        state.speed = backward ? -1 : 1;
        state.time = from;
        if (m_stop != null) StopCoroutine(m_stop);
        m_stop = StartCoroutine(StopAt(backward ? from - length : from + length, length));
    }

    IEnumerator StopAt(float time, float length)
    {
        yield return new WaitForSeconds(length);
        m_stop = null;
        SetModelAnim(time);
        if (isNeedRefeshBtnState) btnRoot.SetActive(true);
    }
}
