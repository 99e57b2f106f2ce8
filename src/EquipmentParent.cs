/*
 * Base class for slot equipment. A subclass constructor sets eqType, and Equip swaps the item held
 * in that slot of EquipNowList. Once initialisation is finished it first subtracts the old item's
 * stats and clears the slot, then adds the new item's stats, records its ID and refreshes the
 * player display. Before initialisation only the add runs, so the previous item is not subtracted.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class EquipmentParent : ItemForSetAttrInterface
{
    protected GlobalValues.GAME_PARAMETER.EquipmentType_ENUM eqType;
    public string name { get; }
    public int ID { get; }
    /// <summary>
    /// Each access builds a new ItemSetAttr, so the subtract and add calls in Equip use separate
    /// instances and share no lookup index.
    /// </summary>
    public ItemSetAttr setAttr
    {
        get
        {
            return new ItemSetAttr();
        }
    }
    public virtual void Equip(PlayerData PlayerData, int itemID)
    {
        int nowEuipItemID = GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType];
        if (GlobalValues.GameValues.IsInitFinish)
        {
            setAttr.SetItemAttr(PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, nowEuipItemID, GlobalValues.GeneralValues.ValueSet_ENUM.MINUS);
            GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType] = 0;
        }
        setAttr.SetItemAttr(PlayerData, GlobalValues.GAME_PARAMETER.ItemDataType_ENUM.EQUIPMENT_DATAS, itemID, GlobalValues.GeneralValues.ValueSet_ENUM.PLUS);
        GlobalValues.GameValues.PlayerData.EquipNowList[(int)eqType] = itemID;
        GlobalFuncs.ShowAllPlayerData();
    }
}
