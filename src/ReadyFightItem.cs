/*
 * Shows one role, equipment, mount or pet entry, and covers it with coverObj and plusImgObj while
 * DataManager.isGet reports it as not owned. Each Init also records a category tag. OnMoveBtnClick
 * moves the ReadyFightUI model animation from its current time to that category's time, playing
 * forward or backward depending on which of the two times is larger.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyFightItem : MonoBehaviour {

    public Image itemImg;
    public Text itemNameText;
    public GameObject coverObj;
    public GameObject plusImgObj;

    bool isGet = false;

    string curTag;

    public void Init(UDataRole roleData)
    {
        ImageUtil.SetSprite(itemImg, roleData.icon);
        itemNameText.text = roleData.name;

        isGet = DataManager.isGet(roleData);

        curTag = "role";

        Refesh();
    }
    public void Init(UDataEquip equipData)
    {
        ImageUtil.SetSprite(itemImg, equipData.icon);
        itemNameText.text = equipData.name;

        isGet = DataManager.isGet(equipData);

        curTag = "equipment";

        Refesh();
    }
    public void Init(UDataMountConfig mountData)
    {
        ImageUtil.SetSprite(itemImg, mountData.ICON);
        itemNameText.text = mountData.name;

        isGet = DataManager.isGet(mountData);

        curTag = "Driver";

        Refesh();
    }

    public void OnMoveBtnClick()
    {
        UPanelBase<ReadyFightUI>.Instance.PlayBtnOutAnim();

        float curAnimTime = UPanelBase<ReadyFightUI>.Instance.modelAnim["ReadyFightModelAnim"].time;
        float targetAnimTime = GetTrargetLegth();

        // Nothing plays when the animation is already at the target, or when one time is 0 and the
        // other 2, since these count as the same point.
        if (curAnimTime == targetAnimTime
            || (curAnimTime == 0 && targetAnimTime >= 2)
            || (curAnimTime >= 2 && targetAnimTime == 0))
        {
            return;
        }

        UPanelBase<ReadyFightUI>.Instance.isNeedRefeshBtnState = true;
        UIModelHelper.isNeedSetAlphaValue = true;

        UPanelBase<ReadyFightUI>.Instance.curTag = this.curTag;
        // Stored as half the time, the same scale ReadFightModelAnim uses for curAnimLength.
        UPanelBase<ReadyFightUI>.Instance.curAnimLength = targetAnimTime / 2;

        // Example: going from 0.5 (equipment) to 2 (role) plays forward by 1.5; going from 2 to 1
        // (pet) passes true and a distance of 1.
        if (curAnimTime > targetAnimTime)
        {
            UPanelBase<ReadyFightUI>.Instance.PlayModelAnim(curAnimTime, (curAnimTime - targetAnimTime), true);
        }
        else
        {
            UPanelBase<ReadyFightUI>.Instance.PlayModelAnim(curAnimTime, (targetAnimTime - curAnimTime), false);
        }
    }

    public float GetTrargetLegth()
    {
        // Times are on the 0–2 scale; before any Init, curTag is null and falls to the default,
        // giving 0.
        switch (curTag)
        {
            case "role":
                return 2;
            case "pet":
                return 1f;
            case "Driver":
                return 1.5f;
            case "equipment":
                return 0.5f;
            default:
                break;
        }

        return 0;
    }


    public void Init(UDataPetConfig petData)
    {
        ImageUtil.SetSprite(itemImg, petData.icon);
        itemNameText.text = petData.name;

        isGet = DataManager.isGet(petData);

        curTag = "pet";

        Refesh();
    }

    public void Refesh()
    {
        if (isGet)
        {
            coverObj.SetActive(false);
            plusImgObj.SetActive(false);
        }
        else
        {
            coverObj.SetActive(true);
            plusImgObj.SetActive(true);
        }
    }
}
