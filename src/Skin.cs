using System;
using UnityEngine;

/// <summary>
/// 皮肤基础信息
/// </summary>
[Serializable]
public class Skin
{
    /// <summary>
    /// 皮肤ID
    /// </summary>
    public int id = 0;
    public int skinIndexForRole = 0;
    /// <summary>
    /// 解锁所需要的付费ID
    /// </summary>
    public int unlockPayItemId = 0;
    /// <summary>
    /// 皮肤評級底圖
    /// </summary>
    public string gradeSpriteName = "grade_A";

    /// <summary>
    /// 皮肤技能id
    /// </summary>
    public int skillId = 0;
    /// <summary>
    /// 是否默认拥有
    /// </summary>
    public int isDefault = 0;

    public string smallLogo;
   
    public int additionId;

    /// <summary>
    /// Any skin flagged as default is logged as an error. A value greater than zero counts as set.
    /// </summary>
    public void Init()
    {
        if(isDefault>0)
        {
            HowinLog.Error("is Default : " + id);
        }
    }
}
