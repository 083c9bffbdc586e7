using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Game core: the level's road: lays out its ground pieces, shows them as the player nears and
// drops them behind, ends the level at its length, and fades between maps (flower power-up).
public class GroundManager : MonoBehaviour
{
    public static GroundManager instance;
    public float groundLength = 50;
    public int groundCount = 6;
    public float showDistance = 100, hideDistance = 20;
    [HideInInspector] public bool isCameraFade;
    [HideInInspector] public int mapId;
    [System.NonSerialized] public List<Ground> grounds = new List<Ground>();
    bool ended;
    RoadEnterCameraFade cameraFade;

    void Awake() { instance = this; }

    public float LevelLength { get { return groundCount * groundLength; } }

    public void BuildLevel(int levelId)
    {
        mapId = levelId;
        // The level runs as far as its first star asks (e.g. 500 m), when the table has it.
        UDataLevelConfig level = ModelLevelManager.instance.getModelLevelMessage();
        if (level != null) groundCount = Mathf.CeilToInt(level.getNumberGameFinish() / groundLength);
        for (int i = 0; i < groundCount; i++)
        {
            Ground g = Ground.Create(transform, i, i * groundLength, groundLength, mapId);
            g.gameObject.SetActive(false);
            grounds.Add(g);
        }
        if (AssetManager.instance != null) AssetManager.instance.loadedAssetPercent = 1;
    }

    public Ground GetGround(Vector3 pos)
    {
        for (int i = 0; i < grounds.Count; i++)
            if (grounds[i].shown && grounds[i].Contains(pos)) return grounds[i];
        return null;
    }

    void Update()
    {
        if (Master.GameState != GameState.Running || PlayerControl.Instance == null) return;
        float z = PlayerControl.Instance.trans.position.z;
        for (int i = 0; i < grounds.Count; i++)
        {
            Ground g = grounds[i];
            if (!g.shown && g.start - z < showDistance) g.Show();
            else if (g.shown && g.gameObject.activeSelf && z - (g.start + g.length) > hideDistance) g.gameObject.SetActive(false);
        }
        if (!ended && z >= LevelLength && NormalOver.Instance != null)
        {
            ended = true;
            NormalOver.Instance.OverTrigger();
        }
    }

    // Covers the screen (the game's RoadEnterCameraFade), switches the road still to come to mapID, calls onIn,
    // uncovers, calls onOutEnd.
    public void FadeInLevel(int mapID, Action onIn, Action onOutEnd)
    {
        StartCoroutine(Fade(mapID, onIn, onOutEnd));
    }

    IEnumerator Fade(int mapID, Action onIn, Action onOutEnd)
    {
        isCameraFade = true;
        if (cameraFade == null) cameraFade = new RoadEnterCameraFade();
        yield return cameraFade.Play(HowinCameraFadeType.Fade_In, cameraFade.GetDuration());
        mapId = mapID;
        for (int i = 0; i < grounds.Count; i++) if (!grounds[i].shown) grounds[i].mapId = mapID;
        if (onIn != null) onIn();
        yield return cameraFade.Play(HowinCameraFadeType.Fade_Out, cameraFade.GetDuration());
        isCameraFade = false;
        if (onOutEnd != null) onOutEnd();
    }
}
