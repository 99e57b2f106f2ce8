/*
 * Master-volume slider callback: saves the value and rescales the current BGM and database sounds
 * by it. Releasing the slider plays a ding.
 */
using Doozy.Engine.Soundy;

//主音量Slider變動Calback
public class SettingSliderVolumeAll : MyMonoBehaviour
{
    public void OnSliderValueChanged(float value)
    {
        // Changes made while this object is inactive are ignored entirely, including the stored
        // setting.
        if (gameObject.activeInHierarchy)
        {//此遊戲物件存在才會時時更動
            //設定值
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL, value);
            //聲音部分
            GlobalFuncs.SetNowBGMVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM));
            // Effective volume is master times channel; e.g. master 0.5 with a sound setting of
            // 0.8 gives 0.4.
            GlobalFuncs.SetDatabaseSoundsVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND));
        }
    }
    public void PointerUp()
    {
        SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
}
