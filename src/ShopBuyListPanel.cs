using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's goods: every shop entry whose conditions are met, with the stock the player can
/// still buy. The list it shows is GameValues.ShopBuyShowList, which BtnShopBuyUnit reads by row.
/// </summary>
public class ShopBuyListPanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Builds ShopBuyShowList in table order. An entry seen for the first time gets its stock in
    /// HasShopList from the table's Inventory.
    /// </summary>
    void initData()
    {
        // Opening the list clears the new-goods tip.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Shop_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Shop_Tip].SetActive(false);

        GlobalValues.GameValues.ShopBuyShowList = new List<ShopData>();
        for (int shopI = 0; shopI < GlobalValues.GameValues.ShopDataArr.Length; shopI++)
        {
            ShopData shopData = GlobalValues.GameValues.ShopDataArr[shopI];
            if (!isConditionMet(shopData))
            {
                continue;
            }
            PlayerHasShopUnit hasShop = GlobalValues.GameValues.PlayerData.HasShopList.Find(x => x.ID == shopData.ID);
            if (hasShop == null)
            {
                hasShop = new PlayerHasShopUnit();
                hasShop.ID = shopData.ID;
                hasShop.Inventory = shopData.Inventory;
                GlobalValues.GameValues.PlayerData.HasShopList.Add(hasShop);
            }
            // A copy of the entry that carries the player's stock instead of the table's.
            ShopData showData = new ShopData();
            showData.ID = shopData.ID;
            showData.SellID = shopData.SellID;
            showData.Cost = shopData.Cost;
            showData.Inventory = hasShop.Inventory;
            showData.ConditionList = shopData.ConditionList;
            GlobalValues.GameValues.ShopBuyShowList.Add(showData);
        }
        commonInitData(GlobalValues.GameValues.ShopBuyShowList.Count);//初期化數據
    }

    /// <summary>
    /// Conditions are "type_payload": type 0 needs nothing, type 2 needs the "&amp;"/"or" AVG IDs
    /// in HasAVGList. Any other type keeps the entry out of the shop.
    /// </summary>
    bool isConditionMet(ShopData shopData)
    {
        for (int i = 0; i < shopData.ConditionList.Count; i++)
        {
            string[] condition = shopData.ConditionList[i].Split('_');
            if (condition[0] == "0")
            {
                continue;
            }
            if (condition[0] != "2" || condition.Length < 2
                || !GlobalFuncs.CheckMyAndOrCondition(GlobalValues.GameValues.PlayerData.HasAVGList, condition[1], "ShopData.xlsx", shopData.ID, "ConditionList"))
            {
                return false;
            }
        }
        return true;
    }

    protected override void commonDealDataInfor(int index) //處理數據信息
    {
        Hashtable data = new Hashtable();
        ShopData showData = GlobalValues.GameValues.ShopBuyShowList[index];
        // If no item data matches the SellID, Find returns null and the next line throws.
        BackpackItemData backpackitemdata = System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == showData.SellID);
        data.Add("textMesh_name", UnityEngine.Localization.SmartFormat.Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic[("BackpackItemInfo").ToLower()].GetFieldTextForLanguage(backpackitemdata.ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.PlayerData.DialogueVarDict));
        data.Add("textMesh_cost", showData.Cost);
        data.Add("textMesh_inventory", showData.Inventory);
        data.Add("interactable", true);

        string spritename = "BackpackItem_" + backpackitemdata.Icon + "_1";
        data.Add("Image_Icon", GlobalValues.GameObjs.SprResLoadDic[(spritename).ToLower()]);
        unit_lists_data.Add(data);
    }

    protected override void dealMoreThanAllDataUnit()//處理比總數多的單位
    {
        Hashtable data = new Hashtable();
        if (!is_show_the_no_data_unit)
            data.Add("activeAll", false);
        unit_lists_data.Add(data);
    }

    protected override void OnEnable()
    {
        updateNewData();
        base.OnEnable();
    }

    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
