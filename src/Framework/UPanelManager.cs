using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Opens panels by name from Resources/UI/Panels/<name> under its own object (the UI root, kept across
// scenes), hides them, shows fading tips and handles the back key.
public class UPanelManager : USingletonMono<UPanelManager>
{
    public const string PanelFolder = "UI/Panels/";
    public const string TipPrefab = "UI/TipBox";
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

    // The game's tip view (TipBox, from Resources/UI/TipBox) in front of everything, its text logged and fading out
    // over TipSeconds, then destroyed.
    public void ShowTips(string text)
    {
        TipBox tip = Instantiate(Resources.Load<GameObject>(TipPrefab), transform, false).GetComponent<TipBox>();
        tip.SetText(text);
        Debug.Log("Tip: " + tip.tipText.text);
        StartCoroutine(FadeTip(tip));
    }

    IEnumerator FadeTip(TipBox tip)
    {
        for (float t = 0; t < TipSeconds && tip != null; t += Time.deltaTime)
        {
            Color c = tip.tipText.color;
            c.a = 1f - t / TipSeconds;
            tip.tipText.color = c;
            yield return null;
        }
        if (tip != null) Destroy(tip.gameObject);
    }
}
