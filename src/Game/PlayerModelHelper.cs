using UnityEngine;

// Game core: marker on a player model's root, looked up after the model is built.
public class PlayerModelHelper : MonoBehaviour
{
}
