/*
 * Sound-effect volume slider callback: while the object is active, it stores the value and sets
 * the database sound volume to that value times master volume. Releasing the slider plays a
 * confirmation ding.
 */
using Doozy.Engine.Soundy;

//音效音量Slider變動Calback
public class SettingSliderVolumeSound : MyMonoBehaviour
{
    public void OnSliderValueChanged(float value)
    {
        if (gameObject.activeInHierarchy)
        {//此遊戲物件存在才會時時更動
            //設定值
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_SOUND, value);
            //聲音部分
            GlobalFuncs.SetDatabaseSoundsVolume(value * GlobalFuncs.GetSettingValue<float>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.VOLUME_ALL));
        }
    }

    public void PointerUp()
    {
        SoundyManager.Play("Example Alerts", "Select Menu Ding");
    }
}
