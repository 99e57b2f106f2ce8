/*
 * Lists the player's owned entries for one backpack tab and refreshes the list on enable and on
 * every page change. The panel's sibling index picks the source list: 0 is HasConceptList and 1 is
 * HasBackpackItemList. initData passes the owned count to the inherited commonInitData. The
 * per-entry and overflow hooks overridden here fill unit_lists_data, and setAllData then applies
 * it.
 */
using PixelCrushers;
using System.Linq;
using UnityEngine;

public class BackpackPanel : CreateListParent
{
    int backpackType; //背包種類
    public override void Awake()
    {
        base.Awake();
        // The type is fixed once in Awake from the panel's position under its parent, so
        // reordering the panels changes which list each one shows.
        backpackType = this.CachedTransform().GetSiblingIndex();
    }
    void Start()
    {

    }
    void initData()
    {
        // Any other index keeps the previous list, which starts out empty, so such a panel shows
        // zero entries.
        if (backpackType == 0)
            playerHasList = GlobalValues.GameValues.PlayerData.HasConceptList;
        else if (backpackType == 1)
            playerHasList = GlobalValues.GameValues.PlayerData.HasBackpackItemList;
        commonInitData(playerHasList.Count);//初期化數據
    }
    System.Collections.Generic.List<int> playerHasList = new System.Collections.Generic.List<int>();

    protected override void commonDealDataInfor(int index) //處理數據信息
    {
        System.Collections.Hashtable data = new System.Collections.Hashtable();
        BackpackItemData backpackitemdata = System.Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == playerHasList[index]);
        // The name comes from the BackpackItemInfo table key "<ID>_name", and Smart.Format fills
        // in placeholders from the player's dialogue variables.
        data.Add("textMesh_name", UnityEngine.Localization.SmartFormat.Smart.Format(GlobalValues.GameObjs.TextTableResLoadDic[("BackpackItemInfo").ToLower()].GetFieldTextForLanguage(backpackitemdata.ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.PlayerData.DialogueVarDict));
        data.Add("interactable", true);

        // For example, Icon 7 gives "BackpackItem_7_1", which is lowercased before the sprite
        // lookup.
        string spritename = "BackpackItem_" + backpackitemdata.Icon + "_1"; ;
        data.Add("Image_Icon", GlobalValues.GameObjs.SprResLoadDic[(spritename).ToLower()]);
        unit_lists_data.Add(data);
    }
    protected override void dealMoreThanAllDataUnit()//處理比總數多的單位
    {
        System.Collections.Hashtable data = new System.Collections.Hashtable();
        // Filler slots past the owned count are hidden unless is_show_the_no_data_unit is set;
        // otherwise they get an empty Hashtable.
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
