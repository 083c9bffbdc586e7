// The game's decoration tween: the decoration's material shows a level texture; PlayTween runs the material's
// vertex wobble (its "_TweenTime" goes 0 to 1) for the tween of that index.
using DG.Tweening;
using UnityEngine;

public class VertTween : MonoBehaviour
{
    public Material mat;
    // The mesh size a texture is scaled against.
    public float meshW = 128f;
    public float meshH = 128f;
    public float duration = 0.5f;
    Tweener tween;

    public void SetTexture(Texture tex, int width, int height)
    {
        mat.mainTexture = tex;
        mat.SetFloat("_TexW", width);
        mat.SetFloat("_TexH", height);
    }

    public void PlayTween(int index)
    {
        tween.Kill(false);
        mat.SetFloat("_TweenIndex", index);
        mat.SetFloat("_TweenTime", 0f);
        tween = DOTween.To(() => 0f, v => mat.SetFloat("_TweenTime", v), 1f, duration);
    }
}
