using UnityEngine;

// Game core: a pet model following its owner; its size grows with the pet's level.
public class PetModelController : MonoBehaviour
{
    public int petLevel;
    public float levelScale = 0.2f;
    [HideInInspector] public int petId;
    [System.NonSerialized] public CharacterControl owner;
    [HideInInspector] public AnimatorControl aniControl;

    public void init(int id, CharacterControl character)
    {
        petId = id;
        owner = character;
        Animator animator = GetComponentInChildren<Animator>();
        if (animator == null) animator = gameObject.AddComponent<Animator>();
        aniControl = new AnimatorControl(animator);
    }

    public void SetModelScale()
    {
        transform.localScale = transform.localScale * (1 + petLevel * levelScale);
    }
}
