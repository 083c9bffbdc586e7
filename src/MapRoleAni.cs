/*
 * Switches a map level's ground between its open and closed objects and plays that ground's clip
 * plus a role clip: map_down on open, map_jump on close.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 主地图关卡人物动画
/// </summary>
public class MapRoleAni : MonoBehaviour
{
    public GameObject rlGroundOpen;
    public GameObject rlGroundClose;
    public GameObject rlRole;
    public void Reset()
    {
        rlGroundClose.SetActive(false);
        rlGroundOpen.SetActive(true);
    }
    public void PlayGroundOpen()
    {
        rlRole.SetActive(true);
        rlGroundOpen.SetActive(true);
        rlGroundClose.SetActive(false);
        rlGroundOpen.GetComponent<Animation>().Play();
        rlRole.GetComponent<Animation>().Play("map_down");
    }

    public void PlayGroundClose()
    {
        rlRole.SetActive(true);
        rlGroundOpen.SetActive(false);
        rlGroundClose.SetActive(true);
        rlGroundClose.GetComponent<Animation>().Play();
        rlRole.GetComponent<Animation>().Play("map_jump");
    }
}
