/*
 * Polls the mouse every frame and fires the left, middle or right events assigned in the
 * inspector, in that order of priority. A held left or middle button fires its event on every
 * frame it is held. A right-button release fires only when this panel's UIView is not animating
 * and right clicks are allowed, and then only under the panel conditions below. Before those
 * conditions are checked, MouseOverTipEvent.CancleTip closes any open tip.
 */
using Doozy.Engine;
using UnityEngine;
using UnityEngine.Events;

public class MouseClickEventUpdate : MyMonoBehaviour
{
    public UnityEvent leftClick, middleClick, rightClick;
    protected Doozy.Engine.UI.UIView thisPanelUIView;
    bool isShowAnimating;
    bool isHideAnimating;

    protected void Awake()
    {
        // May be null when the object has no UIView; the two animation flags then stay false.
        thisPanelUIView = CachedGameObject().GetComponent<Doozy.Engine.UI.UIView>();
    }
    public void Update()
    {
        if (thisPanelUIView != null)
        {
            isShowAnimating = thisPanelUIView.IsShowing;
            isHideAnimating = thisPanelUIView.IsHiding;
        }
        if (Input.GetKey(KeyCode.Mouse0) && leftClick != null)
        {
            leftClick.Invoke();
        }
        else if (Input.GetKey(KeyCode.Mouse2) && middleClick != null)
        {
            middleClick.Invoke();
        }
        else if (!isShowAnimating && !isHideAnimating && GlobalValues.GameValues.isCouldRightClick && Input.GetKeyUp(KeyCode.Mouse1) && rightClick != null && !isShowAnimating && !isHideAnimating)
        {
            MouseOverTipEvent.CancleTip();
            // The three checks split on whether the settings group panel is active and on
            // IsAVGLog; this first one applies only when this object is that panel, and it also
            // sends CloseSystemPanel.
            if (GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy && CachedGameObject() == GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting]
                && GlobalValues.GameValues.RightClickCounter <= 1)
            {
                rightClick.Invoke();
                GameEventMessage.SendEvent("CloseSystemPanel");
            }
            if (!GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy && GlobalValues.GameValues.IsAVGLog && CachedGameObject() == GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.Panel_Log])
            {
                rightClick.Invoke();
            }
            if (!GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.GroupPanelSetting].activeInHierarchy && !GlobalValues.GameValues.IsAVGLog && GlobalValues.GameValues.RightClickCounter <= 1)
            {
                rightClick.Invoke();
            }
        }
    }
}
