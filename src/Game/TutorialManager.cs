using UnityEngine;

// Game core: whether the run is a tutorial: the first run, until a result ends it (PlayerPrefs "IsTutorial").
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;
    public bool IsTutorial;

    void Awake()
    {
        instance = this;
        IsTutorial = PlayerPrefs.GetInt("IsTutorial", 1) == 1;
    }
}
