/*
 * Handles a click on one shop list entry. It finds the ShopBuyShowList entry for the button, sets
 * the execute button by stock and money, fills and shows the description panel, and stores the
 * chosen data for BtnShopBuyExecute. OnEnable puts the button back at the position captured in
 * Start.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

public class BtnShopBuyUnit : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();

    /// <summary>
    /// Position in ShopBuyShowList of the entry this button stands for, recomputed on every click.
    /// </summary>
    int thisBtnIndex;
    /// <summary>
    /// This button's slot within custom_create_units, set only when the list panel is custom and
    /// paged.
    /// </summary>
    int pageBtnIndex;
    ShopBuyListPanel ctrlPanel;
    Doozy.Engine.UI.UIView uiview;

    /// <summary>
    /// Stays false until Start has run, because OnEnable runs before Start on first activation and
    /// must skip the position reset then.
    /// </summary>
    private bool isInit = false;
    private Vector2 oPos;

    void Start()
    {
        uiview = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel].GetComponent<Doozy.Engine.UI.UIView>();
        ctrlPanel = GlobalValues.GameObjs.ShopPanelObjsDict[
                GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel]
            .GetComponent<ShopBuyListPanel>();
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            pageBtnIndex = System.Array.IndexOf(ctrlPanel.custom_create_units,CachedGameObject());
        }
		
        //for keep pos for page
        if (!isInit)
        {
            oPos = CachedGameObject().GetComponent<RectTransform>().anchoredPosition;
        }
        isInit = true;
    }

    public override void OnBtn()
    {
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
        {
            // A paged list reuses the same buttons, so the page offset is added: with 5 units per
            // page, slot 2 on page 3 gives 2 + 5 * 2 = 12.
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length*(ctrlPanel.GetNowPage()-1);
        }
        else
        {
            thisBtnIndex = CachedTransform().GetSiblingIndex();
        }
        
        GlobalValues.GameValues.ShopBtnLastChosenIndex = thisBtnIndex;
        var thisShopData = Array.Find(GlobalValues.GameValues.ShopDataArr,
            x => x.ID == GlobalValues.GameValues.ShopBuyShowList[thisBtnIndex].ID);

        // Any nonzero Inventory enables the execute button, while zero disables it with a red
        // warning.
        if (GlobalValues.GameValues.ShopBuyShowList[thisBtnIndex].Inventory != 0)
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute].GetComponent<Button>()
                .interactable = true;
            // Money 30 and Cost 50 give -20, so the button is disabled again; exactly enough money
            // leaves it enabled.
            if (GlobalValues.GameValues.PlayerData.Money - thisShopData.Cost < 0)
            {
                GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute].GetComponent<Button>()
                    .interactable =
                    false;
                GlobalFuncs.SystemMsgAddWords(
                    "\n<color='#ff0000'>這個你錢不夠</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
        }
        else
        {
            GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute].GetComponent<Button>()
                .interactable = false;
            GlobalFuncs.SystemMsgAddWords(
                "\n<color='#ff0000'>這個沒有庫存</color>\n", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }

        btnCommonFunc.Toggle(CachedGameObject(), CachedTransform());
        try
        {
            // SellID links the shop entry to its BackpackItemDataArr record; if the lookup or text
            // fetch fails, it is reported and the stored selection below keeps its earlier value.
            var thisShopBackPackData =
                Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == thisShopData.SellID);

            string get_description_str = GlobalValues.GameObjs.TextTableResLoadDic["BackpackItemInfo".ToLower()].GetFieldTextForLanguage(
                                             thisShopBackPackData.ID+"_description",GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                                                 .GET_VALUE_ENUM.LANGUAGE));
            GlobalFuncs.SetText(GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopDescriptionPanel],
                get_description_str, true, true);

            // BtnShopBuyExecute reads these two globals when the purchase runs.
            GlobalValues.GameValues.thisShopData = thisShopData;
            GlobalValues.GameValues.thisShopBackPackData = thisShopBackPackData;
        }
        catch (System.Exception e)
        {
            string msg_str = e.ToString() 
                             + "\n很可能ShopData.xlsx的SellID:" + thisShopData.SellID +",BackpackItemData.xlsx找不到";
            GlobalFuncs.SystemMsgAddWords(msg_str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg_str);
        }

        // Shown even when the lookup above failed.
        uiview.Show();
    }

    public void MouseEnter()
    {
    }

    public void MouseExit()
    {
    }

    private void OnEnable()
    {
        // Restores the anchored position captured in Start whenever the button is enabled again,
        // so earlier moves don't carry over.
        if (isInit)
        {
            RectTransform thisRT = CachedGameObject().GetComponent<RectTransform>();
            if (thisRT.anchoredPosition != oPos)
            {
                thisRT.anchoredPosition = oPos;
            }
        }
    }

}
