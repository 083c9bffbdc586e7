/*
 * Sets up a character model and shows or hides parts of it. init binds the owner and wraps the
 * child Animator, adding one when none exists, so aniControl must be set up before any animation
 * is played. The wing and its effect are toggled together, and equipment models are shown
 * according to a bitmask of equipment ids.
 */
using UnityEngine;

// Game core: a character model: its animator, wing and equipment slots.
public class PlayerModelController : MonoBehaviour
{
    [System.Serializable]
    public class EquipInfo
    {
        public int equipId;
        public GameObject model;
    }

    [System.Serializable]
    public class EquipModeInfo
    {
        public EquipInfo[] equip_Game = new EquipInfo[0];
    }

    public GameObject wing;
    public GameObject wingNormalEffect;
    public EquipModeInfo equipModeInfo = new EquipModeInfo();
    [HideInInspector] public AnimatorControl aniControl;
    [System.NonSerialized] public Transform modelTrans;
    [System.NonSerialized] public CharacterControl owner;

    public void init(CharacterControl character, bool isNpc)
    {
        owner = character;
        modelTrans = transform;
        Animator animator = GetComponentInChildren<Animator>();
        if (animator == null) animator = gameObject.AddComponent<Animator>();
        // Other code plays states through this wrapper, so it must exist before any OnAnimatorPlay
        // call reaches this model.
        aniControl = new AnimatorControl(animator);
    }

    public void ShowWing(bool show)
    {
        if (wing != null) wing.SetActive(show);
    }

    public void ShowWingNormalEffect()
    {
        // The effect follows the wing's current state, so call this after ShowWing.
        if (wingNormalEffect != null) wingNormalEffect.SetActive(wing != null && wing.activeSelf);
    }

    // equipBits has bit n set for each equipment whose equipId is n; those models are shown.
    public void PutOnEquipInGame(int equipBits, bool isGame)
    {
        for (int i = 0; i < equipModeInfo.equip_Game.Length; i++)
        {
            EquipInfo e = equipModeInfo.equip_Game[i];
            // Example: equipBits 5 (binary 101) shows equipment ids 0 and 2 and hides all others;
            // ids of 32 or more cannot be expressed in an int mask.
            if (e != null && e.model != null) e.model.SetActive((equipBits & (1 << e.equipId)) != 0);
        }
    }
}
