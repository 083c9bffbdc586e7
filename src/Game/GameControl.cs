using UnityEngine;

// Game core: starts the run when scene 2 opens: builds the player's models, lays out the level's
// road, shows the in-run screen and sets the game running.
public class GameControl : MonoBehaviour
{
    public static GameControl instance;
    public bool IsMusicRoad;
    [HideInInspector] public bool canUseSkill;
    public SkillInterface skillInf;

    void Awake()
    {
        instance = this;
        skillInf = new SkillManager();
        Master.GameState = GameState.Start;
    }

    void Start()
    {
        DynamicData.RunDistance = 0;
        DynamicData.RunTime = 0;
        ShipsControl ships = PlayerControl.Instance.shipsContrl;
        if (ships != null) ships.Init(StartRun);
        else StartRun();
    }

    void StartRun()
    {
        Healthy healthy = PlayerControl.Instance.character.healthy;
        if (healthy != null) healthy.Init();
        GroundManager.instance.BuildLevel(ModelLevelManager.instance.CurLevelID);
        canUseSkill = true;
        Master.GameState = GameState.Running;
        if (GameHelper.isGame) GameRunUI.Show();
    }

    void Update()
    {
        ((SkillManager)skillInf).Update();
    }
}
