// Replacement for DOTween (DG.Tweening): tweens, sequences and their settings, run by the engine stand-in's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }
    public enum LoopType { Restart, Yoyo, Incremental }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Ignore, Full3D, TopDown2D, Sidescroller2D }
    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    // One tween's clock: delay, loops, direction, callbacks. Subclasses render a position inside one loop.
    public abstract class Tween
    {
        public object id, target;
        internal float delay, duration, delayDone, fullPos;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool autoKill = DOTween.defaultAutoKill, isIndependentUpdate, isBackwards, isPlaying = true, active = true, started, isComplete, isRelative;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onStepComplete, onComplete, onKill;

        const float Eps = 1e-4f; // float frame steps summing to a duration land within this of it
        internal abstract void Startup();
        internal abstract void Render(float loopPos, int loopIndex);
        internal float Total => loops < 0 ? float.PositiveInfinity : duration * loops;
        int Done(float p) => p >= Total ? loops : duration > 0 ? (int)((p + Eps) / duration) : 0;

        internal void Step(float dt)
        {
            if (!isBackwards && delayDone < delay)
            {
                delayDone += dt;
                if (delayDone < delay - Eps) return;
                dt = delayDone - delay; delayDone = delay;
            }
            MoveTo(fullPos + (isBackwards ? -dt : dt));
        }

        // Puts the tween at p seconds from its start (delay excluded), firing what becomes due on the way.
        internal void MoveTo(float p, bool fire = true)
        {
            if (!started) { started = true; Startup(); if (fire) DOTween.Fire(onStart); }
            float total = Total;
            p = p > total - Eps ? total : Math.Max(0, p);
            int before = Done(fullPos), after = Done(p), oldLoop = LoopOf(fullPos), loop = LoopOf(p);
            fullPos = p;
            if (loop > oldLoop) RenderAt(duration, oldLoop); // finish the loop being left (its last values and callbacks)
            RenderAt(duration > 0 ? Math.Max(0, p - loop * duration) : 0, loop);
            if (!fire) { isComplete = p >= total; return; }
            DOTween.Fire(onUpdate);
            for (int i = before; i < after; i++) DOTween.Fire(onStepComplete);
            if (p >= total && !isComplete)
            {
                isComplete = true;
                if (parent == null) isPlaying = false;
                DOTween.Fire(onComplete);
                if (autoKill && parent == null) this.Kill();
            }
            else if (p < total) { isComplete = false; if (p <= 0 && isBackwards && parent == null) isPlaying = false; }
        }

        int LoopOf(float p) => Math.Max(0, Math.Min(Done(p), loops < 0 ? int.MaxValue : loops - 1));
        void RenderAt(float pos, int loop) => Render(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - pos : pos, loop);

        internal void Reset(bool includeDelay)
        {
            if (started) MoveTo(0, false);
            if (includeDelay) delayDone = 0;
            isBackwards = false;
        }
    }

    // A tween of one value from its start to an end, with an ease; the value itself is reached through closures.
    public class Tweener : Tween
    {
        internal Action startup, makeFrom;
        internal Action<float, int> render;
        internal Ease ease = DOTween.defaultEaseType;
        internal AnimationCurve curve; // a curve without keys (a blank placeholder) leaves the ease in charge

        internal override void Startup() => startup?.Invoke();
        internal override void Render(float loopPos, int loopIndex)
        {
            if (target is UnityEngine.Object o && o == null) return;
            float t = duration > 0 ? loopPos / duration : 1;
            render?.Invoke(curve != null && curve.length > 0 ? curve.Evaluate(t) : EaseCurve.Eval(ease, t), loopType == LoopType.Incremental ? loopIndex : 0);
        }
    }

    // Tweens and callbacks placed on one timeline; the sequence's clock drives the nested tweens.
    public class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
        internal readonly List<(float at, TweenCallback cb)> callbacks = new List<(float, TweenCallback)>();
        float lastPos = -1; int lastLoop = -1;

        internal override void Startup() { }
        internal override void Render(float loopPos, int loopIndex)
        {
            if (loopIndex != lastLoop) { lastLoop = loopIndex; lastPos = -1; }
            foreach (var (at, t) in items)
            {
                float local = loopPos - at;
                if (local >= t.delay) t.MoveTo(local - t.delay);
                else if (t.started) t.MoveTo(0);
            }
            if (loopPos > lastPos)
                foreach (var (at, cb) in callbacks) if (at > lastPos && at <= loopPos) DOTween.Fire(cb);
            lastPos = loopPos;
        }

        internal Sequence Place(float at, Tween t)
        {
            if (t == null) return this;
            DOTween.tweens.Remove(t);
            t.parent = this; t.isPlaying = false;
            if (t.loops < 0) t.loops = 1;
            items.Add((at, t));
            duration = Math.Max(duration, at + t.delay + t.Total);
            return this;
        }
    }

    public static class DOTween
    {
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;
        internal static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static T Add<T>(T t) where T : Tween
        {
            if (!hooked) { hooked = true; EngineHost.AddTicker(Tick); }
            tweens.Add(t);
            return t;
        }

        // Runs once a frame after LateUpdate: every playing top-level tween advances by the frame's step.
        static void Tick()
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active) continue;
                if (t.target is UnityEngine.Object o && o == null) { t.Kill(); continue; }
                if (t.isPlaying) t.Step(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogError(e.ToString()); }
        }

        static List<Tween> Matching(object targetOrId) => tweens.FindAll(t => t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId)));

        public static Sequence Sequence() => Add(new Sequence());
        public static Tweener To(Core.DOGetter<float> getter, Core.DOSetter<float> setter, float endValue, float duration)
            => Tweens.Make(null, () => getter(), v => setter(v), endValue, duration, Tweens.LerpF, (a, b) => a + b);
        public static int Pause(object targetOrId) { var l = Matching(targetOrId); l.ForEach(t => t.Pause()); return l.Count; }
        public static int Kill(object targetOrId, bool complete = false) { var l = Matching(targetOrId); l.ForEach(t => t.Kill(complete)); return l.Count; }
        public static int KillAll(bool complete = false) { var l = tweens.FindAll(t => t.active); l.ForEach(t => t.Kill(complete)); return l.Count; }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
            => DOTween.Add(new Tweener { duration = delay, onStepComplete = callback, isIndependentUpdate = ignoreTimeScale, ease = Ease.Linear });
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            float v = from;
            return DOTween.To(() => v, x => { v = x; onVirtualUpdate(x); }, to, duration);
        }
    }

    // Builds value tweens from a getter/setter pair; start values are read when the tween starts (after its delay).
    internal static class Tweens
    {
        internal static readonly Func<float, float, float, float> LerpF = (a, b, t) => a + (b - a) * t;
        internal static readonly Func<Vector3, Vector3, float, Vector3> LerpV3 = (a, b, t) => a + (b - a) * t;

        internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            var tw = new Tweener { target = target, duration = duration };
            T start = default(T);
            bool fromSet = false;
            tw.startup = () => { if (fromSet) return; start = get(); if (tw.isRelative) end = add(start, end); };
            tw.makeFrom = () => { fromSet = true; T cur = get(); start = tw.isRelative ? add(cur, end) : end; end = cur; set(start); };
            tw.render = (e, loop) => set(lerp(start, end, e + loop));
            return DOTween.Add(tw);
        }

        // A tween that renders itself from the eased progress (punch, shake, path, rotation).
        internal static Tweener Custom(object target, float duration, Action startup, Action<float> render, Ease ease = Ease.OutQuad)
            => DOTween.Add(new Tweener { target = target, duration = duration, startup = startup, render = (e, loop) => render(e), ease = ease });
    }

    internal static class EaseCurve
    {
        const float Back = 1.70158f;
        // Families in the enum's order, each as its "In" curve; Out and InOut are derived from it.
        static float In(int family, float t)
        {
            switch (family)
            {
                case 0: return 1 - MathF.Cos(t * MathF.PI / 2);
                case 1: return t * t;
                case 2: return t * t * t;
                case 3: return t * t * t * t;
                case 4: return t * t * t * t * t;
                case 5: return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
                case 6: return 1 - MathF.Sqrt(Math.Max(0, 1 - t * t));
                case 7: return t <= 0 || t >= 1 ? t : -MathF.Pow(2, 10 * (t - 1)) * MathF.Sin((t - 1 - 0.075f) * 2 * MathF.PI / 0.3f);
                case 8: return t * t * ((Back + 1) * t - Back);
                default: return 1 - OutBounce(1 - t);
            }
        }
        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f) return 7.5625f * t * t;
            if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
        }
        internal static float Eval(Ease ease, float t)
        {
            // Flash, InFlash, OutFlash and InOutFlash lie past InOutBounce in the enum, so this
            // stub runs them as linear (t), unlike DOTween, which gives them a flashing curve.
            if (ease < Ease.InSine || ease > Ease.InOutBounce) return ease == Ease.INTERNAL_Zero ? 0 : t;
            int k = ease - Ease.InSine, family = k / 3;
            switch (k % 3)
            {
                case 0: return In(family, t);
                case 1: return 1 - In(family, 1 - t);
                default: return t < 0.5f ? In(family, t * 2) / 2 : 1 - In(family, 2 - t * 2) / 2;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// On a Sequence this does nothing, because only a Tweener carries an ease here. In
        /// DOTween, an ease set on a Sequence reshapes its whole timeline as one animation.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { if (t is Tweener tw) { tw.ease = ease; tw.curve = null; } return t; }
        public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { if (t is Tweener tw) tw.curve = curve; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { if (t != null) t.delay = delay; return t; }
        /// <summary>
        /// This stub accepts loops and loop type at any time, even after the tween has started.
        /// DOTween ignores SetLoops once a tween has started, and it does the same for SetDelay and
        /// SetRelative.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { if (t != null) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; } return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { if (t != null) t.id = id; return t; }
        public static T SetTarget<T>(this T t, object target) where T : Tween { if (t != null) t.target = target; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { if (t != null) t.autoKill = autoKill; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { if (t != null) t.isIndependentUpdate = isIndependentUpdate; return t; }
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { if (t != null) t.isRelative = isRelative; return t; }
        public static T From<T>(this T t) where T : Tweener { if (t != null && !t.started) t.makeFrom?.Invoke(); return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onUpdate = action; return t; }
        public static T OnStepComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onStepComplete = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onComplete = action; return t; }
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween { if (t != null) t.onKill = action; return t; }

        public static Sequence Append(this Sequence s, Tween t) => s.Place(s.duration, t);
        public static Sequence Join(this Sequence s, Tween t) => s.Place(s.items.Count > 0 ? s.items[s.items.Count - 1].at : 0, t);
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Place(atPosition, t);
        public static Sequence AppendInterval(this Sequence s, float interval) { s.duration += interval; return s; }
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback) { s.callbacks.Add((s.duration, callback)); return s; }
        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback) { s.callbacks.Add((atPosition, callback)); s.duration = Math.Max(s.duration, atPosition); return s; }
    }

    // Control calls; like the original they accept a null or killed tween and do nothing.
    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.Complete();
            if (!t.active) return;
            t.active = false; t.isPlaying = false;
            DOTween.tweens.Remove(t);
            if (t is Sequence s) foreach (var item in s.items) item.tween.Kill();
            DOTween.Fire(t.onKill);
        }
        public static void Complete(this Tween t)
        {
            if (t == null || !t.active || t.loops < 0) return;
            t.delayDone = t.delay; t.isBackwards = false;
            t.MoveTo(t.Total);
        }
        public static T Play<T>(this T t) where T : Tween { if (t != null && t.active) t.isPlaying = true; return t; }
        public static T Pause<T>(this T t) where T : Tween { if (t != null && t.active) t.isPlaying = false; return t; }
        public static void TogglePause(this Tween t) { if (t != null && t.active) t.isPlaying = !t.isPlaying; }
        public static void PlayForward(this Tween t) { if (t != null && t.active) { t.isBackwards = false; t.isPlaying = t.fullPos < t.Total; } }
        public static void PlayBackwards(this Tween t) { if (t != null && t.active) { t.isBackwards = true; t.isPlaying = t.fullPos > 0; } }
        public static void Restart(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active) return;
            t.Reset(includeDelay);
            t.isPlaying = true;
        }
        public static void Rewind(this Tween t, bool includeDelay = true) { if (t != null && t.active) { t.Reset(includeDelay); t.isPlaying = false; } }
        public static void Goto(this Tween t, float to, bool andPlay = false) { if (t != null && t.active) { t.delayDone = t.delay; t.MoveTo(to); t.isPlaying = andPlay && t.active; } }
        public static bool IsActive(this Tween t) => t != null && t.active;
        public static bool IsPlaying(this Tween t) => t != null && t.active && t.isPlaying;
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;
        public static float Duration(this Tween t, bool includeLoops = true) => t == null ? 0 : includeLoops ? t.Total : t.duration;
        public static float Elapsed(this Tween t, bool includeLoops = true) => t == null ? 0 : includeLoops ? t.fullPos : t.fullPos - Math.Max(0, Math.Min(t.loops - 1, (int)(t.fullPos / Math.Max(t.duration, 1e-6f)))) * t.duration;
        // For `yield return tween.WaitForCompletion()` in a coroutine: waits until the tween completes or is killed.
        public static IEnumerator WaitForCompletion(this Tween t) { while (t != null && t.active && !t.isComplete) yield return null; }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

// Namespaces the files import with nothing called from them.
namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }
namespace DG.Tweening.CustomPlugins { internal static class NamespaceMarker { } }
