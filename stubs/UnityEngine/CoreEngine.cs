// Stand-in for the Unity engine: the player loop (messages, coroutines, invokes, destroy, scenes), Time, Debug and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Simulates Unity's player loop one call at a time: each Engine.Frame advances time by a fixed
    /// 0.02 seconds scaled by timeScale, applies pending scene loads, runs up to ten FixedUpdate
    /// steps, then Update, Invoke calls, coroutines, LateUpdate, end-of-frame coroutines, tickers,
    /// finished async operations and delayed destroys. Messages are found by reflection and sent to
    /// each enabled, started behaviour, with Start run first for any new one. Scenes are built with
    /// activation held back until the build finishes, then Awake and OnEnable run on the new roots.
    /// </summary>
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until - 1e-5f;
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction { readonly Func<bool> p; public WaitUntil(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => !p(); }
    public sealed class WaitWhile : CustomYieldInstruction { readonly Func<bool> p; public WaitWhile(Func<bool> predicate) { p = predicate; } public override bool keepWaiting => p(); }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal Action onDone;
        public bool isDone => done;
        /// <summary>
        /// Progress reads 0 while loading with activation allowed, 0.9 while activation is held,
        /// with nothing in between, and 1 when done; in Unity it climbs gradually toward 0.9.
        /// </summary>
        public float progress => done ? 1f : allowSceneActivation ? 0f : 0.9f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Finish() { if (done) return; done = true; onDone?.Invoke(); completed?.Invoke(this); }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal int kind;            // 0 next frame, 1 scaled time, 2 end of frame, 3 fixed, 4 other coroutine, 5 async op
        internal double until;
        internal int frame;
        internal object waitOn;
        internal bool done;
        internal bool Has(IEnumerator e) => stack.Contains(e);
    }

    internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public double at; public float rate; }

    internal static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        internal static readonly List<Action> tickers = new List<Action>();
        internal static readonly List<AsyncOperation> ops = new List<AsyncOperation>();   // finish at the end of the frame
        internal static bool loading;
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        // ---- messages ----
        internal static MethodInfo FindMethod(Type t, string name, bool withArg)
        {
            if (methods.TryGetValue((t, name, withArg), out var m)) return m;
            for (var b = t; b != null && m == null && b != typeof(MonoBehaviour); b = b.BaseType)
            {
                var all = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(x => x.Name == name && !x.IsGenericMethodDefinition);
                m = all.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? (withArg ? all.FirstOrDefault(x => x.GetParameters().Length == 0) : null);
            }
            return methods[(t, name, withArg)] = m;
        }
        internal static bool Call(Object target, string name, object arg = null, bool withArg = false)
        {
            var m = FindMethod(target.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                var r = m.Invoke(target, ps.Length == 0 ? null : new[] { arg });
                if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e, name);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return true;
        }
        internal static void Send(IEnumerable<GameObject> gos, string name, object arg, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in gos.Where(x => x.activeInHierarchy).ToList())
                foreach (var c in g.comps.OfType<MonoBehaviour>().ToList())
                    any |= !c.destroyed && Call(c, name, arg, arg != null);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- activation ----
        internal static void Refresh(Behaviour b)
        {
            if (loading || b.destroyed || b.go == null || !b.go.InScene) return;
            bool act = b.go.activeInHierarchy;
            if (act && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool want = act && b.enabled && !b.destroyed;
            if (want && !b.enabledCalled) { b.enabledCalled = true; Call(b, "OnEnable"); }
            else if (!want && b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
            if (!act) StopCoroutines(c => c.owner == b);
        }
        internal static void RefreshTree(GameObject g)
        {
            if (loading) return;
            foreach (var c in g.comps.OfType<Behaviour>().ToList()) Refresh(c);
            foreach (var k in g.tr.kids.ToList()) RefreshTree(k.go);
        }

        // ---- finding ----
        internal static IEnumerable<GameObject> SceneObjects() => roots.ToList().SelectMany(r => r.Tree(false));
        internal static IEnumerable<Object> FindObjects(Type t) =>
            t == typeof(GameObject) ? SceneObjects() : SceneObjects().SelectMany(g => g.comps).Where(c => t.IsInstanceOfType(c) && !c.destroyed);
        internal static GameObject Find(string path)
        {
            var parts = path.Split('/');
            bool rooted = path.StartsWith("/");
            var want = parts.Where(p => p != "").ToArray();
            if (want.Length == 0) return null;
            foreach (var g in SceneObjects())
            {
                if (g.name != want[want.Length - 1]) continue;
                var t = g.tr; int i = want.Length - 1;
                while (i > 0 && t.parent != null && t.parent.go.name == want[i - 1]) { t = t.parent; i--; }
                if (i == 0 && (!rooted || t.parent == null)) return g;
            }
            return null;
        }

        // ---- invokes and coroutines ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate) =>
            invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.Now + time - 1e-6, rate = rate });
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            if (!mb.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return null; }
            var c = new Coroutine { owner = mb, method = method };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in routines.Where(x => which(x)).ToList()) { c.done = true; routines.Remove(c); }
        }
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); return; }
                var e = c.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (!more) { c.stack.Pop(); if (c.stack.Count == 0) { Finish(c); return; } continue; }
                var y = e.Current;
                c.frame = Time.frameCount;
                routines.Remove(c); routines.Add(c);    // routines waiting for the same point resume in the order they yielded
                switch (y)
                {
                    case IEnumerator inner: c.stack.Push(inner); continue;
                    case WaitForSeconds w: c.kind = 1; c.until = Time.Now + w.seconds - 1e-6; return;
                    case WaitForEndOfFrame _: c.kind = 2; return;
                    case WaitForFixedUpdate _: c.kind = 3; return;
                    case Coroutine other: if (other.done) continue; c.kind = 4; c.waitOn = other; return;
                    case AsyncOperation op: if (op.isDone) continue; c.kind = 5; c.waitOn = op; return;
                    default: c.kind = 0; return;
                }
            }
        }
        static void Finish(Coroutine c)
        {
            c.done = true; routines.Remove(c);
            foreach (var w in routines.Where(x => x.kind == 4 && x.waitOn == c).ToList()) Step(w);
        }
        static void RunRoutines(int kind)
        {
            foreach (var c in routines.ToList())
            {
                if (c.done || c.kind != kind && !(kind == 0 && c.kind >= 1 && c.kind != 2 && c.kind != 3)) continue;
                if (kind == 0 && c.frame >= Time.frameCount && c.kind != 5) continue;
                if (c.kind == 1 && Time.Now < c.until || c.kind == 4 || c.kind == 5 && !((AsyncOperation)c.waitOn).isDone) continue;
                Step(c);
            }
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.OrderBy(x => x.at).ToList())
            {
                if (!invokes.Contains(i) || i.at > Time.Now) continue;
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (i.rate < 0) invokes.Remove(i); else i.at += Math.Max(i.rate, 0.0001f);
                if (!Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t) => doomed.Add((o, Time.Now + t - 1e-6));
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            switch (o)
            {
                case GameObject g:
                    foreach (var c in g.comps.ToList()) if (!(c is Transform)) DestroyNow(c);
                    foreach (var k in g.tr.kids.ToList()) DestroyNow(k.go);
                    g.tr.SetParentRaw(null); roots.Remove(g);
                    g.tr.destroyed = g.destroyed = true;
                    break;
                case Transform t: DestroyNow(t.go); break;
                case Component c:
                    if (c is Behaviour b && b.go.InScene)
                    {
                        if (b.enabledCalled) { b.enabledCalled = false; Call(b, "OnDisable"); }
                        if (b.awoken) Call(b, "OnDestroy");
                    }
                    c.destroyed = true; c.go.RemoveRaw(c);
                    invokes.RemoveAll(i => i.owner == c);
                    StopCoroutines(x => x.owner == c);
                    break;
                default: o.destroyed = true; break;
            }
        }
        static void Reap()
        {
            for (int i = 0; i < doomed.Count;)
                if (doomed[i].at <= Time.Now) { var o = doomed[i].obj; doomed.RemoveAt(i); DestroyNow(o); i = 0; }
                else i++;
        }

        // ---- frame ----
        static void Each(string msg)
        {
            for (bool again = true; again;)     // Start runs before a script's first FixedUpdate, Update or LateUpdate
            {
                again = false;
                foreach (var b in behaviours.ToList())
                    if (!b.destroyed && b.enabledCalled && !b.started) { b.started = again = true; Call(b, "Start"); }
            }
            foreach (var b in behaviours.ToList())
                if (!b.destroyed && b.enabledCalled && b.started) Call(b, msg);
        }
        internal static void Frame()
        {
            Time.Advance();
            SceneManagement.SceneManager.ApplyPending();
            for (int i = 0; i < 10 && Time.FixedStep(); i++) { Each("FixedUpdate"); RunRoutines(3); }
            Each("Update");
            RunInvokes();
            RunRoutines(0);
            Each("LateUpdate");
            RunRoutines(2);
            foreach (var t in tickers.ToList()) Safe(t);
            foreach (var op in ops.ToList()) { ops.Remove(op); Safe(op.Finish); }
            Reap();
        }

        internal static void Safe(Action a) { try { a(); } catch (Exception ex) { Debug.LogException(ex); } }

        // ---- scene and reset ----
        internal static void ActivateAll(IEnumerable<GameObject> gos)
        {
            foreach (var g in gos.ToList())
                foreach (var b in g.GetComponentsInChildren<Behaviour>(true)) Refresh(b);
        }
        internal static void Build(Action build)
        {
            var before = new HashSet<GameObject>(roots);
            loading = true;
            try { build?.Invoke(); }
            catch (Exception ex) { Debug.LogException(ex); }
            finally { loading = false; }
            ActivateAll(roots.Where(r => !before.Contains(r)));
        }
        internal static void ClearAll()
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear(); ops.Clear();
            Resources.cache.Clear();
        }

        // ---- Instantiate: deep copy ----
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>(), 0, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>();
            bool was = loading; loading = true;
            GameObject root;
            try
            {
                root = CloneTree(srcGo, null, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var kv in map.ToList())
                    if (kv.Key is Component sc && !(sc is Transform))
                        CopyFields(sc, kv.Value, map, 0, sc.GetType().Assembly == typeof(Object).Assembly);
                if (pos.HasValue) { root.tr.position = pos.Value; root.tr.rotation = rot.Value; }
                if (parent != null) root.tr.SetParent(parent, worldStays || pos.HasValue);
            }
            finally { loading = was; }
            if (!loading) ActivateAll(new[] { root });
            return (Object)map[original];
        }
        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name, parent, false) { tag = s.tag, layer = s.layer };
            g.active = s.active;
            map[s] = g; map[s.tr] = g.tr;
            g.tr.CopyLocal(s.tr);
            if (s.tr is RectTransform sr && g.tr is RectTransform gr) { gr.anchorMin = sr.anchorMin; gr.anchorMax = sr.anchorMax; gr.pivot = sr.pivot; gr.sizeDelta = sr.sizeDelta; }
            foreach (var c in s.comps)
                if (!(c is Transform)) { var n = g.AddRaw(c.GetType()); map[c] = n; if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled; }
            foreach (var k in s.tr.kids) CloneTree(k.go, g.tr, map);
            return g;
        }
        static readonly Type[] coreTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(RectTransform) };
        internal static IEnumerable<FieldInfo> Fields(Type t, bool all)
        {
            for (var b = t; b != null && b != typeof(object) && !coreTypes.Contains(b); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (all ? !f.IsNotSerialized : IsSerialized(f)) yield return f;
        }
        internal static bool IsSerialized(FieldInfo f) =>
            (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsNotSerialized && !f.IsInitOnly && !f.IsLiteral && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        internal static bool IsPlainSerializable(Type t) =>
            t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
            && !t.IsArray && (t.IsDefined(typeof(SerializableAttribute), false) && !t.Assembly.GetName().Name.StartsWith("System") || t.Assembly == typeof(Object).Assembly);
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth, bool all)
        {
            foreach (var f in Fields(src.GetType(), all))
            {
                var v = f.GetValue(src);
                if (v != null && !v.GetType().IsValueType && !(v is string) && !(v is Object) && !(v is Array va && va.Rank == 1) && !IsList(v.GetType()) && !IsPlainSerializable(v.GetType())) continue; // delegates, dictionaries, int[,]...: the copy keeps its own
                f.SetValue(dst, CopyValue(v, map, depth, all));
            }
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static object CopyValue(object v, Dictionary<object, object> map, int depth, bool all)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
            }
            var t = v.GetType();
            if (t.IsValueType || depth > 8) return v;
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1, all), i);
                return r;
            }
            if (IsList(t))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) if (!(x is Delegate)) r.Add(CopyValue(x, map, depth + 1, all));
                return r;
            }
            if (!IsPlainSerializable(t)) return v;
            object n;
            try { n = Activator.CreateInstance(t, true); } catch { n = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t); }
            CopyFields(v, n, map, depth + 1, all || t.Assembly == typeof(Object).Assembly);
            return n;
        }

        // ---- placeholder filling (what Unity's loader gives a serialized field) ----
        internal static void Fill(object target, GameObject owner, int depth)
        {
            // Unlike Unity, which leaves an unassigned serialized object reference null and an
            // unset array or list empty, this fills each empty serialized array or list with three
            // placeholder elements and each missing reference with a new placeholder object,
            // nesting up to three levels; hidden fields get empty collections and no Unity object.
            foreach (var f in Fields(target.GetType(), false))
            {
                var cur = f.GetValue(target);
                int n = f.IsDefined(typeof(HideInInspector), true) ? 0 : 3;     // a hidden field holds what no one set in the editor: no elements, no object
                if (f.FieldType.IsArray)
                {
                    if (cur is Array ca && ca.Length > 0) continue;
                    var et = f.FieldType.GetElementType();
                    var arr = Array.CreateInstance(et, n);
                    for (int i = 0; i < n; i++) arr.SetValue(Blank(et, f.Name + i, owner, depth) ?? (et.IsValueType ? Activator.CreateInstance(et) : null), i);
                    f.SetValue(target, arr);
                }
                else if (IsList(f.FieldType))
                {
                    if (cur is IList cl && cl.Count > 0) continue;
                    var et = f.FieldType.GetGenericArguments()[0];
                    var list = (IList)(cur ?? Activator.CreateInstance(f.FieldType));
                    for (int i = 0; i < n; i++) list.Add(Blank(et, f.Name + i, owner, depth) ?? (et.IsValueType ? Activator.CreateInstance(et) : null));
                    f.SetValue(target, list);
                }
                else if (n == 0 && typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                else if (cur == null || cur is Object uo && !uo) { var b = Blank(f.FieldType, f.Name, owner, depth); if (b != null) f.SetValue(target, b); }
                else if (IsPlainSerializable(cur.GetType()) && depth < 3) Fill(cur, owner, depth + 1);
            }
        }
        internal static Type Concrete(Type t) => !t.IsAbstract && !t.IsInterface ? t
            : t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract && !x.IsGenericTypeDefinition).OrderBy(x => x.Name).FirstOrDefault();
        static object Blank(Type t, string name, GameObject owner, int depth)
        {
            if (t == typeof(string)) return "";
            if (depth >= 3 || t.IsValueType) return null;
            if (t == typeof(GameObject)) return new GameObject(name, owner.tr, false);
            if (typeof(Component).IsAssignableFrom(t))
            {
                t = Concrete(t);
                if (t == null) return null;
                var g = new GameObject(name, owner.tr, false);
                var c = g.AddComponent(t);
                if (!(c is Transform)) Fill(c, g, depth + 1);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                t = Concrete(t);
                if (t == null) return null;
                var o = (Object)Activator.CreateInstance(t, true); o.name = name; return o;
            }
            if (IsPlainSerializable(t) && !IsList(t))
            {
                try { var o = Activator.CreateInstance(t, true); Fill(o, owner, depth + 1); return o; } catch { return null; }
            }
            return null;
        }
    }

    /// The stand-in's own host API (not Unity's): the player and the tests drive the engine through it.
    public static class EngineHost
    {
        internal static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly Dictionary<string, (Type[] types, Action<GameObject> setup)> prefabs = new Dictionary<string, (Type[], Action<GameObject>)>();
        public static bool QuitRequested { get; set; }
        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        // A prefab placeholder named `name` carries these components (filled), then `setup` sets what the blanks can't hold.
        public static void RegisterPrefab(string name, params Type[] componentTypes) => prefabs[name] = (componentTypes, null);
        public static void RegisterPrefab(string name, Action<GameObject> setup, params Type[] componentTypes) => prefabs[name] = (componentTypes, setup);
        public static void AddTicker(Action tick) => Engine.tickers.Add(tick);
        public static void Boot() => SceneManagement.SceneManager.LoadNow(0);
        public static void Frame() => Engine.Frame();
        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Engine.Frame(); }
        public static void Fill(Component c) => Engine.Fill(c, c.gameObject, 0);
        // Takes an object out of its parent into a prefab asset of its own (in no scene), as a template a panel copies.
        public static GameObject Asset(GameObject go) { go.prefab = true; go.tr.SetParentRaw(null); return go; }
        public static void Reset(string prefsFile)
        {
            Engine.ClearAll();
            Time.Clear();
            SceneManagement.SceneManager.Clear();
            QuitRequested = false;
            PlayerPrefs.Open(prefsFile);
        }
    }

    public static class Time
    {
        static double t, ut;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// smoothDeltaTime is just deltaTime in this stub, where Unity smooths it over recent
        /// frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)t;
        public static float unscaledTime => (float)ut;
        /// <summary>
        /// In this stub realtimeSinceStartup is the simulated unscaled clock, 0.02 seconds a frame,
        /// so it equals unscaledTime and WaitForSecondsRealtime ends after a fixed number of
        /// frames; in Unity it is wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup => (float)ut;
        public static float timeSinceLevelLoad => (float)(t - levelStart);
        /// <summary>
        /// fixedTime equals time here, where Unity gives the time at which the latest FixedUpdate
        /// started.
        /// </summary>
        public static float fixedTime => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => 0.02f;
        /// <summary>
        /// Nothing in this stub reads maximumDeltaTime; FixedUpdate catch-up is capped at ten steps
        /// a frame instead, where Unity caps it by this value.
        /// </summary>
        public static float maximumDeltaTime { get; set; } = 0.3333f;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;
        internal static double levelStart;
        internal static double Now => t;
        static double fixedAcc;
        internal static bool FixedStep()       // FixedUpdate runs once per fixedDeltaTime of scaled time (none while paused)
        {
            if (fixedAcc + 1e-6 < fixedDeltaTime) return false;
            fixedAcc -= fixedDeltaTime; return true;
        }
        internal static void Advance()
        {
            frameCount++;
            // Every frame lasts exactly 0.02 seconds here, unlike Unity, where deltaTime follows
            // real elapsed time; e.g. with timeScale 0.5, deltaTime is 0.01 and FixedUpdate runs
            // every second frame.
            unscaledDeltaTime = 0.02f; deltaTime = 0.02f * timeScale;
            t += 0.02 * timeScale; ut += 0.02; fixedAcc += 0.02 * timeScale;
        }
        internal static void Clear() { deltaTime = unscaledDeltaTime = 0; t = ut = levelStart = fixedAcc = 0; frameCount = 0; timeScale = 1; fixedDeltaTime = 0.02f; }
    }

    public static class Debug
    {
        /// <summary>
        /// Fixed true in this stub; in Unity it is false in a release player.
        /// </summary>
        public static bool isDebugBuild => true;
        /// <summary>
        /// Logging goes to standard output with a Warning:, Error: or Exception: prefix, and the
        /// context object of any overload is ignored, where Unity links it to the message in the
        /// editor console.
        /// </summary>
        static void Out(string s) => Console.WriteLine(s);
        public static void Log(object message) => Out(message?.ToString() ?? "Null");
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Out("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Out("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        /// <summary>
        /// Prints at most four stack lines, cut before reflection-invoke frames, where Unity logs
        /// the whole trace.
        /// </summary>
        public static void LogException(Exception exception) =>
            Out("Exception: " + exception.GetType().Name + ": " + exception.Message + "\n" + string.Join("\n", (exception.StackTrace ?? "").Split('\n').Select(l => l.Trim()).TakeWhile(l => !l.Contains("InvokeStub_") && !l.StartsWith("at System.Reflection")).Take(4).Select(l => "  " + l)));
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError("Assertion failed: " + message); }
        /// <summary>
        /// The draw calls only print their endpoints, ignoring color, duration and depth test,
        /// where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) => Out("DrawLine " + start + " " + end);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) => DrawLine(start, end);
        public static void DrawRay(Vector3 start, Vector3 dir) => Out("DrawRay " + start + " " + dir);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) => DrawRay(start, dir);
        /// <summary>
        /// Only prints here, where Unity pauses the editor.
        /// </summary>
        public static void Break() => Out("Debug.Break");
    }
}
