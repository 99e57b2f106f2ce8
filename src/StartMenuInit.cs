/*
 * Sets up the start menu. Awake copies the inspector references into shared GlobalValues slots and
 * marks the game as started but not yet initialised. It then checks the save file, applies the
 * stored resolution when windowed, and sets the language from Steam the first time Steam
 * initialises. Start localizes all UI text and the logo. It then plays the menu BGM or, when
 * coming back from album mode, clears that flag and destroys audio players that have no children.
 * UILang is static and can be run again to relocalize.
 */
using Steamworks;
using System.Collections.Generic;
using UnityEngine;
using PixelCrushers;
using PixelCrushers.DialogueSystem;

/// <summary>
/// 初始化設定
/// </summary>
public class StartMenuInit : MyMonoBehaviour
{
    /* 在編譯器上拖的原件 */
    public GameObject StartMenuObj;
    public TextTable UITextTextTable;
    public GlobalValues.GameObjs.StartMenuUITextObjsDictClass StartMenuUITextObjsDict;
    public GameObject AllSceneLoadingPanel;
    public GameObject AudioPlayerObj;
    public GameObject LoadPanelObj;
    public GameObject LoadConfirmPanelObj;
    public GameObject SceneLoaderObj;
    public GameObject ThisEndConfirmPanel;
    public GameObject LogoObj;
    /* 所有遊戲物件的參照 */
    public static GameObject EndConfirmPanel;
    #region 時間檢查
    private void Awake()
    {
        #region 初始化
        //初始化Globalvalues
        GlobalValues.GameObjs.StartMenuObj = StartMenuObj;
        // These assignments run in Awake, so the static slots are filled before Start, and with it
        // UILang, reads them.
        GlobalValues.GameObjs.StartMenuUITextObjsDict = StartMenuUITextObjsDict;
        GlobalValues.AudioValues.AudioPlayerObj = AudioPlayerObj;
        GlobalValues.GameObjs.StartMenuLoadPanelObj = LoadPanelObj;
        GlobalValues.GameObjs.StartMenuLoadConfirmPanelObj = LoadConfirmPanelObj;
        GlobalValues.GameObjs.SceneLoaderObj = SceneLoaderObj;
        GlobalValues.GameObjs.UITextTable = UITextTextTable;
        GlobalValues.GameObjs.LogoObj = LogoObj;
        // StartMenuUpdateManager reads this static field when Escape is pressed, so it has to be
        // set before then.
        EndConfirmPanel = ThisEndConfirmPanel;

        GlobalValues.GameValues.isGameStart = true;
        GlobalValues.GameValues.IsInitFinish = false;
        DataManager.CheckSaveFile();
        #endregion
        //非全螢幕時調整解析度
        if (!Screen.fullScreen)
        {
            // The index comes from saved settings, so it has to fall within ResolutionList or the
            // lookup throws.
            int ResIndex = GlobalFuncs.GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.RESOLUTION_INDEX);
            Screen.SetResolution(GlobalValues.SETTING_PARAMETER.ResolutionList[ResIndex].Item1, GlobalValues.SETTING_PARAMETER.ResolutionList[ResIndex].Item2, Screen.fullScreen);
        }

        // SteamAPI.Init is called on every Awake, but the language is overwritten only the first
        // time it succeeds, since this code never clears IsSteamInitFinish.
        if (SteamAPI.Init() && !GlobalValues.GameValues.IsSteamInitFinish)
        {
            GlobalValues.GameValues.IsSteamInitFinish = true;
            //目前語言設語
            GlobalFuncs.SetSettingValue(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE, SteamLanguage.GetMyLanguage());
        }
        //載入畫面動畫
        GlobalFuncs.StartMenuAnime();
    }
    #endregion
    #region 其餘接續檢查
    void Start()
    {
        UILang();
        if (!GlobalValues.GameValues.IsAlbumMood)
        {
            #region 播放音樂
            //待機畫面的背景音樂
            GlobalFuncs.PlayAudio("BGM", GlobalValues.GAME_PARAMETER.BGM_START_MENU, 0.5f, 0.5f);
            #endregion
        }
        else
        {
            #region 刪除音樂
            //待機畫面的背景音樂
            GlobalValues.GameValues.IsAlbumMood = false;
            // Only players with no children are destroyed, so a player that still holds audio
            // children survives the return from album mode.
            GameObject[] AudioPlayerList = GameObject.FindGameObjectsWithTag("AUDIOPLAYER");
            for (int i = 0; i < AudioPlayerList.Length; ++i)
            {
                if (AudioPlayerList[i].transform.childCount == 0)
                {
                    Destroy(AudioPlayerList[i]);
                }
            }
            #endregion
        }
    }
    #endregion
    #region UI語言
    /// <summary>
    /// UI文本的語言
    /// </summary>
    public static void UILang()
    {

        foreach (KeyValuePair<GlobalValues.GameObjs.StartMenuUITextObjsDict_ENUM, GameObject> kvp in GlobalValues.GameObjs.StartMenuUITextObjsDict)
        {
            // The carry-over message is a format template whose {0} is filled with
            // LastPassMoneyPart; every other text is set as stored.
            if (kvp.Key.ToString() == "PassOnceStartMenuMessage")
            {
                GlobalFuncs.SetText(kvp.Value, string.Format(GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(kvp.Key.ToString(), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), GlobalValues.GameValues.LastPassMoneyPart), false, true);
            }
            else
            {
                GlobalFuncs.SetText(kvp.Value, GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(kvp.Key.ToString(), GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
        }
        // The logo switch runs after the texts and uses the same language setting.
        GlobalValues.GameObjs.LogoObj.GetComponent<LogoLanguage>().SetLogoLanguage();
    }
    #endregion
}
