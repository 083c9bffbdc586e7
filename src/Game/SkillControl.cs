using UnityEngine;

// Game core: marks a character that can cast skills (the run's skills go through GameControl.skillInf).
public class SkillControl : MonoBehaviour
{
}
