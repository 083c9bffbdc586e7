using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Opens panels by name from Resources/UI/Panels/<name> under its own object (the UI root, kept across
// scenes), hides them, shows fading tips and handles the back key.
public class UPanelManager : USingletonMono<UPanelManager>
{
    public const string PanelFolder = "UI/Panels/";
    public const float TipSeconds = 2f;
    readonly Dictionary<string, GameObject> m_panels = new Dictionary<string, GameObject>();

    void Awake()
    {
        if (GetComponent<Canvas>() == null) gameObject.AddComponent<Canvas>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape)) OnBackKey();
    }

    // Loads (first time) or re-shows the panel, in front of the others (every panel is: isFrontPanel changes
    // nothing); its _Awake/_OnEnable have run on return.
    public GameObject OpenPanel(string name, Transform parent = null, bool isFrontPanel = false)
    {
        GameObject go;
        if (!m_panels.TryGetValue(name, out go) || go == null)
        {
            GameObject prefab = Resources.Load<GameObject>(PanelFolder + name);
            if (prefab == null)
            {
                Debug.LogError("UPanelManager: no panel " + name);
                return null;
            }
            go = Instantiate(prefab, parent != null ? parent : transform, false);
            go.name = name;
            m_panels[name] = go;
        }
        else if (parent != null && go.transform.parent != parent)
        {
            go.transform.SetParent(parent, false);
        }
        go.transform.SetAsLastSibling();
        go.SetActive(true);
        return go;
    }

    public void HidePanel(string name, bool isDestroy = false)
    {
        GameObject go;
        if (!m_panels.TryGetValue(name, out go) || go == null) return;
        UPanelBase panel = go.GetComponent<UPanelBase>();
        if (panel != null) panel.HidePanelSelf(isDestroy);
        else if (isDestroy) Destroy(go);
        else go.SetActive(false);
        if (isDestroy) m_panels.Remove(name);
    }

    // The back key: the front (last shown, still active) panel closes through its back function.
    public void OnBackKey()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Transform child = transform.GetChild(i);
            UPanelBase panel = child.GetComponent<UPanelBase>();
            if (panel != null && child.gameObject.activeSelf)
            {
                panel.OnBack();
                return;
            }
        }
    }

    // A "Tip" Text in front of everything, logged, fading out over TipSeconds and then destroyed.
    public void ShowTips(string text)
    {
        Debug.Log("Tip: " + text);
        GameObject go = new GameObject("Tip");
        go.transform.SetParent(transform, false);
        Text label = go.AddComponent<Text>();
        label.text = text;
        StartCoroutine(FadeTip(label));
    }

    IEnumerator FadeTip(Text label)
    {
        for (float t = 0; t < TipSeconds && label != null; t += Time.deltaTime)
        {
            Color c = label.color;
            c.a = 1f - t / TipSeconds;
            label.color = c;
            yield return null;
        }
        if (label != null) Destroy(label.gameObject);
    }
}
