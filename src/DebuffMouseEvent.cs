/*
 * Builds the hover tip for a debuff icon. The debuff index is read from the end of the icon's
 * sprite name. The localized title and description are then fetched from the equip text table in
 * the current language setting. The description's placeholders are filled with that debuff's
 * tuning values before the base tip handler runs.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
public class DebuffMouseEvent : MouseOverTipEvent {
    //滑鼠提示
    public override void OnMouseEnter()
    {
        string[] T_DebuffImageNameSplit = this.GetComponent<Image>().sprite.name.Split('_');
        int T_DebuffIndex = 0;
        // TryParse leaves T_DebuffIndex at 0 on failure, so after the error is logged an
        // unparsable name falls back to the first debuff's text.
        if (!int.TryParse(T_DebuffImageNameSplit[T_DebuffImageNameSplit.Length-1],out T_DebuffIndex))
        {
            Debug.LogError("Debuff Image Name["+ T_DebuffImageNameSplit + "]的數字字串無法轉成數字");
        }

        string T_DebuffTitleKey = "Debuff_Title_" + T_DebuffIndex;
        //用setSelectedtexts另類法讀取
        string T_DebuffTitle =  GlobalValues.TIP_PARAMETER.DEFAULT_TITLE_COLOR
            + GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.EQUIP_TABLE_NAME.ToLower()].GetFieldTextForLanguage(T_DebuffTitleKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))+ "</color>\n";

        string T_DebuffDescriptionKey = "Debuff_Description_" + T_DebuffIndex;
        string T_DebuffMessage_1 = "";
        string T_DebuffMessage_2 = "";
        if (T_DebuffIndex == 0)//D1_CUT_OFF_WORKING:  打工機率減少 
        {
            // Rates become whole percentages by truncation; for example, 0.5 gives 50 and 0.257
            // gives 25.
            T_DebuffMessage_1 = ((int)(GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_RATE * 100)).ToString();
        }
        else if (T_DebuffIndex == 1)//D2_CUT_OFF_MONEY_LOST: 打工會損失一定等級的金錢
        {
            T_DebuffMessage_1 = ((int)(GlobalValues.DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE * 100)).ToString();
        }
        else if (T_DebuffIndex == 2)//D3_CUT_OFF_SUCCESS_RATE: 衣服增加機率減少，並且獲得的bug量減少
        {
            T_DebuffMessage_1 = ((int)(GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_RATE * 100)).ToString();
            T_DebuffMessage_2 = GlobalValues.DEBUFF_PARAMETER.EQUIPED_DOWN_BUG_MULTIPLE.ToString();
        }
        else if (T_DebuffIndex == 3)//D4_CUT_OFF_BUG_SETTLE: 一定幾率打工會減少bug量
        {
            T_DebuffMessage_1 = ((int)(GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE * 100)).ToString();
            T_DebuffMessage_2 = GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG.ToString();
        }

        // The description text is a format string whose {0} and {1} take the two messages. Both
        // messages stay empty for indices other than 0 to 3. content is filled before the base
        // handler is called.
        content = T_DebuffTitle  + GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + (string.Format(GlobalValues.GameObjs.TextTableResLoadDic[GlobalValues.GAME_PARAMETER.EQUIP_TABLE_NAME.ToLower()].GetFieldTextForLanguage(T_DebuffDescriptionKey, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), T_DebuffMessage_1, T_DebuffMessage_2)) + "</color>";

        base.OnMouseEnter();
    }
}
