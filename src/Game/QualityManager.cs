using UnityEngine;

// Game core: the graphics/sound quality level (higher plays more); saved in the player's settings.
public class QualityManager : MonoBehaviour
{
    public static QualityManager instance;
    public int defaultQuality = 3;

    void Awake() { instance = this; }

    public int QualityNum
    {
        get { return PlayerPrefs.GetInt("QualityNum", defaultQuality); }
        set { PlayerPrefs.SetInt("QualityNum", value); }
    }
}
