/*
 * A load-slot button that works out its save slot number from where it sits in the load panel,
 * then opens a shared yes/no dialog. Confirming reads "SaveFile/Save_<index>" into PlayerData,
 * re-initialises the game and closes the system panels. It then takes one of two exits. From the
 * start menu it hides the menu and enables the in-game controls. Otherwise it reopens the setting
 * panel. The slot number passes to the confirm handler through
 * GlobalValues.GameValues.BtnLoadIndex, which the handler reads at click time.
 */
using Doozy.Engine.UI;
using Doozy.Engine;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BtnLoadUnit : BtnCtrlParent
{
    /// <summary>
    /// Picks both the load panel this button belongs to and the confirm dialog it opens.
    /// </summary>
    public bool isFromStartMenu = false;

    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    /// <summary>
    /// Slot number, recomputed on each click because paging can change it.
    /// </summary>
    int thisBtnIndex;
    /// <summary>
    /// Slots per page, taken from the panel's rows times items per row.
    /// </summary>
    int onePageNumber = 1;
    /// <summary>
    /// This button's position in the panel's custom_create_units array; set only for custom paged
    /// panels.
    /// </summary>
    int pageBtnIndex;
    LoadPanel loadPanel;

    private void Start()
    {
        if (isFromStartMenu)
        {
            loadPanel = GlobalValues.GameObjs.StartMenuLoadPanelObj.GetComponent<LoadPanel>();
        }
        else
        {
            loadPanel = GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadPanel].GetComponent<LoadPanel>();
        }

        // Example: 2 rows of 3 give onePageNumber 6; a button at sibling index 4 under a parent at
        // sibling index 1 gets slot 6*1+4 = 10.
        onePageNumber = loadPanel.one_page_rows * loadPanel.one_row_nums;
        int index = CachedTransform().parent.GetSiblingIndex();
        thisBtnIndex = (onePageNumber * index) + CachedTransform().GetSiblingIndex();

        // In custom paged mode the same unit objects are reused on every page, so only their
        // position in custom_create_units is stored and the page offset is added on click.
        if (loadPanel.is_custom == true && loadPanel.is_page == true)
        {
            // Array.IndexOf returns -1 if this object is not in the array.
            pageBtnIndex = System.Array.IndexOf(loadPanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {
        GameObject MsgBox;
        if (loadPanel.is_custom == true && loadPanel.is_page == true)
        {
            // Example: 6 custom units, current page 3 and position 2 give 2 + 6*(3-1) = 14; page 1
            // adds no offset.
            thisBtnIndex = pageBtnIndex + (loadPanel.custom_create_units.Length * (loadPanel.GetNowPage() - 1));
        }
        else
        {
            thisBtnIndex = (onePageNumber * CachedTransform().parent.GetSiblingIndex()) + CachedTransform().GetSiblingIndex();
        }
        // Passed through the global because the yes handler reads BtnLoadIndex, not thisBtnIndex.
        GlobalValues.GameValues.BtnLoadIndex = thisBtnIndex;


        //顯示yes or no視窗
        if (isFromStartMenu)
        {
            MsgBox = GlobalValues.GameObjs.StartMenuLoadConfirmPanelObj;
        }
        else
        {
            MsgBox = GlobalValues.GameObjs.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        }
        var MsgBoxGetButton = MsgBox.GetComponent<MsgBoxGetButton>();
        var btn_yes = MsgBoxGetButton.BtnArr[0]; //讀檔
        var btn_no = MsgBoxGetButton.BtnArr[1]; //取消

        //跳出載入這一份存檔的訊息
        if (GlobalValues.GameObjs.UITextTable == null)
        {
            GlobalValues.GameObjs.UITextTable = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()];
        }
        // The localised LoadConfirm text is a format string whose first placeholder receives the
        // slot number.
        GlobalFuncs.SetText(MsgBoxGetButton.MessageText.gameObject, string.Format(
            GlobalValues.GameObjs.UITextTable.GetFieldTextForLanguage(
            GlobalValues.LanguageLocalizeKey.LoadConfirm,
            GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
            thisBtnIndex),
            false,true);

        // Only logs; execution continues and will use the buttons as they are.
        if ((btn_yes == null) || (btn_no == null))
        {
            Debug.LogError("No Msg Load Button!!");
        }

        UIView msgUIView = MsgBox.GetComponentInChildren<UIView>();
        MsgBox.SetActive(true);
        msgUIView.Show(false);

        // The dialog is shared by every slot button and AddListener accumulates handlers, so old
        // ones are cleared first. Without this, a yes from an earlier click would also fire.
        btn_yes.onClick.RemoveAllListeners();
        btn_no.onClick.RemoveAllListeners();

        //關閉訊問視窗
        msgUIView.HideBehavior.OnFinished.Action = delegate (GameObject obj) { MsgBox.SetActive(false); };

        //選取yes
        UnityEngine.Events.UnityAction btn_yes_UnityAction = delegate ()
        {
            //暫時關閉game manager
            GlobalFuncs.CheckToCloseWithReStasrt();
            // Shows the loading animation before the save file is read.
            GlobalValues.GameObjs.LoadPanelObjsDict[GlobalValues.GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation].SetActive(true);
            //讀取存檔
            string saveJson = "";
            saveJson = DataManager.MyLoadFile("SaveFile/Save_" + GlobalValues.GameValues.BtnLoadIndex);
            PlayerData[] playerDataArr = null;
            DataManager.MySetValueFromSimpleJSON<PlayerData>(typeof(PlayerData), ref playerDataArr, saveJson);
            // Only the first deserialized record becomes the active player data.
            GlobalValues.GameValues.PlayerData = playerDataArr[0];
            // Runs only after PlayerData has been replaced, so the game is initialised from the
            // loaded save.
            GameInit.InitGame();
            //關閉載入Message
            msgUIView.Hide(false);
            //關閉Setting panel
            GameEventMessage.SendEvent("CloseSystemPanel");
            //關閉Setting btn
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<UnityEngine.UI.Toggle>().isOn = false;
            //載入BGM
            GlobalFuncs.ReturnMainPanel();
            // From the start menu the game UI is still blocked. This branch removes the OPBlock
            // overlay, restarts the saved BGM, and restores the setting button's visibility, scale
            // and interactivity. It then hides both start menu views.
            if(isFromStartMenu)
            {
                //關閉確認訊息
                msgUIView.Hide(true);

                //開啟進入遊戲本體內部功能
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(false);
                GlobalFuncs.PlayAudio("BGM", GlobalValues.GameValues.NowBGMName,0.5f, 0.5f);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<CanvasGroup>().alpha = 1f;
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<UnityEngine.UI.Toggle>().interactable = true;
                //關閉StartMenu Panel
                loadPanel.GetComponentInParent<UIView>().Hide(false);
                GlobalValues.GameObjs.StartMenuObj.GetComponent<UIView>().Hide(false);
                //關閉相簿模式
                GlobalValues.GameValues.IsAlbumMood = false;

                // Set to false here together with IsAlbumMood once the start menu has been hidden.
                GlobalValues.GameValues.isGameStart = false;
            }
            else
            {
                //開啟setting panel的setting btn
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].SetActive(true);
                // Clicking the setting panel's own button through code brings the setting panel
                // back after it was closed above.
                GlobalValues.GameObjs.SettingPanelObjsDict[GlobalValues.GameObjs.SettingPanelObjsDict_ENUM.BtnSetting].GetComponent<UnityEngine.UI.Button>().onClick.Invoke();       //開啟設定面板
            }
        };
        btn_yes.onClick.AddListener(btn_yes_UnityAction);

        // 選取no
        UnityEngine.Events.UnityAction btn_no_UnityAction = delegate ()
        {
            // Hiding also triggers the OnFinished action above, which deactivates the dialog.
            msgUIView.Hide(false);
        };
        btn_no.onClick.AddListener(btn_no_UnityAction);
    }

}
