// Stand-in for the Unity engine: the platform as seen from a desktop host with no network, no input device pressed and a 720x1280 screen.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Platform values are fixed rather than read from the host. platform is always LinuxPlayer,
    /// and persistentDataPath is the process's current directory rather than a per-user application
    /// folder. OpenURL only logs, and Quit sets a host flag instead of ending the player as Unity
    /// does.
    /// </summary>
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static partial class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string temporaryCachePath { get { return Path.GetTempPath().TrimEnd('/', '\\'); } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static float dpi { get { return 320f; } }
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SystemInfo
    {
        static string id;
        public static string deviceUniqueIdentifier
        {
            get
            {
                // The identifier is an MD5 hash of the machine name, cached after the first read,
                // so every program on one machine gets the same value.
                if (id == null)
                    using (var md5 = System.Security.Cryptography.MD5.Create())
                        id = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes("device:" + Environment.MachineName))).Replace("-", "").ToLowerInvariant();
                return id;
            }
        }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        /// <summary>
        /// This comes from the memory the .NET garbage collector reports as available rather than
        /// the installed RAM that Unity reports. It is shifted to MiB, so 8589934592 bytes &gt;&gt;
        /// 20 gives 8192.
        /// </summary>
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20); } }
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "Null Device"; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }

    public static class Input
    {
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string name) { return false; }
        public static bool GetButtonDown(string name) { return false; }
        public static bool GetButtonUp(string name) { return false; }
        public static float GetAxis(string name) { return 0; }
        public static float GetAxisRaw(string name) { return 0; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
    }

    /// <summary>
    /// Every request finishes at once as a failure: isDone is true, error is never null, and text
    /// and bytes are empty. Unity performs the download instead.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public WWW(string url) { this.url = url; }
        public WWW(string url, byte[] postData) : this(url) { }
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
        public string url { get; private set; }
        public string error { get { return "Cannot connect to destination host"; } }
        public bool isDone { get { return true; } }
        public float progress { get { return 1f; } }
        public string text { get { return ""; } }
        public byte[] bytes { get { return new byte[0]; } }
        public Texture2D texture { get { return null; } }
        public AssetBundle assetBundle { get { return null; } }
        public override bool keepWaiting { get { return false; } }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        AssetBundle() { }
        public static AssetBundle LoadFromFile(string path) { return null; }
        public static AssetBundle LoadFromMemory(byte[] binary) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object LoadAsset(string name) { return null; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public static class Caching
    {
        public static bool ready { get { return true; } }
        public static long spaceOccupied { get { return 0; } }
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool CleanCache() { return true; }
        public static bool ClearCache() { return true; }
    }
}
