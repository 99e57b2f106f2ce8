/*
 * Triggers the tooltip from UI pointer events. On enter it looks up the tip text by kind and key
 * in the text table for the current language, then shows it through the base tooltip; on exit it
 * hides it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using static GlobalValues.GAME_PARAMETER;

public class TextTableMouseOverTipEvent : MouseOverTipEvent, IPointerEnterHandler, IPointerExitHandler
{
    public string TextTableKind = "ResultMessage", TextTableKey = "";
    public Vector3 SetTipDeltaPos;
    public void OnPointerEnter(PointerEventData eventData)
    {
        try
        {
            DeltaPos = SetTipDeltaPos;
            content = GlobalValues.GameObjs.TextTableResLoadDic[this.TextTableKind.ToLower()].GetFieldTextForLanguage(this.TextTableKey
                    , GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                    );
        }
        catch (System.Exception e)
        {
            // After a failed lookup, content keeps its previous value and the base call still
            // runs, showing nothing if content is empty.
            Debug.LogError(e.ToString() + "\n,應該是 GlobalValues.GameObjs.TextTableResLoadDic不存在[" + this.TextTableKind + "]這個TextTable語言表或該語言表不存在這個Key值[" + this.TextTableKey + "]");
        }
        base.OnMouseEnter();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        base.OnMouseExit();
    }
}
