/*
 * Exposes the Camera on this object through a static property that stays null until Awake runs.
 */
using UnityEngine;

public class ModelCamera : MonoBehaviour
{
    private static Camera modelCamera;

    void Awake()
    {
        modelCamera = gameObject.GetComponent<Camera>();
    }
    public static Camera ModCamera
    {
        get
        {
            return modelCamera;
        }
    }
}
