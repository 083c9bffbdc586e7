using UnityEngine;

/// <summary>
/// 各种购买途径配置
/// </summary>
[System.Serializable]
public class PayConfig
{
    /// <summary>
    /// 配置ID
    /// </summary>
    public int payConfigId = 0;

    /// <summary>
    /// 零钱价格
    /// </summary>
    public int priceInCoin = 0;

    /// <summary>
    /// 钻石价格
    /// </summary>
    public int priceInDiamond = 0;

    /// <summary>
    /// 购买价格
    /// </summary>
    public int priceInMoney = 0;

    /// <summary>
    /// 购买从角色买来额外碎片id
    /// </summary>
    public int buyInFragmentId = 0;

    /// <summary>
    /// 购买从角色买来额外碎片价格
    /// </summary>
    public int priceInFragment = 0;
}
