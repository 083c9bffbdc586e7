using UnityEngine;

// Game core: a saved copy of a transform's local values.
public class DataTransform
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public void initData(Transform t)
    {
        if (t == null) return;
        localPosition = t.localPosition;
        localRotation = t.localRotation;
        localScale = t.localScale;
    }
}
