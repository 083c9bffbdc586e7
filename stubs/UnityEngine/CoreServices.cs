// Stand-in for the Unity engine: Resources, TextAsset, PlayerPrefs, scenes (SceneManager, Application.LoadLevel).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { this.name = name; data = bytes; }
        public string text => Encoding.UTF8.GetString(data);
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class ResourceRequest : AsyncOperation { internal Object result; public Object asset => result; }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static string Dir => Path.Combine(AppContext.BaseDirectory, "Resources");
        static string FileFor(string path)
        {
            var full = Path.Combine(Dir, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta"));
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        /// <summary>
        /// Unlike Unity, which returns null when nothing exists at the path, a request for Object,
        /// GameObject or a component type always succeeds here. It builds a GameObject named after
        /// the last path segment and, for a component type, adds that component if it is missing.
        /// Files are read from a Resources folder beside the running program, and results are
        /// cached by path and type, so repeated calls give back the same instance.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var t = systemTypeInstance ?? typeof(Object);
            var key = path + "|" + t.FullName;
            if (cache.TryGetValue(key, out var hit) && hit) return hit;
            var file = FileFor(path);
            Object r;
            if (file != null && t.IsAssignableFrom(typeof(TextAsset)))
                r = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            else if (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var go = Prefab(path);
                r = t == typeof(Object) || t == typeof(GameObject) ? (Object)go : go.GetComponent(t) ?? Filled(go.AddComponent(t));
            }
            else if ((t = Engine.Concrete(t)) == null) return null;
            else { r = (Object)Activator.CreateInstance(t, true); r.name = Path.GetFileName(path); }
            return cache[key] = r;
        }
        static Component Filled(Component c) { Engine.Fill(c, c.gameObject, 0); return c; }
        static GameObject Prefab(string path)
        {
            var key = path + "|prefab";
            if (cache.TryGetValue(key, out var hit) && hit) return (GameObject)hit;
            var n = Path.GetFileName(path.TrimEnd('/'));
            var go = new GameObject(n, null, true);
            var reg = EngineHost.prefabs.TryGetValue(n, out var r) ? r : (ScriptType(n) is Type st ? new[] { st } : new Type[0], null);
            foreach (var type in reg.types) Engine.Fill(go.AddComponent(type), go, 0);
            reg.setup?.Invoke(go);
            cache[key] = go;
            return go;
        }
        static readonly Dictionary<string, Type> scriptTypes = new Dictionary<string, Type>();
        static Type ScriptType(string name) => scriptTypes.TryGetValue(name, out var t) ? t : scriptTypes[name] = FindScript(name);
        static Type FindScript(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } })
                .FirstOrDefault(t => t.Name == name && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition);

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).OfType<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            var dir = Path.Combine(Dir, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta"))
                .Select(f => Load(Path.GetRelativePath(Dir, Path.ChangeExtension(f, null)).Replace('\\', '/'), systemTypeInstance))
                .Where(o => o != null && systemTypeInstance.IsInstanceOfType(o)).ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// Loads at once during this call, unlike Unity, which loads in the background, so asset is
        /// already set when the request is returned.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            var r = new ResourceRequest { result = Load(path, type) };
            Engine.ops.Add(r);
            return r;
        }
        internal static AsyncOperation Done() { var op = new AsyncOperation(); Engine.ops.Add(op); return op; }
        /// <summary>
        /// Unloads nothing here, unlike Unity; it only queues an operation.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => Done();
        /// <summary>
        /// The body is empty, so the asset stays loaded and cached, unlike Unity, which frees it.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> data;
        static string file = "playerprefs.json";
        static Dictionary<string, string[]> D
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string[]>();
                    try { if (File.Exists(file)) data = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file)) ?? data; }
                    catch (Exception e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
                }
                return data;
            }
        }
        internal static void Open(string path) { file = path ?? "playerprefs.json"; data = null; }
        static string Get(string key, string kind) => D.TryGetValue(key, out var v) && v[0] == kind ? v[1] : null;
        /// <summary>
        /// Every set writes the whole store to a JSON file at once, whereas Unity writes to disk on
        /// Save or on quit.
        /// </summary>
        static void Set(string key, string kind, string value) { D[key] = new[] { kind, value }; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Get(key, "i") is string s ? int.Parse(s) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, "f") is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, "s") ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, "i", value.ToString());
        public static void SetFloat(string key, float value) => Set(key, "f", value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, "s", value ?? "");
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteKey(string key) { if (D.Remove(key)) Save(); }
        public static void DeleteAll() { D.Clear(); Save(); }
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(D));
    }

    public static partial class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static AsyncOperation LoadLevelAsync(int index) => SceneManagement.SceneManager.LoadSceneAsync(index);
        public static AsyncOperation LoadLevelAsync(string name) => SceneManagement.SceneManager.LoadSceneAsync(name);
        public static int loadedLevel => SceneManagement.SceneManager.GetActiveScene().buildIndex;
        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int index;
        public int buildIndex => index;
        public string name => EngineHost.scenes.TryGetValue(index, out var s) ? s.name : "";
        public bool isLoaded => index >= 0 && SceneManager.GetActiveScene().index == index;
        public bool IsValid() => index >= 0;
        public int rootCount => Engine.roots.Count;
        public GameObject[] GetRootGameObjects() => Engine.roots.ToArray();
        public static bool operator ==(Scene a, Scene b) => a.index == b.index;
        public static bool operator !=(Scene a, Scene b) => a.index != b.index;
        public override bool Equals(object o) => o is Scene s && s.index == index;
        public override int GetHashCode() => index;
    }

    public static class SceneManager
    {
        static int active = -1;
        static int pending = -1;
        static AsyncOperation pendingOp;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        /// <summary>
        /// Fixed at one in this stub, unlike Unity, which counts the loaded scenes.
        /// </summary>
        public static int sceneCount => 1;
        public static int sceneCountInBuildSettings => EngineHost.scenes.Count;
        public static Scene GetActiveScene() => new Scene { index = active };
        static int IndexOf(string name) { foreach (var kv in EngineHost.scenes) if (kv.Value.name == name) return kv.Key; return -1; }

        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName), LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(IndexOf(sceneName), mode);
        /// <summary>
        /// The mode is ignored: Additive also destroys the current roots and raises sceneLoaded
        /// with Single, unlike Unity, which keeps the already loaded scenes for an Additive load.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (!EngineHost.scenes.ContainsKey(sceneBuildIndex)) { Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings"); return; }
            pending = sceneBuildIndex; pendingOp = null;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation();
            LoadScene(sceneBuildIndex);
            if (pending == sceneBuildIndex) pendingOp = op;
            return op;
        }
        internal static void ApplyPending()
        {
            if (pending < 0 || pendingOp != null && !pendingOp.allowSceneActivation) return;
            int i = pending; var op = pendingOp;
            pending = -1; pendingOp = null;
            LoadNow(i);
            if (op != null) Engine.Safe(op.Finish);
        }
        internal static void LoadNow(int index)
        {
            var old = GetActiveScene();
            foreach (var r in Engine.roots.ToList()) if (!r.keep) Engine.DestroyNow(r);
            if (old.IsValid() && sceneUnloaded != null) Engine.Safe(() => sceneUnloaded(old));
            active = index;
            Time.levelStart = Time.Now;
            Engine.Build(EngineHost.scenes.TryGetValue(index, out var s) ? s.build : null);
            if (sceneLoaded != null) Engine.Safe(() => sceneLoaded(GetActiveScene(), LoadSceneMode.Single));
        }
        internal static void Clear() { active = pending = -1; pendingOp = null; sceneLoaded = null; sceneUnloaded = null; }
    }
}
