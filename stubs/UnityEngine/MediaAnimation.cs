// Stand-in for the Unity engine: Animator and legacy Animation keep what plays (state, time, parameters); no clip data, so a state lasts 1 s and a blank clip 0 s.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class RuntimeAnimatorController : Object
    {
        /// <summary>
        /// Always an empty array in this stub; Unity lists the clips that the controller uses.
        /// </summary>
        public AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public float frameRate { get; set; } = 60f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time, len, spd;
        public bool IsName(string name) { return name == stateName || name == "Base Layer." + stateName; }
        /// <summary>
        /// Always false here, whatever tag the state carries in Unity.
        /// </summary>
        public bool IsTag(string tag) { return false; }
        public int shortNameHash { get { return Animator.StringToHash(stateName); } }
        public int fullPathHash { get { return Animator.StringToHash("Base Layer." + stateName); } }
        public int nameHash { get { return fullPathHash; } }
        /// <summary>
        /// GetCurrentAnimatorStateInfo sets len to 1, so this equals the seconds played (2.5 s
        /// gives 2.5) rather than the fraction of the clip's length that Unity gives.
        /// </summary>
        public float normalizedTime { get { return len > 0 ? time / len : 0; } }
        public float length { get { return len; } }
        public float speed { get { return spd; } }
        public float speedMultiplier { get { return 1; } }
        /// <summary>
        /// Always false, even for states that loop in Unity.
        /// </summary>
        public bool loop { get { return false; } }
    }

    public class Animator : Behaviour
    {
        internal class Param { public string name; public float value; public bool trigger; }
        readonly List<Param> ps = new List<Param>();
        readonly List<string> known = new List<string>();
        string state = "";
        float stateTime, stamp;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public int layerCount { get { return 1; } }
        public bool isInitialized { get { return runtimeAnimatorController != null; } }
        public bool hasBoundPlayables { get { return runtimeAnimatorController != null; } }

        public static int StringToHash(string name)
        {
            unchecked { int h = (int)2166136261; foreach (char c in name ?? "") h = (h ^ c) * 16777619; return h; }
        }
        float Now() { if (enabled) { stateTime += (Time.time - stamp) * speed; } stamp = Time.time; return stateTime; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!known.Contains(stateName)) known.Add(stateName);
            if (stateName == state && float.IsNegativeInfinity(normalizedTime)) return;
            state = stateName; Now();
            stateTime = float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * 1f;
        }
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string n = stateNameHash == 0 ? state : known.Find(k => StringToHash(k) == stateNameHash || StringToHash("Base Layer." + k) == stateNameHash);
            if (n == null) { Debug.LogWarning("Animator.Play: State could not be found"); return; }
            if (stateNameHash == 0) state = null;
            Play(n, layer, normalizedTime);
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) { Play(stateName, layer, fixedTime); }
        /// <summary>
        /// Switches at once with no blend and ignores duration; Unity fades over that time and
        /// reports a transition while it does.
        /// </summary>
        public void CrossFade(string stateName, float duration, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(stateName, layer, normalizedTime); }
        public void CrossFadeInFixedTime(string stateName, float duration, int layer = -1, float fixedTime = 0f) { Play(stateName, layer, fixedTime); }
        public void Update(float deltaTime) { Now(); stateTime += deltaTime * speed; }
        public void Rebind() { state = ""; stateTime = 0; stamp = Time.time; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state, time = Now(), len = 1f, spd = speed }; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = "" }; }
        public bool IsInTransition(int layerIndex) { return false; }

        Param P(string name, bool make)
        {
            var p = ps.Find(x => x.name == name);
            if (p == null && make) ps.Add(p = new Param { name = name });
            return p;
        }
        string N(int hash) { var p = ps.Find(x => StringToHash(x.name) == hash); return p != null ? p.name : "#" + hash; }
        public void SetTrigger(string name) { var p = P(name, true); p.trigger = true; p.value = 1; }
        public void SetTrigger(int id) { SetTrigger(N(id)); }
        public void ResetTrigger(string name) { var p = P(name, true); p.trigger = true; p.value = 0; }
        public void ResetTrigger(int id) { ResetTrigger(N(id)); }
        public void SetBool(string name, bool value) { P(name, true).value = value ? 1 : 0; }
        public void SetBool(int id, bool value) { SetBool(N(id), value); }
        public bool GetBool(string name) { var p = P(name, false); return p != null && p.value != 0; }
        public bool GetBool(int id) { return GetBool(N(id)); }
        public void SetFloat(string name, float value) { P(name, true).value = value; }
        /// <summary>
        /// Damping is ignored and the value is set at once; Unity moves it toward the target over
        /// dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public void SetFloat(int id, float value) { SetFloat(N(id), value); }
        public float GetFloat(string name) { var p = P(name, false); return p != null ? p.value : 0; }
        public float GetFloat(int id) { return GetFloat(N(id)); }
        public void SetInteger(string name, int value) { P(name, true).value = value; }
        public void SetInteger(int id, int value) { SetInteger(N(id), value); }
        public int GetInteger(string name) { return (int)GetFloat(name); }
        public int GetInteger(int id) { return GetInteger(N(id)); }
    }

    public class AnimationState
    {
        float baseTime, stamp, spd = 1f;
        internal bool playing;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get { return playing; } set { playing = value; } }
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0; } }
        public float speed { get { return spd; } set { time = time; spd = value; } }
        public float time
        {
            get { return playing ? baseTime + (Time.time - stamp) * spd : baseTime; }
            set { baseTime = value; stamp = Time.time; }
        }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
        internal bool Running { get { return playing && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (spd >= 0 ? time < length : time > 0)); } }
        internal void Start() { if (!playing) { time = time; playing = true; } }
        internal void Halt() { time = 0; playing = false; }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<string> queued = new List<string>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                var s = states.Find(x => x.name == name);
                // An unknown name adds a new state with a blank clip here; Unity returns null.
                if (s == null) { states.Add(s = new AnimationState { name = name, wrapMode = wrapMode, clip = new AnimationClip { name = name } }); }
                return s;
            }
        }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { var s = states.Find(x => x.name == name); return s != null ? s.clip : null; }
        public void AddClip(AnimationClip clip, string newName) { var s = this[newName]; s.clip = clip; s.wrapMode = clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode; }
        public void RemoveClip(string name) { states.RemoveAll(x => x.name == name); }
        string Default { get { return clip != null ? clip.name : states.Count > 0 ? states[0].name : ""; } }

        void Pump() { if (queued.Count > 0 && !states.Exists(s => s.Running)) { string n = queued[0]; queued.RemoveAt(0); Play(n); } }
        public bool isPlaying { get { Pump(); return states.Exists(s => s.Running); } }
        public bool IsPlaying(string name) { Pump(); var s = states.Find(x => x.name == name); return s != null && s.Running; }
        public bool Play() { return Play(Default); }
        public bool Play(PlayMode mode) { return Play(Default); }
        /// <summary>
        /// mode is ignored and every other state is halted; Unity's StopSameLayer stops only the
        /// states on the same layer.
        /// </summary>
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (string.IsNullOrEmpty(animation)) return false;
            var st = this[animation];
            queued.Remove(animation);
            foreach (var s in states) if (s != st) s.Halt();
            if (!st.Running) st.Halt();
            st.Start();
            return true;
        }
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) { Play(animation, mode); }
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            if (queue == QueueMode.PlayNow || !isPlaying) Play(animation, mode);
            else queued.Add(animation);
            return this[animation];
        }
        public void Stop() { queued.Clear(); foreach (var s in states) s.Halt(); }
        public void Stop(string name) { var s = states.Find(x => x.name == name); if (s != null) s.Halt(); }
        public void Rewind() { foreach (var s in states) s.time = 0; }
        public void Rewind(string name) { var s = states.Find(x => x.name == name); if (s != null) s.time = 0; }
        /// <summary>
        /// Empty body; Unity applies the current animation state to the object.
        /// </summary>
        public void Sample() { }
    }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
}
