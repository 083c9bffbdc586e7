/*
 * Each frame of a run or of level completion, this applies a stored swipe, raises speed toward
 * maxSpeed, counts down resurrection invincibility, and moves the current character state. During
 * a run only, it then copies distance and time into DynamicData and turns whole metres into score.
 * Animation events map to animator states by name. Death sets the Die state and opens the revive
 * page, and Resurrection restores health and sets Running again. Instance is the shared handle
 * that other parts of the game use to reach the player.
 */
using UnityEngine;

// Game core: the player's runner: speeds up along the road each frame, turns distance into score,
// plays its animator events, takes hits, dies and comes back.
[RequireComponent(typeof(FlowerControl))]
public class PlayerControl : CharacterControl
{
    /// <summary>
    /// Set in Awake, so the last player to wake up becomes the shared instance.
    /// </summary>
    public static PlayerControl Instance;

    public float startSpeed = 12f;
    public float maxSpeed = 20f;
    public float acceleration = 0.2f;
    public float respondTime = 0.2f;
    public float resurrectInvincible = 2f;
    [HideInInspector] public int equipId;
    [System.NonSerialized] public PlayerModelHelper curPlayerModelHelper;
    [HideInInspector] public SwipeDir? currentSwipe;
    [HideInInspector] public int healthDriver;
    float scoreRest;
    float invincibleTime;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        if (shipsContrl == null) shipsContrl = GetComponentInChildren<ShipsControl>();
        if (shipsContrl != null) shipsContrl.setCharacterContrl(this);
        // Health comes from the ShipsControl when it has a Healthy, and otherwise from a Healthy
        // among the children.
        character.healthy = shipsContrl != null && shipsContrl.healthy != null ? shipsContrl.healthy : GetComponentInChildren<Healthy>();
        if (character.healthy != null) character.healthy.owner = this;
        characterModelCtrl = GetComponentInChildren<PlayerModelController>();
        // When no model controller exists, an empty child named Model gets one, so
        // characterModelCtrl is set after Awake.
        if (characterModelCtrl == null)
        {
            GameObject model = new GameObject("Model");
            model.transform.parent = trans;
            characterModelCtrl = model.AddComponent<PlayerModelController>();
        }
        characterModelCtrl.init(this, false);
        skillControl = GetComponent<SkillControl>();
        characterData.init(this);
        currentSpeed = speed = startSpeed;
    }

    public bool IsSplineRun() { return IsPathRun(); }

    void Update()
    {
        bool running = Master.GameState == GameState.Running;
        // In LevelComplete the character still moves, but distance, time and score are no longer
        // counted.
        if (!running && Master.GameState != GameState.LevelComplete) return;
        if (currentSwipe.HasValue)
        {
            HandleControl(currentSwipe.Value);
            currentSwipe = null;
        }
        if (running && currentSpeed < maxSpeed)
            currentSpeed = speed = Mathf.Min(maxSpeed, currentSpeed + acceleration * Time.deltaTime);
        // The timer counts down only while it is positive, and clears invincibility on the frame
        // it reaches zero.
        if (invincibleTime > 0 && (invincibleTime -= Time.deltaTime) <= 0) character.isInvicinble = false;
        float before = characterData.distance;
        characterState.Move();
        characterData.updateInfo();
        if (!running) return;
        DynamicData.RunDistance = characterData.distance;
        DynamicData.RunTime += Time.deltaTime;
        // One point a metre, times the score multiple.
        scoreRest += characterData.distance - before;
        // Fractions of a metre carry over: moving 0.7 and then 0.6 gives no points at first, then
        // 1 point with 0.3 left over.
        int whole = Mathf.FloorToInt(scoreRest);
        if (whole <= 0) return;
        scoreRest -= whole;
        DynamicData.RunScore += whole * GetRunScoreMultiple();
    }

    /// <summary>
    /// A multiple of zero or below counts as 1.
    /// </summary>
    public int GetRunScoreMultiple() { return Mathf.Max(1, GameData.scoreMultiply); }

    // Plays the state named after the event, with the variant number appended when above 0 (Jump, Dead2...).
    public void OnAnimatorPlay(PlayerControl player, AnimatorEventType type, int index)
    {
        if (player.characterModelCtrl == null) return;
        player.characterModelCtrl.aniControl.Play(index > 0 ? type.ToString() + index : type.ToString());
    }

    public void initHealthDriver(int hp) { healthDriver = hp; }

    // Back to the run after death: full health, a short invincibility, nearby obstacles cleared.
    public void Resurrection(bool keepPosition, bool clearObstacles)
    {
        if (character.healthy != null) character.healthy.Init();
        character.isInvicinble = true;
        invincibleTime = resurrectInvincible;
        if (clearObstacles) ObstacleClearControl.Play("");
        // Without keepPosition the player returns to lane 0, the road centre.
        if (!keepPosition) character.trackId = 0;
        ResetRunning();
        OnAnimatorPlay(this, AnimatorEventType.Resurrection, 0);
        // Running is set only after the state reset and animation, so the next Update resumes
        // counting from the restored state.
        Master.GameState = GameState.Running;
        if (GameControl.instance != null) GameControl.instance.canUseSkill = true;
    }

    public override void OnJump() { OnAnimatorPlay(this, AnimatorEventType.Jump, 0); }
    public override void OnRoll() { OnAnimatorPlay(this, AnimatorEventType.Roll, 0); }
    public override void OnTurnLeft(bool isTurnBack) { OnAnimatorPlay(this, AnimatorEventType.Turn_Left, 0); }
    public override void OnTurnRight(bool isTurnBack) { OnAnimatorPlay(this, AnimatorEventType.Turn_Right, 0); }
    public override void OnGround() { OnAnimatorPlay(this, AnimatorEventType.Run, 0); }
    public override void OnHurt() { OnAnimatorPlay(this, AnimatorEventType.Hurt, 0); }

    // Death stops the run and offers a revive (PushUI); declining it shows the result.
    public override void OnDead(DeathType _deathType = DeathType.普通陆地死亡)
    {
        base.OnDead(_deathType);
        OnAnimatorPlay(this, AnimatorEventType.Dead, 0);
        // The revive page opens only for a death during a run; once the state is Die, later calls
        // only play the death animation.
        if (Master.GameState != GameState.Running) return;
        Master.GameState = GameState.Die;
        PushUI.Show(PushPageType.Resurrect, PushType.Random, -1);
    }
}
