using UnityEngine;

// Game core: marks the trigger box that activates a moving obstacle.
public class ActiveTrigger : MonoBehaviour
{
}
