/*
 * A save-slot button that works out its slot number the same way as the load-slot button. It
 * stores the number in GlobalValues.GameValues.BtnSaveIndex and opens the shared yes/no dialog
 * with the localised SaveConfirm text. Confirming calls DataManager.Save() and refreshes the save
 * panel. Unlike loading, a save slot is never filtered by whether it already holds data.
 */
using Doozy.Engine.UI;
using Doozy.Engine;
using UnityEngine;

public class BtnSaveUnit : BtnCtrlParent
{
    BtnCommonFunc btnCommonFunc = new BtnCommonFunc();
    int thisBtnIndex;
    int onePageNumber = 1;
    int pageBtnIndex;
    SavePanel savePanel;

    private void Start()
    {
        savePanel = GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>();
        onePageNumber = savePanel.one_page_rows * savePanel.one_row_nums;
        int index = CachedTransform().parent.GetSiblingIndex();
        // Example: 2 rows of 3 per page make 6; a button at sibling index 2 whose parent is at
        // sibling index 3 gets slot 6*3+2 = 20.
        thisBtnIndex = (onePageNumber * index) + CachedTransform().GetSiblingIndex();

        if (savePanel.is_custom == true && savePanel.is_page == true)
        {
            // Used only in custom paged mode, where unit objects are reused on every page.
            pageBtnIndex = System.Array.IndexOf(savePanel.custom_create_units, CachedGameObject());
        }
    }

    public override void OnBtn()
    {
        if (savePanel.is_custom == true && savePanel.is_page == true)
        {
            // Example: 5 custom units on page 2 with position 1 give 1 + 5*(2-1) = 6.
            thisBtnIndex = pageBtnIndex + (savePanel.custom_create_units.Length * (savePanel.GetNowPage() - 1));
        }
        else
        {
            thisBtnIndex = (onePageNumber * CachedTransform().parent.GetSiblingIndex()) + CachedTransform().GetSiblingIndex();
        }
        // DataManager.Save() takes no slot argument, so the chosen slot is passed only through
        // this global.
        GlobalValues.GameValues.BtnSaveIndex = thisBtnIndex;

        //顯示yes or no視窗
        GameObject MsgBox = GlobalValues.GameObjs.MsgBoxObjsDict[GlobalValues.GameObjs.MsgBoxObjsDict_ENUM.SettingYesOrNo];
        var MsgBoxGetButton = MsgBox.GetComponent<MsgBoxGetButton>();
        var btn_yes = MsgBoxGetButton.BtnArr[0];	//存檔

        var btn_no = MsgBoxGetButton.BtnArr[1];    //取消
        //跳出保存這一份存檔的訊息
        GlobalFuncs.SetText(MsgBoxGetButton.MessageText.gameObject, string.Format(
           GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(
            GlobalValues.LanguageLocalizeKey.SaveConfirm,
            GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
            thisBtnIndex),
            false, true);

        if ((btn_yes == null) || (btn_no == null))
        {
            Debug.LogError("No Msg Save Button!!");
        }

        Doozy.Engine.UI.UIView msgUIView = MsgBox.GetComponentInChildren<Doozy.Engine.UI.UIView>();
        MsgBox.SetActive(true);
        msgUIView.Show(false);

        // Clears handlers left on the shared dialog by earlier clicks, so one yes saves only once.
        btn_yes.onClick.RemoveAllListeners();
        btn_no.onClick.RemoveAllListeners();

        //關閉訊問視窗
        msgUIView.HideBehavior.OnFinished.Action = delegate (GameObject obj) { MsgBox.SetActive(false); };

        //選取yes
        UnityEngine.Events.UnityAction btn_yes_UnityAction = delegate ()
        {
            // Saves and then refreshes the panel so the slot shows its new date before the dialog
            // closes.
            GlobalValues.GameValues.DataManager.Save();
            GlobalValues.GameObjs.SavePanelObjsDict[GlobalValues.GameObjs.SavePanelObjsDict_ENUM.SavePanel].GetComponent<SavePanel>().updateNewData();
            msgUIView.Hide(false);
        };
        btn_yes.onClick.AddListener(btn_yes_UnityAction);

        // 選取no
        UnityEngine.Events.UnityAction btn_no_UnityAction = delegate ()
        {
            msgUIView.Hide(false);
        };
        btn_no.onClick.AddListener(btn_no_UnityAction);
    }
}
