/*
 * A kind tab among its siblings. It clears isFirstInEquipPanel, disables its own button and
 * enables the others. It records its sibling index as EquipmentPanelLastChosenKind and shows the
 * info for that kind.
 */
using Doozy.Engine.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BtnEquipmentLabel : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalValues.GameValues.isFirstInEquipPanel = false;
        int parentChildCount = this.CachedTransform().parent.childCount;
        for (int i = 0; i < parentChildCount; i++)
        {
            if (this.CachedTransform().GetSiblingIndex() == i)
            {
                this.CachedGameObject().GetComponent<Button>().interactable = false;
                GlobalValues.GameValues.EquipmentPanelLastChosenKind = i;
                // This reads the pending pick for the kind, not the equipped item, so an
                // unconfirmed choice is what gets displayed.
                int nowSelectEquipID = GlobalValues.GameValues.EquipmentPanelLastChooseIDList[GlobalValues.GameValues.EquipmentPanelLastChosenKind];
                var data = (EquipmentData)GlobalFuncs.IDFindData(nowSelectEquipID, GlobalValues.GameValues.EquipmentDataArr);
                GlobalFuncs.showAllVarValue(data, GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentInfo]);
            }
            else
            {
                this.CachedTransform().parent.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
            }
        }
    }
}
