using UnityEngine;

// Base of the gift-pack windows: init shows the pack with the given id; m_isBuy tells the closer whether it was bought.
public class UIPackageBasic : MonoBehaviour
{
    protected int m_packageId;
    protected bool m_isBuy;

    public virtual void init(int packageId)
    {
        m_packageId = packageId;
        m_isBuy = false;
        gameObject.SetActive(true);
    }

    public virtual void OnClose()
    {
        gameObject.SetActive(false);
    }

    // Whether the pack closes by itself once bought.
    protected virtual bool isAutoClose()
    {
        return false;
    }
}
