// Replacement for DOTween's shortcut extensions (DG.Tweening): DOMove/DOScale/DORotate/DOPunch*/DOShake*/DOPath on Transform, RectTransform and UI widgets.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The fixed seed replays the same shake offsets on every run, unlike DOTween, whose shakes
        /// differ from run to run.
        /// </summary>
        static readonly System.Random rng = new System.Random(12345);

        static Tweener V3(Component c, Func<Vector3> get, Action<Vector3> set, Vector3 end, float dur, bool snap = false)
            => Tweens.Make(c, get, snap ? v => set(new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z))) : set, end, dur, Tweens.LerpV3, (a, b) => a + b);
        static Tweener F(Component c, Func<float> get, Action<float> set, float end, float dur, bool snap = false)
            => Tweens.Make(c, get, snap ? v => set(MathF.Round(v)) : set, end, dur, Tweens.LerpF, (a, b) => a + b);
        static Vector3 With(Vector3 v, int axis, float x) { if (axis == 0) v.x = x; else if (axis == 1) v.y = x; else v.z = x; return v; }
        static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        // Transform: position, local position, scale
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.position, v => t.position = v, endValue, duration, snapping);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.position.x, x => t.position = With(t.position, 0, x), endValue, duration, snapping);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.position.y, x => t.position = With(t.position, 1, x), endValue, duration, snapping);
        public static Tweener DOMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.position.z, x => t.position = With(t.position, 2, x), endValue, duration, snapping);
        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) => V3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, snapping);
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.localPosition.x, x => t.localPosition = With(t.localPosition, 0, x), endValue, duration, snapping);
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.localPosition.y, x => t.localPosition = With(t.localPosition, 1, x), endValue, duration, snapping);
        public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration, bool snapping = false) => F(t, () => t.localPosition.z, x => t.localPosition = With(t.localPosition, 2, x), endValue, duration, snapping);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) => V3(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        public static Tweener DOScale(this Transform t, float endValue, float duration) => DOScale(t, new Vector3(endValue, endValue, endValue), duration);
        public static Tweener DOScaleX(this Transform t, float endValue, float duration) => F(t, () => t.localScale.x, x => t.localScale = With(t.localScale, 0, x), endValue, duration);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) => F(t, () => t.localScale.y, x => t.localScale = With(t.localScale, 1, x), endValue, duration);
        public static Tweener DOScaleZ(this Transform t, float endValue, float duration) => F(t, () => t.localScale.z, x => t.localScale = With(t.localScale, 2, x), endValue, duration);

        // Rotation: Fast turns each axis the short way, FastBeyond360 goes through the given angles, *AxisAdd adds the angles to the start rotation.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, false, endValue, duration, mode);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) => Rotate(t, true, endValue, duration, mode);
        static Tweener Rotate(Transform t, bool local, Vector3 end, float dur, RotateMode mode)
        {
            Func<Quaternion> getQ = () => local ? t.localRotation : t.rotation;
            Action<Quaternion> setQ = q => { if (local) t.localRotation = q; else t.rotation = q; };
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                Quaternion q0 = Quaternion.identity;
                return V3(t, () => { q0 = getQ(); return Vector3.zero; },
                    v => setQ(mode == RotateMode.LocalAxisAdd ? q0 * Quaternion.Euler(v) : Quaternion.Euler(v) * q0), end, dur);
            }
            Func<Vector3> getE = () => local ? t.localEulerAngles : t.eulerAngles;
            Action<Vector3> setE = v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; };
            if (mode == RotateMode.FastBeyond360) return V3(t, getE, setE, end, dur);
            return Tweens.Make(t, getE, setE, end, dur, (a, b, k) => new Vector3(a.x + Delta(a.x, b.x) * k, a.y + Delta(a.y, b.y) * k, a.z + Delta(a.z, b.z) * k), (a, b) => a + b);
        }
        static float Delta(float from, float to) { float d = (to - from) % 360; if (d > 180) d -= 360; else if (d < -180) d += 360; return d; }

        // Punch: swings towards the punch vector and back, vibrato half-swings, fading out to the start value.
        public static Tweener DOPunchPosition(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
            => Punch(t, () => t.localPosition, v => t.localPosition = v, punch, duration, vibrato, elasticity);
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Punch(t, () => t.localScale, v => t.localScale = v, punch, duration, vibrato, elasticity);
        public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
            => Punch(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, vibrato, elasticity);
        static Tweener Punch(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3 punch, float dur, int vibrato, float elasticity)
        {
            Vector3 start = Vector3.zero;
            return Tweens.Custom(t, dur, () => start = get(), e =>
            {
                float s = MathF.Sin(e * Math.Max(1, vibrato) * MathF.PI);
                if (s < 0) s *= Math.Max(0, Math.Min(elasticity, 1));
                set(start + punch * (s * (1 - e)));
            }, Ease.Linear);
        }

        // Shake: a new random offset every 1/vibrato seconds, scaled by strength and shrinking to nothing at the end.
        public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => DOShakePosition(t, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        /// <summary>
        /// In this stub, snapping is never read, so shaken positions are not rounded. DOTween
        /// rounds them to whole values when snapping is true.
        /// </summary>
        public static Tweener DOShakePosition(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool snapping = false, bool fadeOut = true)
            => Shake(t, () => t.localPosition, v => t.localPosition = v, duration, strength, vibrato, randomness, fadeOut);
        public static Tweener DOShakeRotation(this Transform t, float duration, float strength = 90, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => DOShakeRotation(t, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => Shake(t, () => t.localEulerAngles, v => t.localEulerAngles = v, duration, strength, vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform t, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => DOShakeScale(t, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        public static Tweener DOShakeScale(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90, bool fadeOut = true)
            => Shake(t, () => t.localScale, v => t.localScale = v, duration, strength, vibrato, randomness, fadeOut);
        static Tweener Shake(Transform t, Func<Vector3> get, Action<Vector3> set, float dur, Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 start = Vector3.zero, offset = Vector3.zero;
            int steps = Math.Max(1, (int)MathF.Round(vibrato * dur)), last = -1;
            float w = Math.Max(0, Math.Min(randomness / 180f, 1));
            Func<float, float> r = sign => sign * (1 - w) + w * (float)(rng.NextDouble() * 2 - 1);
            return Tweens.Custom(t, dur, () => { start = get(); last = -1; }, e =>
            {
                int k = Math.Min((int)(e * steps), steps - 1);
                if (k != last) { last = k; float sign = k % 2 == 0 ? 1 : -1; offset = new Vector3(strength.x * r(sign), strength.y * r(-sign), strength.z * r(sign)); }
                set(e >= 1 ? start : start + offset * (fadeOut ? 1 - e : 1));
            }, Ease.Linear);
        }

        // Paths: from the current position through the waypoints, at even speed along the chords, straight or Catmull-Rom curved.
        public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
            => Path(t, () => t.position, v => t.position = v, path, duration, pathType);
        public static Tweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
            => Path(t, () => t.localPosition, v => t.localPosition = v, path, duration, pathType);
        static Tweener Path(Transform t, Func<Vector3> get, Action<Vector3> set, Vector3[] waypoints, float dur, PathType type)
        {
            var p = new List<Vector3>();
            var at = new List<float>();
            return Tweens.Custom(t, dur, () =>
            {
                p.Clear(); p.Add(get()); p.AddRange(waypoints); at.Clear(); at.Add(0);
                for (int i = 1; i < p.Count; i++) at.Add(at[i - 1] + (p[i] - p[i - 1]).magnitude);
            }, e =>
            {
                if (p.Count < 2) return;
                float d = e * at[at.Count - 1];
                int i = 0;
                while (i < p.Count - 2 && d > at[i + 1]) i++;
                float seg = at[i + 1] - at[i], u = seg > 0 ? (d - at[i]) / seg : 1;
                if (type == PathType.Linear) { set(p[i] + (p[i + 1] - p[i]) * u); return; }
                // On a Catmull-Rom path, speed is even only across the chords. Within a segment
                // the point follows u directly, while DOTween keeps paths at constant speed along
                // the curve itself.
                Vector3 a = p[Math.Max(i - 1, 0)], b = p[i], c = p[i + 1], q = p[Math.Min(i + 2, p.Count - 1)];
                set(((b * 2) + (c - a) * u + (a * 2 - b * 5 + c * 4 - q) * (u * u) + (b * 3 - a - c * 3 + q) * (u * u * u)) * 0.5f);
            });
        }

        // RectTransform
        public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false)
            => Tweens.Make(t, () => t.anchoredPosition, snapping ? v => t.anchoredPosition = new Vector2(MathF.Round(v.x), MathF.Round(v.y)) : (Action<Vector2>)(v => t.anchoredPosition = v),
                endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);
        public static Tweener DOAnchorPos3D(this RectTransform t, Vector3 endValue, float duration, bool snapping = false)
            => V3(t, () => t.anchoredPosition3D, v => t.anchoredPosition3D = v, endValue, duration, snapping);

        // UI widgets
        public static Tweener DOFade(this Graphic g, float endValue, float duration)
            => F(g, () => g.color.a, a => { var c = g.color; c.a = a; g.color = c; }, endValue, duration);
        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
            => Tweens.Make(g, () => g.color, c => g.color = c, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b);
        public static Tweener DOFillAmount(this Image image, float endValue, float duration)
            => F(image, () => image.fillAmount, x => image.fillAmount = x, endValue, duration);
        public static Tweener DOValue(this Slider slider, float endValue, float duration, bool snapping = false)
            => F(slider, () => slider.value, x => slider.value = x, endValue, duration, snapping);

        // By target: every tween whose target is this component.
        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);
        public static int DORewind(this Component target, bool includeDelay = true)
        {
            var l = DOTween.tweens.FindAll(t => t.active && Equals(t.target, target));
            l.ForEach(t => t.Rewind(includeDelay));
            return l.Count;
        }
    }
}
