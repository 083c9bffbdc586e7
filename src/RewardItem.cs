/*
 * Fills one reward entry in the popup with its item icon sprite and count text.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 奖励弹窗中每一个奖励
/// </summary>
public class RewardItem : MonoBehaviour {
    public Text num;
    public Image icon;

    public void Init(int num,string icon) {
        ImageUtil.SetSprite(this.icon, icon);
        this.num.text = num.ToString();
    }
}
