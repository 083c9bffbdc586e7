// Stand-in for the Unity engine: UnityEngine.Events (UnityAction delegates, UnityEvent with its editor-set listeners, then runtime ones, run in order);
// UnityEditor.Events.UnityEventTools to set an editor listener.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized] List<Delegate> calls;
        // The listeners set in the editor: saved with the object, so a copy calls the copy's own target.
        [SerializeField, HideInInspector] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
        protected void InvokePersistent() { foreach (var p in m_PersistentCalls) if (p.target) p.target.GetType().GetMethod(p.methodName).Invoke(p.target, null); }
        List<Delegate> Calls => calls ??= new List<Delegate>();
        protected void Add(Delegate d) { if (d != null) Calls.Add(d); }
        protected void Remove(Delegate d) => Calls.RemoveAll(x => x.Equals(d));
        protected Delegate[] Snapshot() => Calls.ToArray();
        public void RemoveAllListeners() => Calls.Clear();
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);
        public void RemoveListener(UnityAction call) => Remove(call);
        public void Invoke() { InvokePersistent(); foreach (UnityAction a in Snapshot()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);
        public void RemoveListener(UnityAction<T0> call) => Remove(call);
        /// <summary>
        /// Only the runtime listeners run here, so any editor-set listeners in m_PersistentCalls
        /// are skipped. Unity's one-argument event also calls its persistent listeners, and so do
        /// its two-, three- and four-argument events, which skip them here too.
        /// </summary>
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Snapshot()) a(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Snapshot()) a(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (UnityAction<T0, T1, T2> a in Snapshot()) a(arg0, arg1, arg2); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2, T3> call) => Add(call);
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) => Remove(call);
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (UnityAction<T0, T1, T2, T3> a in Snapshot()) a(arg0, arg1, arg2, arg3); }
    }

    [Serializable]
    public class PersistentCall { public Object target; public string methodName; }
}

namespace UnityEditor.Events
{
    public static class UnityEventTools
    {
        // Wires a listener as the inspector does: a target object and a public method of it, kept when the object is copied.
        public static void AddPersistentListener(UnityEngine.Events.UnityEvent unityEvent, UnityEngine.Events.UnityAction call) =>
            unityEvent.m_PersistentCalls.Add(new UnityEngine.Events.PersistentCall { target = (UnityEngine.Object)call.Target, methodName = call.Method.Name });
    }
}
