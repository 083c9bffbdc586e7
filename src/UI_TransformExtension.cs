/*
 * Extension helpers for transforms and GameObjects: clearing children, setting active state only
 * when it changes, parenting with a reset local transform, setting layers recursively and setting
 * single position axes.
 */
using UnityEngine;
/// <summary>
/// UI专用物体父类 
/// </summary>
public static class UI_TransformExtension
{
    public static void UIDeleteAllChild(this Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount stays the same during the
            // loop and every child is visited.
            GameObject.Destroy(t.GetChild(i).gameObject);
        }
    }

    //重置独立节点的Active
    public static void UIResetActive(this GameObject g, bool objectActive)
    {
        // SetActive is called only when the state actually changes.
        if (g.activeSelf != objectActive)
        {
            g.SetActive(objectActive);
        }
    }

    public static GameObject AddChild(this Transform t, GameObject prefab, float scale = 1f)
    {
        GameObject item = GameObject.Instantiate(prefab);
        // SetParent keeps the world position, so the three lines after it reset the local
        // position, rotation and scale; scale is uniform.
        item.transform.SetParent(t);
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.identity;
        item.transform.localScale = Vector3.one * scale;
        return item;
    }

    public static void SetParentAndInit(this Transform t, Transform parent)
    {
        t.parent = parent;
        t.transform.localPosition = Vector3.zero;
        t.transform.localRotation = Quaternion.identity;
        t.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Visits the whole hierarchy depth first, giving every descendant the same layer.
    /// </summary>
    public static void SetRecursivelyLayer(this GameObject go, int layer)
    {
        go.layer = layer;

        if (go.transform.childCount != 0)
        {
            foreach (Transform child in go.transform)
            {
                child.gameObject.SetRecursivelyLayer(layer);
            }
        }
    }

    /// <summary>
    /// Changes one local axis and keeps the other two.
    /// </summary>
    public static void setLocalX(this Transform trans, float x)
    {
        trans.localPosition = new Vector3(x, trans.localPosition.y, trans.localPosition.z);
    }

    public static void setLocalY(this Transform trans, float y)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, y, trans.localPosition.z);
    }

    public static void setLocalZ(this Transform trans, float z)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, z);
    }

    public static void ResetTransform(this Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
}
