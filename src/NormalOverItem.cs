/*
 * Per-outcome settings that NormalOver reads once this outcome is chosen.
 */
using UnityEngine;
using DG.Tweening;

public class NormalOverItem : MonoBehaviour {

    public NormalOverType overType;
    public Transform cameraTrans;
    public float stopDistance;
    public float animDuration = 2;

}
