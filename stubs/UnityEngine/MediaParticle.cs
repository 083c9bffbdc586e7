// Stand-in for the Unity engine: ParticleSystem keeps its settings and what plays (no particles are simulated).
using System;

namespace UnityEngine
{
    public enum ParticleSystemCurveMode { Constant, Curve, TwoCurves, TwoConstants }
    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystemRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        bool playing, paused;
        float stamp, elapsed;
        internal float dur = 5f, speed = 1f, rate = 10f;
        internal bool looping = true, emit = true, playOnAwake = true;
        internal MinMaxCurve delay = 0f, life = 5f, size = 1f, startSpeed = 5f;
        internal Color color0 = Color.white;
        internal int maxP = 1000;

        [Serializable]
        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode;
            public float constantMin, constantMax;
            public MinMaxCurve(float constant) { mode = ParticleSystemCurveMode.Constant; constantMin = constantMax = constant; }
            public MinMaxCurve(float min, float max) { mode = ParticleSystemCurveMode.TwoConstants; constantMin = min; constantMax = max; }
            public float constant { get { return constantMax; } set { constantMin = constantMax = value; } }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem p;
            internal MainModule(ParticleSystem p) { this.p = p; }
            public float duration { get { return p.dur; } set { p.dur = value; } }
            public bool loop { get { return p.looping; } set { p.looping = value; } }
            public bool playOnAwake { get { return p.playOnAwake; } set { p.playOnAwake = value; } }
            public MinMaxCurve startDelay { get { return p.delay; } set { p.delay = value; } }
            public MinMaxCurve startLifetime { get { return p.life; } set { p.life = value; } }
            public MinMaxCurve startSize { get { return p.size; } set { p.size = value; } }
            public MinMaxCurve startSpeed { get { return p.startSpeed; } set { p.startSpeed = value; } }
            public float simulationSpeed { get { return p.speed; } set { p.speed = value; } }
            public int maxParticles { get { return p.maxP; } set { p.maxP = value; } }
            public Color startColor { get { return p.color0; } set { p.color0 = value; } }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem p;
            internal EmissionModule(ParticleSystem p) { this.p = p; }
            public bool enabled { get { return p.emit; } set { p.emit = value; } }
            /// <summary>
            /// Only constantMax is kept, so a range of 5 to 10 reads back as 10; Unity keeps the
            /// whole curve.
            /// </summary>
            public MinMaxCurve rateOverTime { get { return p.rate; } set { p.rate = value.constantMax; } }
        }
        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        // legacy settings the scripts still use
        public bool enableEmission { get { return emit; } set { emit = value; } }
        public bool loop { get { return looping; } set { looping = value; } }
        public float emissionRate { get { return rate; } set { rate = value; } }
        public float startDelay { get { return delay.constantMax; } set { delay = value; } }
        public float startLifetime { get { return life.constantMax; } set { life = value; } }
        public float startSize { get { return size.constantMax; } set { size = value; } }
        public float playbackSpeed { get { return speed; } set { speed = value; } }
        public float duration { get { return dur; } }
        /// <summary>
        /// Always 0, because no particles exist here.
        /// </summary>
        public int particleCount { get { return 0; } }

        float Elapsed { get { return playing && !paused ? elapsed + (Time.time - stamp) * speed : elapsed; } }
        bool Over { get { return !looping && Elapsed >= delay.constantMax + dur + life.constantMax; } }
        public float time
        {
            get { float t = Math.Max(0, Elapsed - delay.constantMax); return looping ? (dur > 0 ? t % dur : 0) : Math.Min(t, dur); }
            set { elapsed = delay.constantMax + value; stamp = Time.time; }
        }
        public bool isPlaying { get { return playing && !paused && !Over; } }
        public bool isPaused { get { return playing && paused; } }
        public bool isStopped { get { return !playing || Over; } }
        public bool isEmitting { get { return isPlaying && emit && !(Elapsed >= delay.constantMax + dur && !looping); } }

        public void Play(bool withChildren = true)
        {
            foreach (var p in Family(withChildren))
            {
                if (!p.playing || p.Over) { p.elapsed = 0; p.playing = true; }
                else if (p.paused) p.elapsed = p.Elapsed;
                p.paused = false; p.stamp = Time.time;
            }
        }
        public void Pause(bool withChildren = true) { foreach (var p in Family(withChildren)) if (p.playing && !p.paused) { p.elapsed = p.Elapsed; p.paused = true; } }
        /// <summary>
        /// stopBehavior is ignored and the system counts as stopped at once; with StopEmitting,
        /// Unity lets live particles finish their lifetime first.
        /// </summary>
        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting) { foreach (var p in Family(withChildren)) { p.playing = p.paused = false; p.elapsed = 0; } }
        /// <summary>
        /// Empty body, since nothing is simulated.
        /// </summary>
        public void Clear(bool withChildren = true) { }
        public void Simulate(float t, bool withChildren = true, bool restart = true) { foreach (var p in Family(withChildren)) { if (restart) p.elapsed = 0; p.elapsed += t; p.playing = p.paused = true; } }
        /// <summary>
        /// True only while a system in the family is playing; Unity also counts particles that are
        /// still alive after a stop.
        /// </summary>
        public bool IsAlive(bool withChildren = true) { foreach (var p in Family(withChildren)) if (p.isPlaying) return true; return false; }
        ParticleSystem[] Family(bool withChildren) { return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }
}
