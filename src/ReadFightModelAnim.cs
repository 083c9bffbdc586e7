/*
 * Scrubs the ReadyFightUI model animation with horizontal drags, tracking a position on a 0–2
 * scale of which ReadyFightUI.curAnimLength holds half. Dragging right moves the position forward
 * and wraps it from 2 to 0; dragging left moves it back and wraps it from 0 to 2. On release the
 * position snaps to the next multiple of 0.5 in the drag's direction. PlayModelAnim then gets the
 * release point and the distance to the snapped point, and curAnimLength takes half the snapped
 * value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ReadFightModelAnim : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Drag distance in screen pixels that moves the position by 1 on the 0–2 scale.
    /// </summary>
    public float maxLenth = 0;

    float curLength = 0;
    Vector3 startPos;
    float targetLength;

    public float testLength = 0;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPos = eventData.position;
        UPanelBase<ReadyFightUI>.Instance.PlayBtnOutAnim();
        UPanelBase<ReadyFightUI>.Instance.isNeedRefeshBtnState = false;
        UIModelHelper.isNeedSetAlphaValue = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        curLength = eventData.position.x - startPos.x;

        if (curLength > 0)
        {
            testLength = UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2 + curLength / maxLenth;
            // Passing 2 restarts the drag from here at position 0 and restarts the clip with speed
            // 0, so scrubbing keeps going round.
            if (testLength >= 2)
            {
                startPos = eventData.position;
                curLength = eventData.position.x - startPos.x;

                UPanelBase<ReadyFightUI>.Instance.curAnimLength = 0;

                testLength = UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2 + curLength / maxLenth;

                UPanelBase<ReadyFightUI>.Instance.modelAnim.Stop("ReadyFightModelAnim");
                UPanelBase<ReadyFightUI>.Instance.modelAnim.Play();
                UPanelBase<ReadyFightUI>.Instance.modelAnim["ReadyFightModelAnim"].speed = 0;
            }

            UPanelBase<ReadyFightUI>.Instance.SetModelAnim(testLength);
        }
        if (curLength < 0)
        {
            testLength = curLength / maxLenth + UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2;

            // Going to 0 or below restarts the drag from here at position 2.
            if (testLength <= 0)
            {
                startPos = eventData.position;
                curLength = eventData.position.x - startPos.x;
                UPanelBase<ReadyFightUI>.Instance.curAnimLength = 1;

                testLength = curLength / maxLenth + UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2;
            }

            UPanelBase<ReadyFightUI>.Instance.SetModelAnim(testLength);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        SetTargetAnimLegth();

        if (curLength > 0)
        {
            float tempCurTime = UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2 + curLength / maxLenth;

            UPanelBase<ReadyFightUI>.Instance.PlayModelAnim(tempCurTime, (targetLength * 2-tempCurTime), false);
        }
        if (curLength < 0)
        {
            // Adding 2 and subtracting it again leaves positions above 0 unchanged but turns
            // exactly 0 into 2, so a leftward release at 0 starts from the clip's end.
            float tempCurTime = 2 + UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2 + curLength / maxLenth;

            if (tempCurTime > 2)
            {
                tempCurTime -= 2;
            }

            UPanelBase<ReadyFightUI>.Instance.PlayModelAnim(tempCurTime, tempCurTime-targetLength * 2, true);
        }

        UPanelBase<ReadyFightUI>.Instance.curAnimLength = targetLength;
        UPanelBase<ReadyFightUI>.Instance.isNeedRefeshBtnState = true;
    }

    /// <summary>
    /// 获取最接近的动画点
    /// </summary>
    void SetTargetAnimLegth()
    {
        if (curLength > 0)
        {
            float tempTargetLength = 0;

            while (true)
            {
                // Example: curAnimLength 0.25, curLength 60 and maxLenth 100 give 1.1;
                // tempTargetLength climbs through 0.25, 0.5 and 0.75 and stops at 0.75, which is
                // 1.5 on the 0–2 scale.
                if ((UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2 + curLength / maxLenth) > tempTargetLength * 2)
                {
                    tempTargetLength += 0.25f;
                }
                else
                {
                    targetLength = tempTargetLength;
                    break;
                }
            }
        }
        else
        {
            // A zero drag also lands here. Example: curAnimLength 0.5, curLength -30 and maxLenth
            // 100 give 0.7; tempTargetLength falls to 0.25, which is 0.5 on the scale.
            float tempTargetLength = 1;

            while (true)
            {
                if ((UPanelBase<ReadyFightUI>.Instance.curAnimLength * 2  + curLength / maxLenth) < 2*tempTargetLength)
                {
                    tempTargetLength -= 0.25f;
                }
                else
                {
                    targetLength = tempTargetLength;
                    break;
                }
            }
        }
    }
}
