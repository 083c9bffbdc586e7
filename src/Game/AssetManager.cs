using UnityEngine;

// Game core: loading of the level's assets: how far it has got, and road segment files.
public class AssetManager : MonoBehaviour
{
    public static AssetManager instance;
    [HideInInspector] public float loadedAssetPercent;

    void Awake() { instance = this; }

    // Resources/Segments/<name>: one obstacle scheme a line, its obstacle ids separated by spaces or commas.
    public static Segment LoadRoadSystemSegment(string roadName)
    {
        TextAsset text = Resources.Load<TextAsset>("Segments/" + roadName);
        return text == null ? null : SegmentSequence.Parse(roadName, text.text);
    }
}
