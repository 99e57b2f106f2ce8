/*
 * Hides the backpack description panel through its Doozy UIView.
 */
using Doozy.Engine.UI;
using DG.Tweening;
using UnityEngine;


public class BtnCloseBackpack : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Hide();
    }
}
