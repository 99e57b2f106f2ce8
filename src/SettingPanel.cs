/*
 * Each time the settings panel becomes active, it enables the AVG input checker while in AVG and
 * the normal checker otherwise. Each branch enables one of the two components and disables the
 * other.
 */
using Doozy.Engine.UI;
using UnityEngine;

//设定介面开启
public class SettingPanel : MyMonoBehaviour
{
    void OnEnable()
    {
        if (GlobalValues.GameValues.IsInAVG)
        {
            //只有AVG的情况下用AVG检查键盘事件
            //(可能ESC等设定没切换好，所以两个都做checker
            CachedGameObject().GetComponent<NormalSettingMouseClickEventUpdate>().enabled = false;
            CachedGameObject().GetComponent<AVGSettingMouseClickEventUpdate>().enabled = true;
        }
        else
        {
            CachedGameObject().GetComponent<NormalSettingMouseClickEventUpdate>().enabled = true;
            CachedGameObject().GetComponent<AVGSettingMouseClickEventUpdate>().enabled = false;
        }
    }
}
