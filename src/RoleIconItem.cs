using UnityEngine;
using UnityEngine.UI;
using Data;

/// <summary>
/// 每一个角色图标的数据
/// </summary>
public class RoleIconItem : MonoBehaviour
{
    public Image roleIconImg;//角色图标
    public GameObject roleSelectedSign;//是否选中了角色
    public Image roleRank;
    int pageId;
    public UDataRole roleData;
    /// <summary>
    /// 角色图标初始化
    /// </summary>
    /// <param name="id"></param>
    public void Init(int id) {
        // Stored so later RefeshImg calls can compare against the selected page.
        pageId = id;

        RefeshImg();
    }

    /// <summary>
    /// 动态刷新图片是否选中
    /// </summary>
    public void RefeshImg() {
        // Requires RoleUI.Instance to exist before Init or refresh runs.
        if (RoleUI.Instance.pageID == pageId)
        {
            roleSelectedSign.SetActive(true);
        }
        else {
            roleSelectedSign.SetActive(false);
        }
    }

    /// <summary>
    /// 角色图标点击调用
    /// </summary>
    public void OnClickBtn() {

    }
}
