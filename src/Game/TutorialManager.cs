using UnityEngine;

// Game core: whether the run is a tutorial (the tutorial screens set it while they guide).
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;
    public bool IsTutorial;

    void Awake() { instance = this; }
}
