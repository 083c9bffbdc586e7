// Replacement for DOTween Pro's DOTweenAnimation component (DG.Tweening): builds one tween from its inspector fields and animates its object.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum DOTweenAnimationType
    {
        None, Move, LocalMove, Rotate, LocalRotate, Scale, Color, Fade,
        PunchPosition, PunchRotation, PunchScale, ShakePosition, ShakeRotation, ShakeScale
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public float delay;
        public float duration = 1;
        public Ease easeType = Ease.OutQuad;
        public AnimationCurve easeCurve;
        public LoopType loopType = LoopType.Restart;
        public int loops = 1;
        public string id = "";
        public bool isRelative, isFrom, isIndependentUpdate;
        public bool autoKill = true, autoPlay = true;
        public DOTweenAnimationType animationType;
        public float endValueFloat;
        public Vector3 endValueV3;
        public Color endValueColor = new Color(1, 1, 1, 1);
        public RotateMode optionalRotationMode = RotateMode.Fast;
        public int optionalInt0 = 10;      // punch/shake vibrato
        public float optionalFloat0 = 1;   // punch elasticity, shake randomness
        public UnityEvent onComplete;
        [NonSerialized] public Tween tween;

        void Start() { if (tween == null || !tween.IsActive()) CreateTween(); }
        void OnDestroy() => tween.Kill();

        public void CreateTween()
        {
            tween.Kill();
            tween = null;
            Transform t = transform;
            Graphic g = GetComponent<Graphic>();
            Tweener tw;
            switch (animationType)
            {
                case DOTweenAnimationType.Move: tw = t.DOMove(endValueV3, duration); break;
                case DOTweenAnimationType.LocalMove: tw = t.DOLocalMove(endValueV3, duration); break;
                case DOTweenAnimationType.Rotate: tw = t.DORotate(endValueV3, duration, optionalRotationMode); break;
                case DOTweenAnimationType.LocalRotate: tw = t.DOLocalRotate(endValueV3, duration, optionalRotationMode); break;
                case DOTweenAnimationType.Scale: tw = t.DOScale(endValueV3, duration); break;
                case DOTweenAnimationType.PunchPosition: tw = t.DOPunchPosition(endValueV3, duration, optionalInt0, optionalFloat0); break;
                case DOTweenAnimationType.PunchRotation: tw = t.DOPunchRotation(endValueV3, duration, optionalInt0, optionalFloat0); break;
                case DOTweenAnimationType.PunchScale: tw = t.DOPunchScale(endValueV3, duration, optionalInt0, optionalFloat0); break;
                case DOTweenAnimationType.ShakePosition: tw = t.DOShakePosition(duration, endValueV3, optionalInt0, optionalFloat0); break;
                case DOTweenAnimationType.ShakeRotation: tw = t.DOShakeRotation(duration, endValueV3, optionalInt0, optionalFloat0); break;
                case DOTweenAnimationType.ShakeScale: tw = t.DOShakeScale(duration, endValueV3, optionalInt0, optionalFloat0); break;
                // A Color tween is built only when the object has a Graphic. Without one, the
                // switch falls to default and no tween is made, whereas DOTween Pro's component
                // also colours SpriteRenderers and Renderer materials.
                case DOTweenAnimationType.Color when g != null: tw = g.DOColor(endValueColor, duration); break;
                case DOTweenAnimationType.Fade when g != null: tw = g.DOFade(endValueFloat, duration); break;
                case DOTweenAnimationType.Fade when GetComponent<CanvasGroup>() is CanvasGroup cg && cg != null:
                    tw = Tweens.Make(cg, () => cg.alpha, a => cg.alpha = a, endValueFloat, duration, Tweens.LerpF, (a, b) => a + b); break;
                default: return;
            }
            tw.SetDelay(delay).SetLoops(loops, loopType).SetAutoKill(autoKill).SetUpdate(isIndependentUpdate).SetRelative(isRelative)
              .OnComplete(() => onComplete?.Invoke());
            if (easeType == Ease.INTERNAL_Custom && easeCurve != null) tw.SetEase(easeCurve); else tw.SetEase(easeType);
            if (!string.IsNullOrEmpty(id)) tw.SetId(id);
            if (isFrom) tw.From();
            if (!autoPlay) tw.Pause();
            tween = tw;
        }

        Tween Ensure() { if (tween == null || !tween.IsActive()) CreateTween(); return tween; }

        public void DOPlay() => Ensure().Play();
        public void DOPause() => tween.Pause();
        public void DORestart() => DORestart(false);
        // fromHere: build the tween again so it starts from where the object is now.
        public void DORestart(bool fromHere) { if (fromHere) CreateTween(); Ensure().Restart(); }
        public void DORewind() => tween.Rewind();
        public void DOPlayForward() => Ensure().PlayForward();
        public void DOPlayBackwards() => Ensure().PlayBackwards();
        public void DOComplete() => tween.Complete();
        public void DOKill() { tween.Kill(); tween = null; }
    }
}
