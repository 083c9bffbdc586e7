/*
 * Runs one timed effect at a time, tracked by endTime. A prop sets a player flag (double coin or
 * shield) that EndSkill clears when Update sees its time is up. A skill only claims the timer,
 * ending any running prop first. Both are refused when canUseSkill is off, and a skill is also
 * refused while the timer runs.
 */
using UnityEngine;

// Game core: the run's skills and props (GameControl.skillInf): a skill or prop runs for its
// duration, one at a time, while skills are allowed.
public class SkillManager : SkillInterface
{
    public int roleIndex = -1, petIndex = -1, driverId = -1;
    public bool isDriver;
    float endTime;
    TypeProp activeProp;
    bool propActive;

    /// <summary>
    /// EndSkill sets endTime to 0, which makes Busy false straight away.
    /// </summary>
    bool Busy { get { return Time.time < endTime; } }

    public bool IsDoubleAttack() { return false; }
    public bool IsPushSkillUseCamera() { return false; }

    public bool UseProp(TypeProp propType, float duration)
    {
        PlayerControl p = PlayerControl.Instance;
        if (p == null || !GameControl.instance.canUseSkill) return false;
        switch (propType)
        {
            case TypeProp.Double:
                p.character.isDoubleCoin = true;
                break;
            case TypeProp.Shield:
                p.character.isInvicinble = true;
                break;
            // Clear acts at once and returns before the timer is touched, so it never blocks a
            // later skill or prop.
            case TypeProp.Clear:
                ObstacleClearControl.Play("");
                return true;
        }
        activeProp = propType;
        propActive = true;
        // Example: a 10-second prop used at Time.time 5 stays active until 15, when Update ends
        // it.
        endTime = Time.time + duration;
        return true;
    }

    // Ends the running prop (called when its time is up or the run ends).
    public void EndSkill()
    {
        PlayerControl p = PlayerControl.Instance;
        if (propActive && p != null)
        {
            if (activeProp == TypeProp.Double) p.character.isDoubleCoin = false;
            if (activeProp == TypeProp.Shield) p.character.isInvicinble = false;
        }
        propActive = false;
        endTime = 0;
    }

    public void InitSkillPrefab(int roleIndex, int petIndex, int driverID, bool isDriver)
    {
        this.roleIndex = roleIndex;
        this.petIndex = petIndex;
        driverId = driverID;
        this.isDriver = isDriver;
    }

    public void ChangePetSkillPrefab(int petIndex) { this.petIndex = petIndex; }

    bool Use(SkillV2 skill, bool owned)
    {
        if (skill == null || !owned || Busy || !GameControl.instance.canUseSkill) return false;
        // The prop's flag is removed before the skill takes the timer; propActive stays false
        // during a skill, so Update never ends it early.
        if (propActive) EndSkill();
        endTime = Time.time + skill.duration;
        return true;
    }

    /// <summary>
    /// Ownership means the matching index was set by InitSkillPrefab: a role or pet index of 0 or
    /// above, or a driver setup for the driver skills.
    /// </summary>
    public bool UseSkill(SkillV2 skill) { return Use(skill, roleIndex >= 0); }
    public bool UsePetSkill(SkillV2 skill) { return Use(skill, petIndex >= 0); }
    public bool UseDriverSkill(SkillV2 skill) { return Use(skill, isDriver && driverId >= 0); }
    public bool UseDriveAttack(SkillV2 skill) { return Use(skill, isDriver && driverId >= 0); }

    public bool IsYiJiBiSha() { return false; }
    public Vector3 GetYiJiBiShaCameraPos() { return Vector3.zero; }
    public float GetYiJiBiShaLookHeight() { return 0; }

    // Ends a prop whose time is up; GameControl calls it each frame.
    public void Update()
    {
        // Once time is up, the prop's flag is cleared only here or by a direct EndSkill call.
        if (propActive && !Busy) EndSkill();
    }
}
