using UnityEngine;
using UnityEngine.Events;

// Non-generic part of every panel: the engine's messages drive the _Awake/_OnEnable/_OnDisable hooks;
// UPanelManager finds the front panel through this type to run its back function.
public class UPanelBase : MonoBehaviour
{
    public UnityAction specialBackFunction;
    bool m_hiding;

    protected virtual void Awake()
    {
        SetInstance();
        _Awake();
    }

    protected virtual void OnEnable()
    {
        SetInstance();
        _OnEnable();
    }

    protected virtual void OnDisable() { _OnDisable(); }

    protected virtual void SetInstance() { }
    public virtual void _Awake() { }
    public virtual void _OnEnable() { }
    public virtual void _OnDisable() { }

    // Hides the panel (or destroys it); safe to call from the panel's own _OnDisable.
    public void HidePanelSelf(bool isDestroy = false)
    {
        if (m_hiding) return;
        m_hiding = true;
        if (isDestroy) Destroy(gameObject);
        else if (gameObject.activeSelf) gameObject.SetActive(false);
        m_hiding = false;
    }

    // The back key: the panel's own back function, else it hides.
    public void OnBack()
    {
        if (specialBackFunction != null) specialBackFunction();
        else HidePanelSelf();
    }
}
