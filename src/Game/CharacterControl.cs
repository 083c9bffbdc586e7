/*
 * Awake gives each runner its own data, status and two movement states, starting in running.
 * LateUpdate hands each frame to whichever state is current, and ResetRunning and ResetPathRun
 * switch between them. HandleControl turns swipes into lane and jump or roll flags, then calls
 * virtual hooks that do nothing here and that subclasses such as PlayerControl override.
 */
using UnityEngine;

// Game core: a runner on the road (the player, NPCs): speed, lane, movement state, model and the
// animation hooks its kinds override.
public class CharacterControl : MonoBehaviour
{
    [System.NonSerialized] public SkillControl skillControl;
    [System.NonSerialized] public ShipsControl shipsContrl;
    [System.NonSerialized] public PlayerModelController characterModelCtrl;
    public float currentSpeed;
    public float speed;
    public float roadWidth = 2.5f;
    public ParticleSystem speedParticle;
    [System.NonSerialized] public Transform trans;
    [HideInInspector] public DeathType deathType;

    public RunningState running;
    public PathRunState pathRun;
    public CharacterState characterState;
    public CharacterData characterData;
    public CharacterStatus character;

    protected virtual void Awake()
    {
        trans = transform;
        characterData = new CharacterData();
        character = new CharacterStatus();
        running = new RunningState(this);
        pathRun = new PathRunState(this);
        characterState = running;
    }

    /// <summary>
    /// LateUpdate runs after every Update, so the state acts on this frame's positions.
    /// </summary>
    protected void LateUpdate()
    {
        UpdateLate();
    }

    public virtual void Init() { }
    public virtual bool IsPleb() { return false; }
    public bool IsPlayer() { return this is PlayerControl; }

    public virtual void UpdateLate()
    {
        if (characterState != null) characterState.UpdateLate();
    }

    public void ResetRunning()
    {
        characterState = running;
    }

    public void ResetPathRun(PlebObstacle obstacle)
    {
        // The path state is started with its obstacle before it becomes current, so its first
        // UpdateLate already has it.
        pathRun.Start(obstacle);
        characterState = pathRun;
    }

    /// <summary>
    /// States are compared by reference to the two instances made in Awake.
    /// </summary>
    public bool IsRuning() { return characterState == running; }
    public bool IsPathRun() { return characterState == pathRun; }

    // A swipe: left/right change lane, up jumps, down rolls.
    public void HandleControl(SwipeDir dir)
    {
        switch (dir)
        {
            case SwipeDir.Left:
                // trackId stays within -1..1, three lanes; a swipe past the edge changes nothing
                // and calls no hook.
                if (character.trackId > -1)
                {
                    character.trackId--;
                    OnTurnLeft(false);
                }
                break;
            case SwipeDir.Right:
                if (character.trackId < 1)
                {
                    character.trackId++;
                    OnTurnRight(false);
                }
                break;
            case SwipeDir.Up:
                // A second up swipe mid-jump is ignored; jumping clears the roll flag, so a down
                // swipe mid-jump still starts a roll.
                if (character.isJump) break;
                character.isJump = true;
                character.isRoll = false;
                running.StartAction();
                OnJump();
                break;
            case SwipeDir.Down:
                if (character.isRoll) break;
                character.isRoll = true;
                character.isJump = false;
                running.StartAction();
                OnRoll();
                break;
        }
    }

    public void PlayAnim(string animName)
    {
        // Does nothing for an empty name or before a model is attached.
        if (string.IsNullOrEmpty(animName) || characterModelCtrl == null) return;
        characterModelCtrl.aniControl.Play(animName);
    }

    public void StopSpeedParticle()
    {
        if (speedParticle != null) speedParticle.Stop();
    }

    public virtual void OnJump() { }
    public virtual void OnRoll() { }
    public virtual void OnTurnLeft(bool isTurnBack) { }
    public virtual void OnTurnRight(bool isTurnBack) { }
    public virtual void OnBounceJump(int id) { }
    public virtual void OnGround() { }
    public virtual void OnHurt() { }
    /// <summary>
    /// Records the death type for later reads; a call with no argument stores the default DeathType
    /// shown.
    /// </summary>
    public virtual void OnDead(DeathType _deathType = DeathType.普通陆地死亡)
    {
        deathType = _deathType;
    }
}
