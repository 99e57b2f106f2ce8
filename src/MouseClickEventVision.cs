/*
 * Routes a UI pointer click on this object to the UnityEvent that matches the pressed button, so
 * left, middle and right clicks trigger separate handlers assigned in the inspector; a button
 * whose event is null is ignored.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MouseClickEventVision : MyMonoBehaviour, IPointerClickHandler
{
    public UnityEvent leftClick, middleClick, rightClick;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && leftClick != null)
        {
            leftClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Middle && middleClick != null)
        {
            middleClick.Invoke();
        }
        else if (eventData.button == PointerEventData.InputButton.Right && rightClick != null)
        {
            rightClick.Invoke();
        }
    }
}
