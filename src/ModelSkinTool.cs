/*
 * Inspector tool that turns the skinned mesh's bone setup into the string field and back. Both
 * directions go through ModelSkinUtils, using rootTrans as the root. The button attributes name
 * GetToolStr and SetToolStr by string, so keep those strings in step if the methods are renamed.
 */
using UnityEngine;

public class ModelSkinTool : MonoBehaviour {
    [DortanorInspectorLabel("根对象")]
    public Transform rootTrans;
    [DortanorInspectorLabel("模型")]
    public SkinnedMeshRenderer model;
    [DortanorInspectorLabel("编码字符"), DortanorInspectorButton("编码", "GetToolStr", order = 1), DortanorInspectorButton("解码", "SetToolStr", order = 2)]
    public string boneStr;

    public void GetToolStr()
    {
        boneStr = ModelSkinUtils.GetSkinBone(rootTrans, model);
    }

    public void SetToolStr()
    {
        ModelSkinUtils.SetSkinBone(rootTrans, model, boneStr);
    }
}
