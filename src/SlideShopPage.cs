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

    private Vector3 startPos1;

    private Vector3 endPos1;

    private Vector3 startPos2;

    private Vector3 endPos2;

    public ScrollRect scroll;

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPos1 = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        endPos1 = eventData.position;
        // Dragging left moves to the next page; zero or rightward drags move back.
        if (endPos1.x - startPos1.x < 0)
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
        startPos2 = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        endPos2 = eventData.position;
        // Exact equality, so any pointer movement at all counts as a drag and is not forwarded.
        if (endPos2 == startPos2)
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
