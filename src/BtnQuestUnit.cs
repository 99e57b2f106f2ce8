using Doozy.Engine.UI;
using System.Collections;
using UnityEngine;

/// <summary>
/// One row of the quest list. Pointing at it or clicking it shows the quest's content in the
/// description panel and clears the quest's new tip.
/// </summary>
public class BtnQuestUnit : BtnCtrlParent
{
    int pageBtnIndex;
    QuestPanel ctrlPanel;

    void Start()
    {
        ctrlPanel = GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.QuestPanel].GetComponent<QuestPanel>();
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
            pageBtnIndex = System.Array.IndexOf(ctrlPanel.custom_create_units, this.CachedGameObject());
    }

    public override void OnBtn()
    {
        OnMouseOver();
    }

    /// <summary>
    /// Records the row in QuestBtnLastChosenIndex, so a refresh of the panel can show it again.
    /// A row without a quest shows nothing.
    /// </summary>
    public void OnMouseOver()
    {
        int thisBtnIndex;
        // On paged custom lists the data index adds the earlier pages.
        if (ctrlPanel.is_custom && ctrlPanel.is_page)
            thisBtnIndex = pageBtnIndex + ctrlPanel.custom_create_units.Length * (ctrlPanel.GetNowPage() - 1);
        else
            thisBtnIndex = this.CachedTransform().GetSiblingIndex();
        if (thisBtnIndex >= GlobalValues.GameValues.SortedQuestPanelDataList.Count)
            return;
        Hashtable data = GlobalValues.GameValues.SortedQuestPanelDataList[thisBtnIndex];
        int questID = (int)data["ID"];
        if (questID == 0)
            return;
        GlobalValues.GameValues.QuestBtnLastChosenIndex = thisBtnIndex;

        GlobalFuncs.SetText(GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionContent],
            GlobalValues.GameObjs.TextTableResLoadDic[("QuestInfo").ToLower()].GetFieldTextForLanguage(questID + "_content", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), true, true);

        // The quest has been seen: its tip goes, and the main menu tip stays only while another
        // quest is new.
        int slot = (int)data["slot"];
        GlobalValues.GameValues.PlayerData.HasQuestNewTipList[slot] = 0;
        data["active_NewTip"] = false;
        Transform newTip = this.CachedTransform().Find("NewTip");
        if (newTip != null)
            newTip.gameObject.SetActive(false);
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.NewQuestTip].SetActive(GlobalValues.GameValues.PlayerData.HasQuestNewTipList.Contains(1));

        GlobalValues.GameObjs.QuestPanelObjsDict[GlobalValues.GameObjs.QuestPanelObjsDict_ENUM.DescriptionPanel].GetComponent<UIView>().Show();
    }
}
