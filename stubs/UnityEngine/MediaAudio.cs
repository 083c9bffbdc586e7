// Stand-in for the Unity engine: audio that keeps what plays (no sound); a blank clip lasts 0 s.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float stamp, at;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        float Len { get { return clip != null ? clip.length : 0; } }
        float Pos { get { return playing && !paused ? at + (Time.unscaledTime - stamp) * pitch : at; } }
        public float time
        {
            get { float p = Pos; return loop && Len > 0 ? p % Len : System.Math.Min(p, Len); }
            set { at = value; stamp = Time.unscaledTime; }
        }
        public bool isPlaying { get { return playing && !paused && (loop || Pos < Len); } }
        public void Play() { Play(0); }
        /// <summary>
        /// The delay is ignored, and playback starts at once.
        /// </summary>
        public void Play(ulong delay) { playing = true; paused = false; at = 0; stamp = Time.unscaledTime; }
        public void PlayDelayed(float delay) { Play(); at = -delay; }
        /// <summary>
        /// Empty body: nothing plays, while Unity plays the clip once over this source.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public void Stop() { playing = paused = false; at = 0; }
        public void Pause() { if (playing && !paused) { at = Pos; paused = true; } }
        public void UnPause() { if (paused) { paused = false; stamp = Time.unscaledTime; } }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }
}
