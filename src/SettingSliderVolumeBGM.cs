//Bgm音量Slider變動Calback
public class SettingSliderVolumeBGM : MyMonoBehaviour
{
    /// <summary>
    /// Stores the BGM setting, then applies it scaled by master volume; e.g. 0.6 with master 0.5
    /// plays BGM at 0.3. The change is ignored while the object is inactive.
    /// </summary>
    public void OnSliderValueChanged(float value)
    {
        if (gameObject.activeInHierarchy)
        {//此遊戲物件存在才會時時更動
            //設定值
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_BGM, value);
            //聲音部分
            GlobalFuncs.SetNowBGMVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
        }
    }
}
