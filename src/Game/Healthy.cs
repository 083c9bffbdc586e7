/*
 * Health starts full at Awake, and Init refills it, possibly with a larger max. HasHit is the
 * damage path: it starts the flash, calls the owner's OnHurt, then lowers health through
 * HealthyValue, which clamps and fires OnDead once. Update blinks the renderers while the flash
 * lasts, but only after RefreshRenderers has filled them.
 */
using UnityEngine;

// Game core: a character's health: hits take points (with a short flash), zero is death.
public class Healthy : MonoBehaviour
{
    public static Healthy instance;
    public int maxHealthy = 100;
    public float flashDuration = 1f;
    [System.NonSerialized] public CharacterControl owner;
    [System.NonSerialized] public SkinnedMeshRenderer[] renders;
    [HideInInspector] public bool ifDie;
    int value;
    float flashTime;

    void Awake()
    {
        instance = this;
        value = maxHealthy;
    }

    public int HealthyValue
    {
        get { return value; }
        set
        {
            // Example: 30 health and 50 damage gives -20, clamped to 0, which marks death; ifDie
            // keeps OnDead from firing again.
            this.value = Mathf.Clamp(value, 0, maxHealthy);
            if (this.value == 0 && !ifDie)
            {
                ifDie = true;
                if (owner != null) owner.OnDead();
            }
        }
    }

    // Refills to the role's max health (from the role table when the UI bridge has it).
    public void Init()
    {
        int max = LTUIInterface.instance != null ? LTUIInterface.instance.GetPlayerMaxHealth() : 0;
        // A zero max or a missing bridge keeps the inspector's maxHealthy.
        if (max > 0) maxHealthy = max;
        value = maxHealthy;
        ifDie = false;
        ResetFlash();
    }

    public void RefreshRenderers()
    {
        renders = GetComponentsInChildren<SkinnedMeshRenderer>();
    }

    public void HasHit(int damage)
    {
        // While dead or invincible a hit is dropped entirely: no flash, no hurt hook, no damage.
        if (ifDie || (owner != null && owner.character.isInvicinble)) return;
        flashTime = flashDuration;
        if (owner != null) owner.OnHurt();
        HealthyValue = value - damage;
        // Reports health after clamping.
        if (LTUIInterface.instance != null) LTUIInterface.instance.OnPlayerHurt(value);
    }

    public void ResetFlash()
    {
        flashTime = 0;
        SetRenders(true);
    }

    void Update()
    {
        if (flashTime <= 0) return;
        // Renderers toggle every 0.1 s: flashTime 0.95 floors to 9 (odd, hidden), and 0.85 floors
        // to 8 (even, shown).
        flashTime -= Time.deltaTime;
        if (flashTime <= 0) ResetFlash();
        else SetRenders(Mathf.FloorToInt(flashTime * 10) % 2 == 0);
    }

    void SetRenders(bool on)
    {
        if (renders == null) return;
        for (int i = 0; i < renders.Length; i++) if (renders[i] != null) renders[i].enabled = on;
    }
}
