/*
 * Completes the purchase chosen by the last shop unit click, using the thisShopData and
 * thisShopBackPackData that BtnShopBuyUnit stored in GlobalValues.GameValues. It charges the cost,
 * lowers the stock in HasShopList and grants the item by its Type. It then runs the normal AVG
 * step, refreshes the list and disables the execute button until another unit is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Image = UnityEngine.UI.Image;

public class BtnShopBuyExecute : BtnCtrlParent
{
    
    private ItemSetAttr itemSetAttr = new ItemSetAttr();

    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇執行商店", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        // There is no money check here; BtnShopBuyUnit keeps this button disabled when Money minus
        // Cost would fall below zero.
        GlobalValues.GameValues.PlayerData.Money -= GlobalValues.GameValues.thisShopData.Cost;
        try
        {
            // Any exception from the lookup or the decrement is reported to the system message and
            // the console, and the purchase carries on.
            GlobalValues.GameValues.PlayerData.HasShopList.Find(x => x.ID == GlobalValues.GameValues.thisShopData.ID).Inventory-= 1;   
        }
        catch (System.Exception e)
        {
            string msg_str = e.ToString() 
                             + "\nShopData ID:" + GlobalValues.GameValues.thisShopData.ID
                             + ",GlobalValues.GameValues.PlayerData.HasShopList找不到";
                   
            GlobalFuncs.SystemMsgAddWords(msg_str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(msg_str);
        }
        
        // Type 0 adds a concept, 1 adds a backpack item and 2 applies item attributes with PLUS;
        // any other value only logs an error.
        if (GlobalValues.GameValues.thisShopBackPackData.Type == 0)
        {
            new UpdatePlayerConcept().Add( 
                ref GlobalValues.GameValues.PlayerData,
                GlobalValues.GameValues.thisShopBackPackData.ID,true);
        }
        else if (GlobalValues.GameValues.thisShopBackPackData.Type == 1)
        {
            new UpdatePlayerBackpackItem().Add(
                ref GlobalValues.GameValues.PlayerData,
                GlobalValues.GameValues.thisShopBackPackData.ID,true);
        }
        else if (GlobalValues.GameValues.thisShopBackPackData.Type == 2)
        {
            itemSetAttr.SetItemAttr(
                GlobalValues.GameValues.PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.BACKPACKITEM, 
                GlobalValues.GameValues.thisShopBackPackData.ID, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
        }
        else
        {
            Debug.LogError("BackpackItem.xlsx的ID["+GlobalValues.GameValues.thisShopBackPackData.ID+"]輸入錯的Type:"+GlobalValues.GameValues.thisShopBackPackData.Type);
        }
        
        new AVGManager().NormalAVGExecute();
        GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[1],0);
        //update list
        GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBuyListPanel].GetComponent<ShopBuyListPanel>().updateNewData();

        
        GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopBtnExecute].GetComponent<UnityEngine.UI.Button>().interactable = false;
        GlobalFuncs.ShowAllPlayerData();
    }

}
