/*
 * Starts the game from the Logo scene and checks where it ends up: the loading panel at 100%, the
 * InGame scene active, the start button's text and the job table loaded.
 */
using TMPro;
using Xunit;

/// <summary>
/// The start sequence: Logo scene, loading, the InGame scene's start menu.
/// </summary>
public class StartTests
{
    [Fact]
    public void LogoLoadsInGameAndTheStartMenuShowsItsTexts()
    {
        TestGame.Start();

        Assert.Equal("100%", GlobalValues.GameObjs.AllSceneLoadingPanel.GetComponent<LoadingPercent>().NumberObj.GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("InGame", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        string language = GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE);
        // The expected text is looked up for the language set in the settings, so the check holds
        // whatever language that is.
        string expected = GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage("Text_Btn_GameStart", language);
        Assert.False(string.IsNullOrEmpty(expected));
        Assert.Equal(expected, GlobalValues.GameObjs.StartMenuUITextObjsDict[GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM.Text_Btn_GameStart].GetComponent<TextMeshProUGUI>().text);
        // A non-empty job table shows that the game data was loaded during startup.
        Assert.NotEmpty(GlobalValues.GameValues.JobDataArr);
    }
}
