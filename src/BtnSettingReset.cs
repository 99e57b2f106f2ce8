using UnityEngine;

/// <summary>
/// Button handler that puts the settings written in OnBtn back to their defaults, then refreshes
/// the settings panel and both UI language hooks.
/// </summary>
public class BtnSettingReset : BtnCtrlParent
{
    public SettingOtherPanel panel;

    public override void OnBtn()
    {
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, GlobalFuncs.GetDefaultLanguage());
        // Fullscreen is switched on at once, while the resolution change itself is handed to the
        // coroutine below.
        Screen.fullScreen = true;
        // Local function that applies the default ResolutionList entry with fullscreen true,
        // matching the flag set above.
        void action()
        {
            Screen.SetResolution(
                GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item1,
                GlobalValues.SETTING_PARAMETER.ResolutionList[GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX].Item2,
                true
                );
        };
        // Coroutines already running on this button's cached object are stopped before the
        // resolution action is scheduled with a 0.1 value.
        GlobalFuncs.StopMyAllCoroutine(CachedGameObject());
        GlobalFuncs.RunMyCoroutine(CachedGameObject(), action, 0.1f);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX, GlobalValues.SETTING_PARAMETER.DEFAULT_RESOLUTION_INDEX);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_FRAME_ALPHA, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_FRAME_ALPHA);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED);
        // TALK_CPS takes the second element of the talk speed range array rather than a dedicated
        // default constant.
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.TALK_CPS, GlobalValues.SETTING_PARAMETER.DEFAULT_TALK_SPEED_RANGE_ARR[1]);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_ALL);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_BGM);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND, GlobalValues.SETTING_PARAMETER.DEFAULT_VOLUME_SOUND);
        GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.AUTO_WAIT_SPEED, GlobalValues.SETTING_PARAMETER.DEFAULT_AUTO_WAIT_SPEED);
        // The flag is set before OnEnable is called directly, so the panel's refresh runs with
        // IsFromReset already true.
        panel.IsFromReset = true;
        panel.OnEnable();
        panel.TalkSpeedSliderPointerUp();
        // Both language refreshes run last, after the language setting was reset at the start.
        StartMenuInit.UILang();
        GameInit.UILang();
    }
}
