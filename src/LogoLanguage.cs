//依語言切換Logo
public class LogoLanguage : MyMonoBehaviour
{
    /// <summary>
    /// Shows only the child named "Logo_" plus the current language setting and hides every other
    /// child; if no child matches, all of them are hidden.
    /// </summary>
    public void SetLogoLanguage()
    {
        for (int i = 0; i < CachedTransform().childCount; ++i)
        {
            if (CachedTransform().GetChild(i).name == "Logo_" + GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))
            {
                CachedTransform().GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                CachedTransform().GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
