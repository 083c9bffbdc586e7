/*
 * Animates one coin image: after the delay it shrinks while travelling along path, fades out, and
 * destroys itself when the path ends.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Howin;

public class FlyCoin2DManager : MonoBehaviour
{
    public Vector3[] path;

    public Animator pocketAnimator;

    private Tweener pathTween;
    private float m_delay;
    private Image image;

    private void Start()
    {
        image = GetComponent<Image>();
    }

    public void Play(float delay, bool playAnim)
    {
        gameObject.SetActive(true);

        m_delay = delay;

        image = image ?? GetComponent<Image>();
        // The fade ends 1.3 s after the delay, before the 1.5 s path finishes; the pocket shakes
        // then only if playAnim is set.
        image.DOFade(0, 0.5f).SetDelay(delay + 0.8f).SetEase(Ease.OutSine).OnComplete(delegate
            {
                if (playAnim)
                {
                    pocketAnimator.SetTrigger("pocketShake");
                    USoundManager.Play("金币掉落");
                }
            }).SetAutoKill(false);

        transform.DOScale(0.7f, 1.5f).SetDelay(delay).SetAutoKill(false);

        PlayTween(playAnim);
    }

    public void Reset()
    {
        // The tweens are kept alive with SetAutoKill(false), so rewinding here restores the start
        // scale and opacity.
        transform.DORewind(true);
        image.DORewind(true);
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
    }

    private void PlayTween(bool playAnim)
    {
        transform.DOLocalPath(path, 1.5f, PathType.CatmullRom, PathMode.Ignore).SetDelay(m_delay).SetAutoKill(false)
            .OnComplete(() => { Destroy(gameObject); });
    }
}
