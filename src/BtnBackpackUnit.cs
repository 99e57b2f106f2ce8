/*
 * Drives one backpack slot. A click works out which owned entry the slot stands for, records it,
 * toggles selection, fills the info and description panels, and shows the description panel. Start
 * finds the owning BackpackPanel through the grandparent's sibling index, which is the same index
 * BackpackPanel uses to choose its type. OnDisable and OnEnable work together to put the slot back
 * at its first recorded anchored position.
 */
using Doozy.Engine.UI;
using DG.Tweening;
using UnityEngine;

public class BtnBackpackUnit : BtnCtrlParent
{
    int thisBtnIndex;
    int pageBtnIndex;
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    BackpackPanel ctrlPanel;
    int thisType;
    int BackpackItemID;
    private void Start()
    {
        // This grandparent index must match the owning panel's backpackType: 0 is concepts and 1
        // is items.
        thisType = this.CachedTransform().parent.parent.GetSiblingIndex();
        ctrlPanel = GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackListPanel].transform.GetChild(thisType).gameObject.GetComponent<BackpackPanel>();
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
            pageBtnIndex = System.Array.IndexOf(ctrlPanel.custom_create_units, this.CachedGameObject());
    }
    public override void OnBtn()
    {
        // In paged custom layouts the page offset is added. For example, with 6 units per page,
        // slot 2 on page 3 gives 2 + 6 * 2 = 14. The -1 shows that pages count from 1.
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        else
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        GlobalValues.GameValues.BackpackItemBtnLastChosenIndex = thisBtnIndex;
        btnCommonFunc.Toggle(this.CachedGameObject(), this.CachedTransform());
        // Any other type keeps the previous BackpackItemID.
        if (thisType == 0)
            BackpackItemID = GlobalValues.GameValues.PlayerData.HasConceptList[thisBtnIndex];
        else if (thisType == 1)
            BackpackItemID = GlobalValues.GameValues.PlayerData.HasBackpackItemList[thisBtnIndex];
        // If the lookup or display throws, the error and the ID go to the system message log and
        // the Unity console. The description panel is still shown afterwards.
        try
        {
            BackpackItemData backpackitemdata = System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == BackpackItemID);
            GlobalFuncs.showAllVarValue(backpackitemdata, GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.BackpackInfo]);
            GlobalFuncs.SetText(GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel],
                GlobalValues.GameObjs.TextTableResLoadDic[("BackpackItemInfo").ToLower()].GetFieldTextForLanguage(backpackitemdata.ID + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true, true);
        }
        catch (System.Exception e)
        {
            string errormsg = e.ToString() + "\n很可能BackpackItemData.xlsx的不存在該ID:" + BackpackItemID;
            GlobalFuncs.SystemMsgAddWords(errormsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errormsg);
        }
        GlobalValues.GameObjs.BackpackPanelObjsDict[GlobalValues.GameObjs.BackpackPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Show();
    }
    Vector2 oPos;
    bool isInit = false;
    /// <summary>
    /// The first disable records the slot's home position. Each later enable snaps the slot back
    /// there if it has moved, and nothing is restored before that first disable.
    /// </summary>
    void OnDisable()
    {
        if (!isInit)
            oPos = this.CachedGameObject().GetComponent<RectTransform>().anchoredPosition;
        isInit = true;
    }
    private void OnEnable()
    {
        if (isInit)
        {
            RectTransform rect = this.CachedGameObject().GetComponent<RectTransform>();
            if (rect.anchoredPosition != oPos)
            {
                rect.anchoredPosition = oPos;
            }
        }
    }
}
