/*
 * Plays role voice lines and exercise sounds from inspector-filled tables. A scene instance
 * registers itself as the static Instance in Awake. Requests find entries by role id, or by role
 * and exercise id, and pass the resolved clip names to USoundManager. The "UI" sound group is
 * stopped before each new clip.
 */
using UnityEngine;

[System.Serializable]
public class RoleSound
{
    [DortanorInspectorLabel("角色ID")]
    public int roleId;
    [DortanorInspectorLabel("入场声音")]
    public string enterSound;
    [DortanorInspectorLabel("被拍倒")]
    public string bitDownSound;
    [DortanorInspectorLabel("交互声音")]
    public string touchSound;
    [DortanorInspectorLabel("待机声音")]
    public string idleSound;
    [DortanorInspectorLabel("特殊待机声音")]
    public string specIdleSound;
}

[System.Serializable]
public class FitnessSound
{
   public int roleId;
   public int fitnessId;
   public string[] soundName;
}

public static class UIRoleSound
{
    /// <summary>
    /// These strings match the case labels in PlaySound; changing one without the other makes that
    /// request play nothing.
    /// </summary>
    public const string BitDownSound = "bitDownSound";
    public const string EnterSound = "enterSound";
    public const string TouchSound = "touchSound";
    public const string IdelSound = "idleSound";
    public const string SpecIdelSound = "specIdleSound";
}

public class UIRoleSoundManager : MonoBehaviour {

    [HeaderAttribute("角色声音")]
    public RoleSound[] roleSounds;
    [HeaderAttribute("锻炼时声音")]
    public FitnessSound[] fitSounds;

    /// <summary>
    /// Set in Awake, so it is null before any instance wakes, and the latest instance to wake
    /// replaces earlier ones.
    /// </summary>
    static UIRoleSoundManager instance;

    public static UIRoleSoundManager Instance { get { return instance; } }

	void Awake() {
        instance = this;
	}

    public void PlaySound(int roleId, string sound, int order=1)
    {
        // The UI group is stopped even when no role matches or the key is unknown.
        USoundManager.StopGroup("UI");
        // Every entry with a matching roleId plays, so duplicate ids play several clips.
        for (int i = 0; i < roleSounds.Length; i++)
        {
            if (roleId == roleSounds[i].roleId)
            {
                switch (sound)
                {
                    case "bitDownSound":
                        USoundManager.Play(new string[] { 
                            roleSounds[i].bitDownSound
                        });
                    break;
                    case "enterSound":
                    USoundManager.Play(new string[] { 
                            roleSounds[i].enterSound
                        });
                    break;
                    case "touchSound":
                    USoundManager.Play(new string[] { 
                            roleSounds[i].touchSound
                        });
                    break;
                    case "idleSound":
                        // Idle variants append order to the base name; for example, a base name
                        // "idle_a" with order 2 plays "idle_a2".
                        USoundManager.Play(new string[] { 
                            roleSounds[i].idleSound + order
                        });
                    break;
                    case "specIdleSound":
                    USoundManager.Play(new string[] { 
                            roleSounds[i].specIdleSound + order
                        });
                    break;
                }
            }
        }
    }

    public void PlayFitnessSound(int roleId, int fitnessId, int index = -1)
    {
        
        for (int i = 0; i < fitSounds.Length; i++)
        {
            if (roleId == fitSounds[i].roleId && fitnessId == fitSounds[i].fitnessId)
            {
                // An empty or null list ends the whole method, and later matching entries are
                // skipped.
                if (fitSounds[i].soundName == null|| fitSounds[i].soundName.Length == 0)
                {
                    return;
                }
                if (index == -1)
                {
                    // Random.Range with ints excludes the upper bound, so the index is 0 to
                    // Length-1. It stays fixed for any later matching entries too.
                    index = Random.Range(0, fitSounds[i].soundName.Length);
                }
                // Here the UI group is stopped only after a playable match is found.
                USoundManager.StopGroup("UI");
                USoundManager.Play(new string[] { 
                            fitSounds[i].soundName[index] 
                        });
            }
        }
    }
}
