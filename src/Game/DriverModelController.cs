/*
 * init must run before startDriver, since it binds the owner and wraps the model's animator
 * (adding one when none is in the children); without it startDriver plays nothing.
 */
using UnityEngine;

// Game core: a mount model carrying the rider on its bone.
public class DriverModelController : MonoBehaviour
{
    public Transform playerDriverBoneTrans;
    public float[] driverScales = new float[0];
    [HideInInspector] public int driverId;
    [System.NonSerialized] public CharacterControl owner;
    [HideInInspector] public AnimatorControl aniControl;

    public void InitFromUI(int id)
    {
        driverId = id;
    }

    public void init(CharacterControl character)
    {
        owner = character;
        Animator animator = GetComponentInChildren<Animator>();
        if (animator == null) animator = gameObject.AddComponent<Animator>();
        aniControl = new AnimatorControl(animator);
        DortanorLog.Log("createDriver:" + name);
    }

    public void SetDriverScale(int id)
    {
        // An out-of-range id or a non-positive scale leaves the size unchanged; with driverScales
        // {1, 1.2} and id 1, the scale becomes uniform 1.2.
        if (id >= 0 && id < driverScales.Length && driverScales[id] > 0) transform.localScale = Vector3.one * driverScales[id];
    }

    public void startDriver()
    {
        if (aniControl != null) aniControl.Play("Run");
        DortanorLog.Log("startDriver: riding");
    }
}
