using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Turns a horizontal swipe into one page step of the ShopUI grid; a tap with no movement is handed
/// to the element underneath.
/// </summary>
public class SlideShopPage : MonoBehaviour, IEndDragHandler, IBeginDragHandler,IDragHandler,IPointerDownHandler,IPointerUpHandler
{

    private Vector3 dragStartPos;

    private Vector3 dragEndPos;

    private Vector3 pointerDownPos;

    private Vector3 pointerUpPos;

    public ScrollRect scroll;

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragStartPos = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragEndPos = eventData.position;
        // Dragging left moves to the next page; zero or rightward drags move back.
        if (dragEndPos.x - dragStartPos.x < 0)
        {
            UPanelBase<ShopUI>.Instance.MoveGrid();

        }
        else
        {
            UPanelBase<ShopUI>.Instance.MoveGrid(false);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pointerDownPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pointerUpPos = eventData.position;
        // Exact equality, so any pointer movement at all counts as a drag and is not forwarded.
        if (pointerUpPos == pointerDownPos)
        {
            PassEvent(eventData, ExecuteEvents.pointerUpHandler);

        }
    }

    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function) where T : IEventSystemHandler
    {
           
            List<RaycastResult> RaycastResults = new List<RaycastResult>() ;
            UnityEngine.EventSystems.EventSystem.current.RaycastAll(data, RaycastResults);
            GameObject current = data.pointerCurrentRaycast.gameObject;
            // Forwards only to the first raycast hit other than the current target, then stops.
            for (int i = 0; i < RaycastResults.Count; i++)
            {
                if (current != RaycastResults[i].gameObject)
                {
                    ExecuteEvents.Execute(RaycastResults[i].gameObject, data, function);
                    Debug.LogError(RaycastResults[i].gameObject.name);
                    return;
                }
            }
    }
}
