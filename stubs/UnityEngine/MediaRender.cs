// Stand-in for the Unity engine: rendering objects that only hold their values (renderers, materials, shaders, textures, sprites, lightmaps, gizmos) and the Camera with a plain projection.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public int renderQueue { get; set; } = 2000;
        /// <summary>
        /// Always true, whatever the name.
        /// </summary>
        public bool isSupported { get { return true; } }
        public static Shader Find(string name)
        {
            Shader s;
            // Any name yields a shader, which is created and cached on the first call; Unity
            // returns null for a shader it cannot find.
            if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name };
            return s;
        }
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        internal class Prop { public int id; public object v; }
        List<Prop> props = new List<Prop>();
        int queue = -1;
        Shader sh;
        internal Renderer owner;
        Material() { name = "Default-Material"; }
        public Material(Shader shader) { sh = shader; name = ""; }
        public Material(Material source)
        {
            sh = source.sh; queue = source.queue; name = source.name;
            props = source.props.Select(p => new Prop { id = p.id, v = p.v }).ToList();
        }
        public Shader shader { get { return sh ?? (sh = Shader.Find("Standard")); } set { sh = value; } }
        public int renderQueue { get { return queue >= 0 ? queue : shader.renderQueue; } set { queue = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        object Get(int id) { var p = props.Find(x => x.id == id); return p != null ? p.v : null; }
        void Set(int id, object v) { var p = props.Find(x => x.id == id); if (p == null) props.Add(new Prop { id = id, v = v }); else p.v = v; }
        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// True only once a value has been set for the id; Unity answers from the properties the
        /// shader declares.
        /// </summary>
        public bool HasProperty(int id) { return props.Exists(x => x.id == id); }
        public void SetColor(string name, Color c) { Set(Shader.PropertyToID(name), c); }
        public void SetColor(int id, Color c) { Set(id, c); }
        public Color GetColor(string name) { return GetColor(Shader.PropertyToID(name)); }
        public Color GetColor(int id) { object v = Get(id); return v is Color ? (Color)v : v is Vector4 ? (Color)(Vector4)v : Color.white; }
        public void SetVector(string name, Vector4 v) { Set(Shader.PropertyToID(name), v); }
        public void SetVector(int id, Vector4 v) { Set(id, v); }
        public Vector4 GetVector(string name) { return GetVector(Shader.PropertyToID(name)); }
        public Vector4 GetVector(int id) { object v = Get(id); return v is Vector4 ? (Vector4)v : v is Color ? (Vector4)(Color)v : Vector4.zero; }
        public void SetFloat(string name, float f) { Set(Shader.PropertyToID(name), f); }
        public void SetFloat(int id, float f) { Set(id, f); }
        public float GetFloat(string name) { return GetFloat(Shader.PropertyToID(name)); }
        public float GetFloat(int id) { object v = Get(id); return v is float ? (float)v : 0f; }
        public void SetInt(string name, int i) { SetFloat(name, i); }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public void SetTexture(string name, Texture t) { Set(Shader.PropertyToID(name), t); }
        public void SetTexture(int id, Texture t) { Set(id, t); }
        public Texture GetTexture(string name) { return Get(Shader.PropertyToID(name)) as Texture; }
        public Texture GetTexture(int id) { return Get(id) as Texture; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
    }

    public class RenderTexture : Texture
    {
        RenderTexture() { }
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; name = ""; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        bool made;
        /// <summary>
        /// Only sets a flag, and no texture is allocated.
        /// </summary>
        public bool Create() { return made = true; }
        public bool IsCreated() { return made; }
        public void Release() { made = false; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Rect textureRect { get { return rect; } }
        public Bounds bounds { get { return new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit)); } }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = "" };
        }
    }

    public class Renderer : Component
    {
        Material[] mats;
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public int lightmapIndex { get; set; } = -1;
        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1, 1, 0, 0);
        public bool receiveShadows { get; set; } = true;
        /// <summary>
        /// True whenever the renderer is enabled and active in the hierarchy; Unity also requires
        /// that some camera actually sees it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        /// <summary>
        /// A zero-size box at the transform's position, not the mesh's extent as in Unity.
        /// </summary>
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        Material[] M { get { return mats ?? (mats = new[] { (Material)Activator.CreateInstance(typeof(Material), true) }); } }
        public Material sharedMaterial { get { return M.Length > 0 ? M[0] : null; } set { if (M.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] sharedMaterials { get { return (Material[])M.Clone(); } set { mats = (Material[])(value ?? new Material[0]).Clone(); } }
        Material Own(int i)
        {
            var m = M[i];
            if (m == null || ReferenceEquals(m.owner, this)) return m;
            var c = new Material(m) { name = m.name + " (Instance)", owner = this };
            mats[i] = c;
            return c;
        }
        public Material material { get { return M.Length > 0 ? Own(0) : null; } set { sharedMaterial = value; } }
        public Material[] materials { get { for (int i = 0; i < M.Length; i++) Own(i); return sharedMaterials; } set { sharedMaterials = value; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer
    {
        public Transform rootBone { get; set; }
        Transform[] bs = new Transform[0];
        public Transform[] bones { get { return (Transform[])bs.Clone(); } set { bs = (Transform[])(value ?? new Transform[0]).Clone(); } }
        public bool updateWhenOffscreen { get; set; }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class LightmapData
    {
        public Texture2D lightmapColor { get; set; }
        public Texture2D lightmapDir { get; set; }
    }
    public static class LightmapSettings
    {
        static LightmapData[] maps = new LightmapData[0];
        public static LightmapData[] lightmaps { get { return maps; } set { maps = value ?? new LightmapData[0]; } }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and always returns false, so a click never registers.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        float aspectSet = -1;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth { get { return (int)((targetTexture != null ? targetTexture.width : Screen.width) * rect.width); } }
        public int pixelHeight { get { return (int)((targetTexture != null ? targetTexture.height : Screen.height) * rect.height); } }
        public Rect pixelRect { get { float w = pixelWidth / Math.Max(rect.width, 1e-6f), h = pixelHeight / Math.Max(rect.height, 1e-6f); return new Rect(rect.x * w, rect.y * h, pixelWidth, pixelHeight); } }
        public float aspect { get { return aspectSet > 0 ? aspectSet : pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } set { aspectSet = value; } }
        public void ResetAspect() { aspectSet = -1; }
        /// <summary>
        /// Empty body; nothing is rendered, not even to targetTexture.
        /// </summary>
        public void Render() { }

        static IEnumerable<Camera> Live() { return FindObjectsOfType<Camera>().Where(c => c.enabled); }
        /// <summary>
        /// With no camera tagged MainCamera, this falls back to the first enabled camera; Unity
        /// returns null in that case.
        /// </summary>
        public static Camera main { get { var all = Live().ToList(); return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault(); } }
        public static Camera current { get { return null; } }
        public static Camera[] allCameras { get { return Live().ToArray(); } }
        public static int allCamerasCount { get { return Live().Count(); } }

        // camera space: x right, y up, z forward (distance along the view axis)
        Vector2 Half(float z) { float hy = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector2(hy * aspect, hy); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(l.z);
            return new Vector3(0.5f + l.x / (2 * h.x), 0.5f + l.y / (2 * h.y), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }
}
