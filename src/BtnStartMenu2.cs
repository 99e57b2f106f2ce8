//二周目携带按钮
public class BtnStartMenu2 : BtnCtrlParent
{
    public bool IsInherit = true;
    public override void OnBtn()
    {
        // Carried-over money is the saved pass money times HERIT_MONEY_PERCENT, then rounded; e.g.
        // 1234 with a 0.1 factor gives 123.4, which is stored as 123.
        GlobalValues.GameValues.LastPassMoneyPart = (int)System.Math.Round(GlobalFuncs.GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_MONEY) * GlobalValues.GAME_PARAMETER.HERIT_MONEY_PERCENT);
        // The localized template's {0} is filled with the amount just computed, so the message
        // shows the new value.
        GlobalFuncs.SetText(GlobalValues.GameObjs.StartMenuUITextObjsDict[GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM.PassOnceStartMenuMessage], string.Format(GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("PassOnceStartMenuMessage", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.LastPassMoneyPart), false, true);
    }
}
