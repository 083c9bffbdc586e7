// The game's sound player: sounds by name from the UDataSoundProp table, played through AudioSources on one
// persistent object, a volume per UDataSoundGroup group; each play logs "Sound: play <name>".
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared static state: Play and SetVolume call Init first, which fills the tables and makes the
/// host, while Stop, the group calls and UnLoadScene work only on sources that already exist.
/// </summary>
public static class USoundManager
{
    /// <summary>
    /// Holds every AudioSource; if it is destroyed, the next Init makes a new one.
    /// </summary>
    static GameObject host;
    static Dictionary<string, UDataSoundProp> props;
    static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();
    static readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Remembers the row each source last played, for group filtering and volume rescaling; entries
    /// stay after a sound ends, until UnLoadScene.
    /// </summary>
    static readonly Dictionary<AudioSource, UDataSoundProp> playing = new Dictionary<AudioSource, UDataSoundProp>();
    /// <summary>
    /// Each unknown name is warned about only once.
    /// </summary>
    static readonly HashSet<string> missing = new HashSet<string>();
    static Func<UDataSoundProp, bool> allowProp;

    static void Init()
    {
        if (props == null)
        {
            props = new Dictionary<string, UDataSoundProp>();
            foreach (UDataSoundProp p in UDataManager.Find<UDataSoundProp>()) props[p.name] = p;
            // A group already in volumes keeps its value, so a later row with the same group name
            // does not overwrite it.
            foreach (UDataSoundGroup g in UDataManager.Find<UDataSoundGroup>())
                if (!volumes.ContainsKey(g.name)) volumes[g.name] = g.volume;
        }
        // A destroyed host also destroyed its sources, so both maps are emptied to drop the dead
        // entries.
        if (!host)
        {
            host = new GameObject("USoundManager");
            UnityEngine.Object.DontDestroyOnLoad(host);
            sources.Clear();
            playing.Clear();
        }
    }

    static float Volume(string group)
    {
        float v;
        // A group with no row plays at full volume.
        return volumes.TryGetValue(group, out v) ? v : 1f;
    }

    // The handler sees a copy of the row and may lower its priority or refuse the sound.
    public static void SetAllowPropHandler(Func<UDataSoundProp, bool> handler) { allowProp = handler; }

    // Plays each named sound; a looping sound that is already playing goes on.
    public static void Play(params string[] names)
    {
        Init();
        foreach (string name in names)
        {
            if (string.IsNullOrEmpty(name)) continue;
            UDataSoundProp row;
            if (!props.TryGetValue(name, out row))
            {
                if (missing.Add(name)) Debug.LogWarning("Sound: no sound " + name);
                continue;
            }
            // The handler gets this copy, so its changes affect this play only and never the
            // stored row.
            UDataSoundProp p = new UDataSoundProp { id = row.id, name = row.name, group = row.group, path = row.path, volume = row.volume, loop = row.loop, priority = row.priority };
            if (allowProp != null && !allowProp(p)) continue;
            AudioSource src;
            // One AudioSource per sound name is reused; a destroyed one is replaced.
            if (!sources.TryGetValue(name, out src) || !src) sources[name] = src = host.AddComponent<AudioSource>();
            // A non-looping sound restarts from the beginning instead.
            if (p.loop && src.isPlaying) continue;
            src.clip = Resources.Load<AudioClip>(string.IsNullOrEmpty(p.path) ? "Sound/" + name : p.path);
            src.loop = p.loop;
            src.priority = p.priority;
            // A row volume of 0.8 in a group set to 0.5 plays at 0.4.
            src.volume = p.volume * Volume(p.group);
            src.Play();
            playing[src] = p;
            Debug.Log("Sound: play " + name + (src.volume <= 0f ? " (muted)" : ""));
        }
    }

    public static void Stop(string name)
    {
        AudioSource src;
        if (sources.TryGetValue(name, out src) && src) src.Stop();
    }

    static void ForGroup(string group, Action<AudioSource> act)
    {
        // An empty group matches every entry, and destroyed sources are skipped.
        foreach (KeyValuePair<AudioSource, UDataSoundProp> kv in playing)
            if (kv.Key && (group == "" || kv.Value.group == group)) act(kv.Key);
    }

    public static void StopGroup(string group) { ForGroup(group, s => s.Stop()); }

    public static void PauseGroup(string group) { ForGroup(group, s => s.Pause()); }

    // "" resumes every group.
    public static void ResumeAll(string group) { ForGroup(group ?? "", s => s.UnPause()); }

    public static void SetVolume(string group, float value)
    {
        Init();
        float old = Volume(group);
        volumes[group] = value;
        foreach (KeyValuePair<AudioSource, UDataSoundProp> kv in playing)
            if (kv.Key && kv.Value.group == group) kv.Key.volume = kv.Value.volume * value;
        // Logs only when the mute state changes: 0.5 to 0 logs "mute on", but 0.5 to 0.3 logs
        // nothing.
        if ((old <= 0f) != (value <= 0f)) Debug.Log("Sound: " + group + (value <= 0f ? " mute on" : " mute off"));
    }

    // A scene's sounds: loading makes the player ready, unloading stops and drops every sound.
    public static void LoadScene() { Init(); }

    /// <summary>
    /// The host object stays alive, and the next Play adds new sources to it.
    /// </summary>
    public static void UnLoadScene()
    {
        foreach (AudioSource src in sources.Values)
            if (src)
            {
                src.Stop();
                UnityEngine.Object.Destroy(src);
            }
        sources.Clear();
        playing.Clear();
    }
}
