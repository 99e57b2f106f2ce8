using Doozy.Engine.UI;
using GlobalValues;
using PixelCrushers.DialogueSystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds no state of its own except the action callback; every other value it reads or writes lives
/// in the GlobalValues statics, so the order in which callers set those globals decides what these
/// methods see.
/// </summary>
public class AVGManager
{
    /// <summary>
    /// Callback handed to AVGExecute as its endAction; each execute method assigns a new closure
    /// here just before that call. AVGExecute combines it into its listener with +=, which copies
    /// the delegate at that moment, so a later reassignment of this field does not change a
    /// listener that is already registered.
    /// </summary>
    UnityAction<Transform> action;
    /// <summary>
    /// Runs after an equipment or shop action. It builds the result-message callback for that
    /// action, asks CheckAndGetAVGEvent for an event, and then either shows the result directly or
    /// plays the event first and shows the result from the event's end callback. MainView and
    /// finishedAction are assigned only for EQUIPEMNT and SHOP, so PlayerActionNow must be one of
    /// those two when this is called.
    /// </summary>
    public void NormalAVGExecute()
    {
        //行動完成 開始進行一般的AVG
        //先檢查有沒有該AVG 在呼叫執行
        UIView MainView = null;
        Action finishedAction = null;
        string finishedStr = "";
        // Equipment path: the view that gets hidden is the equipment panel's UIView. The result
        // text is the localized EquipmentFinished line for the current language setting, with
        // EquipDownBugs appended.
        if (GlobalValues.GameValues.PlayerActionNow== GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT) {
            MainView = GlobalValues.GameObjs.EquipmentPanelObjsDict[GlobalValues.GameObjs.EquipmentPanelObjsDict_ENUM.EquipmentPanel].GetComponentInChildren<UIView>();
            finishedStr = GlobalValues.GameObjs.TextTableResLoadDic[("ResultMessage").ToLower()].GetFieldTextForLanguage(
                "EquipmentFinished", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)) + GlobalValues.GameValues.EquipDownBugs;            
            // Deferred so that the stability cost and the result popup happen only after the
            // equipment panel has finished hiding or the event conversation has ended, not while
            // either is still on screen.
            finishedAction = () =>
            {
                //後遺症 要先在裡面
                GlobalValues.GameValues.PlayerData.Bugs -= GlobalValues.GameValues.EquipDownBugs;  
                // Checked after the subtraction above, so the 90 threshold sees the new Bugs
                // value. The HasTutorialList check keeps tutorial 1111100 from being started a
                // second time.
                if (GlobalValues.GameValues.PlayerData.Bugs <= 90 && !GlobalValues.GameValues.PlayerData.HasTutorialList.Contains("1111100") && GlobalValues.GameValues.PlayerData.HasAVGList.Contains(11029)) {
                    GlobalValues.GameValues.TutorialObj.Execute("1111100");
                }
                // Compares against the Max of the first EquipBugDataArr entry and passes the
                // second equipped item, EquipNowList[1], to CheckEquipBug. EquipNowList must
                // therefore hold at least two entries whenever Bugs drops below that Max.
                if (GlobalValues.GameValues.PlayerData.Bugs < GlobalValues.GameValues.EquipBugDataArr[0].Max) {
                    GlobalFuncs.CheckEquipBug(GameValues.PlayerData.EquipNowList[1], 0);
                }
                GlobalFuncs.SystemMsgAddWords("機器人穩定值:\n" + GlobalValues.GameValues.PlayerData.Bugs, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                // fa refreshes the adventure menu tip from CheckAdventureAVG(false, false). fb
                // hides the result message and starts an Aino talk of type ActionTimeEnd when
                // CheckTalkData returns one. Both are handed to MainMessage, which decides when
                // they run.
                UnityAction fa = () => { GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false, false)); };
                UnityAction fb = () => { GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
                    var data = GlobalValues.GameValues.AinoAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.ActionTimeEnd);
                    if (data != null)
                    {
                        GlobalValues.GameValues.AinoAction.ExecuteAinoTalk(data);
                    }
                };
                GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage], finishedStr, fa , fb, null);
                // Reset right after MainMessage is called, so any callback that runs after this
                // point sees NOTHING rather than EQUIPEMNT.
                GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
            };
        }
        else if (GlobalValues.GameValues.PlayerActionNow==GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP) {
            // Shop path: the message shown later comes from ShopBoughtMessage, which must already
            // hold the purchase text. It is not taken from a table lookup as in the equipment
            // path.
            MainView = GlobalValues.GameObjs.ShopPanelObjsDict[GlobalValues.GameObjs.ShopPanelObjsDict_ENUM.ShopPanel].GetComponentInChildren<UIView>();
            finishedStr = "ShopFinished";
            finishedAction = () =>
            {
                UnityAction fa = () => { GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false, false)); };
                UnityAction fb = () => { GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
                    var data = GlobalValues.GameValues.AinoAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.ActionTimeEnd);
                    if (data != null)
                    {
                        GlobalValues.GameValues.AinoAction.ExecuteAinoTalk(data);
                    }
                };
                // Same callback pair as the equipment path, but there is no stability change
                // before the message is shown.
                GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage],GlobalValues.GameValues.ShopBoughtMessage, fa, fb, null);
                GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
            };            
        }
        // Stored globally because AVGExecute's end listener and the time-state code read
        // NowExecuteAVGData. Null means no event qualified this time.
        GlobalValues.GameValues.NowExecuteAVGData = CheckAndGetAVGEvent();
        if (GlobalValues.GameValues.NowExecuteAVGData == null)
        {
            // No event after equipping: return to the main panel and show the result only once the
            // equipment view's hide animation reports that it has finished.
            if (GlobalValues.GameValues.PlayerActionNow== GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
            {
                GlobalFuncs.ReturnMainPanel();
                //Doozy的動畫完成時會呼叫這個Action 不能用+=
                MainView.HideBehavior.OnFinished.Action = (GameObject obj) =>
                {
                    // The handler clears itself first, so a later hide of the same view does not
                    // run finishedAction again.
                    MainView.HideBehavior.OnFinished.Action = null;
                    finishedAction();
                };
            }
            else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP) {
                // No event after shopping: the bought message is shown at once with an fb that
                // only hides the message, without the Aino talk check. PlayerActionNow is not
                // changed on this path.
                UnityAction fa = () => { GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false, false)); };
                UnityAction fb = () => {
                    GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);                    
                };
                GlobalFuncs.MainMessage(GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage],GlobalValues.GameValues.ShopBoughtMessage, fa, fb, null);
            }
        }
        else
        {
            // Right-click stays blocked for the whole event and is turned back on in the end
            // callback below, before finishedAction runs.
            GlobalValues.GameValues.isCouldRightClick = false;
            GlobalFuncs.ReturnMainPanel();
            //Doozy的動畫完成時會呼叫這個Action 不能用+=
            MainView.HideBehavior.OnFinished.Action = (GameObject obj) => {
                // Built inside the hide callback so the conversation starts only after the panel
                // has finished hiding. The closure restores right-click, refreshes the adventure
                // menu tip and then runs the equipment or shop result step.
                action = (Transform tra) =>
                {
                    GlobalValues.GameValues.isCouldRightClick = true;
                    GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false,false));
                    //如果有外出以外的AVG被選到 就會繼續執行AVG
                    finishedAction();
                };
                // The true argument puts the label in front of the event header in the system
                // message that AVGExecute builds.
                AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, action, "一般執行AVG:\n",true);
                // Cleared after AVGExecute has registered its listener, so this hide handler fires
                // once per call.
                MainView.HideBehavior.OnFinished.Action = null;
            };
        }
    }
    /// <summary>
    /// 回傳最優先的AVG事件資料
    /// </summary>
    /// <returns></returns>
    public static AVGData CheckAndGetAVGEvent()
    {
        // Candidates that pass every filter. At most one countdown event is added first, then each
        // qualifying table entry, and the lowest Type among them wins.
        List<AVGData> thisCheckAVGList = new List<AVGData>();
        AVGData returnData = null;
        AVGData countdownAVGData = null;
        // Collects the notes about closed events from both passes; it is written to the system
        // message once, at the end.
        string priList = "";        
        //一進來先檢查有沒有倒數任務
        if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Count != 0)
        {
            //從dictionary去找Value已經為0的
            var countdownDictionaryResultSource = from c in GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict
                          where c.Value <=0
                          select c;            
            // Only countdown entries with 0 or fewer remaining turns are due. ToDictionary makes a
            // snapshot, so {501:0, 502:2, 503:-1} yields {501:0, 503:-1}.
            Dictionary<int,int> countdownDictionaryResult= countdownDictionaryResultSource.ToDictionary(x=>x.Key,x=>x.Value) ;
            List<AVGData> countdownDataList = new List<AVGData>();
            int resultCount =countdownDictionaryResult.Count();
            string addInfo = "";
            foreach (var countdownPair in countdownDictionaryResult)
            {
                // Looks up the table entry for the countdown ID. Its TimeState is an "or" list
                // parsed the same way as in the main loop: "1or4" becomes [1, 4], and a malformed
                // string becomes an empty array that matches no time.
                var tmpCountdownData = Array.Find(GlobalValues.GameValues.AVGDataArr, unit => unit.ID == countdownPair.Key);
                int[] timeStateArr = null;
                try
                {
                    //這是為了允許觸發條件有or所以要切割的,
                    timeStateArr = Regex.Split(tmpCountdownData.TimeState, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    timeStateArr = new int[] { };
                    string tmpErrorStr = "" + e + "\nAVGData裡ID為[" + tmpCountdownData.ID + "]的時間狀態格式有誤[可能輸入了既非or又不是數字的字串]";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpErrorStr);                    
                }

                // A due countdown fires only in one of its own time states. If TimeNow is not
                // listed, the entry stays in the dictionary and is checked again on later calls.
                if (timeStateArr.Contains(GlobalValues.GameValues.PlayerData.TimeNow))
                {
                    //如果玩家已有的CloseAVG裡的Close檢查到是屬於該事件 則該事件不加入 直接印出已經被關閉
                    bool tmpIsClose = false;
                    // An event counts as closed when the player already has some AVGCloseData
                    // event whose CloseIDList names it. Unlike the main loop below, a closed
                    // countdown entry is not removed from CountdownAVGTurnDict here.
                    for (int j = 0, length = GlobalValues.GameValues.AVGCloseDataArr.Length; j < length; j++)
                    {
                        if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.GameValues.AVGCloseDataArr[j].ID) && GlobalValues.GameValues.AVGCloseDataArr[j].CloseIDList.Contains(tmpCountdownData.ID))
                        {
                            tmpIsClose = true;
                            priList += "(可略過)===" + tmpCountdownData.ID + "該事件已關閉,不會再進行檢查,因為已觸發了ID" + GlobalValues.GameValues.AVGCloseDataArr[j].ID + "===";
                            break;
                        }
                    }

                    if (!tmpIsClose)
                    {
                        countdownDataList.Add(tmpCountdownData);
                        addInfo = addInfo + tmpCountdownData.ID+",";
                    }
                }

            }
            
            // More than one due countdown at the same time is reported as a warning; the Type
            // comparison below keeps only one of them.
            if (countdownDataList.Count> 1)
            {
                GlobalFuncs.SystemMsgAddWords("注意目前有以下倒數任務回合倒數與時間已到唷(此狀況會判斷哪個優先權高,一樣就選一個,但這種會有兩種倒數任務啟動的狀況通常要避免出現):\n"+addInfo);
            }
            // A lower Type means a higher priority. For due countdowns of Type 2, 1 and 1 the
            // minimum is 1 and two entries remain; Random.Range(0, 2) then picks one of them,
            // because the int overload excludes its upper bound.
            if (countdownDataList.Count != 0)
            {
                //取得倒數任務數量最小值(不會因為優先權小又最新收到倒數任務的ID被移出)
                var tmpMinPri = countdownDataList.Min(unit => unit.Type);
                //再次取得最小值的倒數任務列表
                countdownDataList = countdownDataList.Where(unit => unit.Type == tmpMinPri).ToList();
                //直接屬性最小的倒數任務
                countdownAVGData =countdownDataList[UnityEngine.Random.Range(0, countdownDataList.Count)];
                GlobalFuncs.SystemMsgAddWords("[倒數任務]的ID:" + countdownAVGData.ID+ "(沒意外應該要執行,若最後沒執行代表他被其他優先權取代了)");
                // The chosen countdown still competes with table events in the final comparison,
                // so a table event with a lower Type can replace it. In that case the countdown
                // stays due in the dictionary.
                thisCheckAVGList.Add(countdownAVGData);
            }
        }
        
        //再去判斷要觸發哪個事件
        int dataLength = GlobalValues.GameValues.AVGDataArr.Length;
        // Main pass over the whole event table. The cheap filters (type, uniqueness, time-state
        // gate, turn, time, close list) run first, and CheckConditionMatch is called only for
        // entries that get through all of them.
        for (int i = 0; i < dataLength; i++)
        {
            //解析回合
            #region Get T[urn
            int[] turnArr = null;
            // Turn is an "or" list such as "3or5". A parse error is logged and leaves an empty
            // array, which matches no turn, so the entry is skipped further down.
            try
            {
                //這是為了允許觸發條件有or所以要切割的,
                turnArr = Regex.Split(GlobalValues.GameValues.AVGDataArr[i].Turn, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                turnArr = new int[] { };
                string tmpErrorStr = "" + e + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[i].ID + "]的回合狀態格式有誤[可能輸入了非or又非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpErrorStr);                
            }
            #endregion
            //解析時間
            #region Get TimeState
            int[] timeStateArr = null;
            try
            {
                //這是為了允許觸發條件有or所以要切割的,
                timeStateArr = Regex.Split(GlobalValues.GameValues.AVGDataArr[i].TimeState, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                timeStateArr = new int[] { };
                string tmpErrorStr = "" + e + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[i].ID + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpErrorStr);                
            }
            #endregion
            //檢查事件類型 不做倒數類型單子
            if (GlobalValues.GameValues.AVGDataArr[i].Type == 0 || GlobalValues.GameValues.AVGDataArr[i].Type == 2)
            {
                // Type 0 and Type 2 entries are never picked by this pass; in this method they can
                // only become candidates through the countdown step above.
                continue;
            }
            //檢查事件的type 是否是唯一 有的話查教過沒有 若有則跳下個                
            if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.GameValues.AVGDataArr[i].ID) && GlobalValues.AVG_PARAMETER.TYPE_IS_UNIQUE[GlobalValues.GameValues.AVGDataArr[i].Type])
            {
                // An entry the player already has is skipped when TYPE_IS_UNIQUE is true for its
                // Type. The flag array is indexed by Type, so every Type in the table must be a
                // valid index into it.
                continue;
            }
            //檢查是不是在時間狀態中送出AVG 也就等於所謂的可觸發的AVG
            //如果是不能觸發狀態下 再檢查該類AVG是否不受限制
            if (GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR.Contains(GlobalValues.GameValues.PlayerData.TimeNow) && !GlobalValues.AVG_PARAMETER.TYPE_COULD_OPEN_IN_TIME_STATE_AVG[GlobalValues.GameValues.AVGDataArr[i].Type])
            {
                // While TimeNow is one of CHECK_AVG_TIME_STATE_ARR, only Types flagged in
                // TYPE_COULD_OPEN_IN_TIME_STATE_AVG can pass.
                continue;
            }
            //再來是檢查時間及回合數是否符合 0=全部
            if (!(turnArr.Contains(0) || turnArr.Contains(GlobalValues.GameValues.PlayerData.Turns)))
            {
                // A 0 anywhere in the list means any value. Turn "0" passes on every turn; "3or5"
                // passes only when PlayerData.Turns is 3 or 5.
                continue;
            }
            // Same rule for TimeState against TimeNow: "0or7" matches every time state, because
            // the 0 alone already passes.
            if (!(timeStateArr.Contains(0) || timeStateArr.Contains(GlobalValues.GameValues.PlayerData.TimeNow)))
            {
                continue;
            }
            //如果有符合條件過後 就檢查其他isClose是false(代表該CloseAVG沒有執行過)且CloseAVG裡的Close又檢查到是屬於該事件
            bool isClose = false;
            // Same close rule as for countdowns. Here a closed entry is also removed from
            // CountdownAVGTurnDict, so it cannot come back later as a due countdown.
            for (int j = 0, length = GlobalValues.GameValues.AVGCloseDataArr.Length; j < length; j++)
            {
                if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.GameValues.AVGCloseDataArr[j].ID) && GlobalValues.GameValues.AVGCloseDataArr[j].CloseIDList.Contains(GlobalValues.GameValues.AVGDataArr[i].ID))
                {
                    isClose = true;
                    string addInfo = "(可略過)===" + GlobalValues.GameValues.AVGDataArr[i].ID + "該事件已關閉,不會再進行檢查,因為已觸發了ID" + GlobalValues.GameValues.AVGCloseDataArr[j].ID + "===";
                    priList += addInfo;
                    if (GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(GlobalValues.GameValues.AVGDataArr[i].ID)) {
                        GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Remove(GlobalValues.GameValues.AVGDataArr[i].ID);
                    }                    
                    break;
                }              
            }
            //如果過了上面那層for檢查資料後 才加進去等等排優先權  這樣可以避免會過多asset沒有用到
            if (!isClose && CheckConditionMatch(i)) {
                // Reached only when the entry is not closed and every condition string matched.
                // CheckConditionMatch runs with isCheck false, so it reads the live
                // PlayerActionNow.
                thisCheckAVGList.Add(GlobalValues.GameValues.AVGDataArr[i]);
            }
        }
        //拿到最後可執行的單子列表(thisCheckAVGList)後  再進行優先權的比較 選擇最小值 當優先權一樣時會random亂數選其中一個 
        GlobalValues.GameValues.ThisCheckAVGList = thisCheckAVGList.ToList();
        // ThisCheckAVGList keeps a copy of all candidates taken before the Type filter, so it
        // holds every event that qualified, not only the winner.
        if (thisCheckAVGList.Count > 0)
        {
            GlobalFuncs.SystemMsgAddWords("目前選到的事件ID列表有這些:\n");
            for (int i = 0; i < thisCheckAVGList.Count; i++)
            {
                GlobalFuncs.SystemMsgAddWords(thisCheckAVGList[i].ID + "(優先權" + thisCheckAVGList[i].Type + ")\n");
            }
            //篩選中最低優先權
            var tmpMinPri = thisCheckAVGList.Min(unit => unit.Type);
            //再次取得最小值的列表
            thisCheckAVGList = thisCheckAVGList.Where(unit => unit.Type == tmpMinPri).ToList();
            // Ties on the lowest Type are broken at random. For candidates with Types [3, 1, 1]
            // the minimum is 1, two remain, and either one can be returned.
            returnData = thisCheckAVGList[UnityEngine.Random.Range(0, thisCheckAVGList.Count)];            
            GlobalFuncs.SystemMsgAddWords("最後選擇了:" + returnData.ID + "(優先權" + returnData.Type + ")");
            //若選到的事件在倒數任務中 則移除
            if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(returnData.ID))
            {
                // Picking an event that is also in the countdown dictionary consumes that
                // countdown, whether the event came from the countdown step or from the table
                // pass.
                GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Remove(returnData.ID);
            }
        }
        if (priList != "") {
            GlobalFuncs.SystemMsgAddWords(priList);
        }
        // Null when no candidate survived; the callers treat that as no event this time.
        return returnData;
    }
    //dataI是AVGDataArr的索引 isCheck為true時只做檢查 結束後會還原PlayerActionNow
    public static bool CheckConditionMatch(int dataI, bool isCheck = false) {
        //因為檢查狀態會改變PlayerActionNow 因此這邊紀錄暫存值等下存回去
        var tmpActionNow = GlobalValues.GameValues.PlayerActionNow;
        // In check mode the shop data is replaced by a new ShopData, so a SHOP condition compares
        // against that fresh object's ID rather than against the shop the player is in.
        if (isCheck ) {
            GlobalValues.GameValues.thisShopData = new ShopData();
        }
        //解析時間
        #region Get TimeState
        int[] timeStateArr = null;
        // The event's own TimeState is used only by the player-action condition, to reject action
        // conditions on events that may fire in one of the CHECK_AVG_TIME_STATE_ARR states.
        try
        {
            //這是為了允許觸發條件有or所以要切割的,
            timeStateArr = Regex.Split(GlobalValues.GameValues.AVGDataArr[dataI].TimeState, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
        }
        catch (Exception e)
        {
            timeStateArr = new int[] { };
            string tmpErrorStr = "" + e + "\nAVGData裡ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的時間狀態格式有誤[可能輸入了非or又非數字的字串]";
            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(tmpErrorStr);
        }
        #endregion
        //檢查觸發條件是否有符合
        int lengthTmp = GlobalValues.GameValues.AVGDataArr[dataI].ConditionList.Count;
        // Conditions are combined with AND: the result starts true, and the first failing
        // condition sets it false and breaks. An empty ConditionList or an unrecognised condition
        // type leaves it true.
        bool returnData = true;
        for (int j = 0; j < lengthTmp; j++)
        {
            #region 這邊是區分觸發條件種類的
            string curData = GlobalValues.GameValues.AVGDataArr[dataI].ConditionList[j];
            // Each condition has the form type_arg1_arg2, split on "_". The leading number is
            // parsed without a try, so a non-numeric type throws out of this method.
            int type = int.Parse(curData.Split('_')[0]);
            //如果是玩家行動
            if (type == 1)
            {
                //直接檢查該AVG是否是行動類AVG
                if (timeStateArr.Intersect(GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR).Any())
                {
                    // A player-action condition together with a CHECK_AVG_TIME_STATE_ARR time
                    // state is a contradiction in the table, so the entry is reported and
                    // rejected.
                    UnityEngine.Debug.LogError("ID[" + GlobalValues.GameValues.AVGDataArr[dataI].ID +"]表格事件類型寫非行動事件但觸發時間狀態卻寫" + GlobalValues.GameValues.AVGDataArr[dataI].TimeState + "(您不能寫" + string.Join(",", GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR) + "其中一個數字)");
                    GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\nID["+ GlobalValues.GameValues.AVGDataArr[dataI].ID + "]表格事件類型寫非行動事件但觸發時間狀態卻寫" + GlobalValues.GameValues.AVGDataArr[dataI].TimeState + "(您不能寫" + string.Join(",", GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR) + "其中一個數字)\n*****Error*****</color></i>");
                    returnData = false;
                    break;
                }
                #region 分解玩家行動與子狀態拆分
                int actionType = 0;
                string actionTypeID = "";
                // Format 1_a_b, where a is the PlayerAction_ENUM value and b the action-specific
                // ID. If parsing fails, actionType stays 0 and actionTypeID stays empty, and the
                // comparison below uses those values.
                try
                {
                    //玩家觸發條件的分類  actionType是行動類型  actiontypeID是用該類型來參照的狀態如(玩家行動狀態已經是求職了 選擇要哪間公司)
                    actionType = int.Parse(curData.Split('_')[1]);
                    actionTypeID = curData.Split('_')[2];
                }
                catch (Exception e)
                {
                    string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是欄位沒有至少要輸入0或相接的資料該數字不是數字]";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpErrorStr);
                }
                // Check mode pretends the player is doing the condition's action, so the action
                // test passes and only the action-specific ID is compared. The saved value is
                // restored after the loop.
                if (isCheck)
                {
                    GlobalValues.GameValues.PlayerActionNow = (GlobalValues.GAME_PARAMETER.PlayerAction_ENUM)actionType;
                }
                //target AVG action is == curr action 
                if (GlobalValues.GameValues.PlayerActionNow == (GlobalValues.GAME_PARAMETER.PlayerAction_ENUM)actionType)
                {
                    //檢查玩家是否有該工作
                    if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB)
                    {
                        // Job: the job at PlayerJobIndex in JobDataArr must have the given ID. A
                        // non-numeric ID is logged, and the condition is then treated as met,
                        // because the catch falls through to continue.
                        try
                        {
                            //然後若條件該工作不等於玩家當前工作  代表玩家當前點的工作不符合該AVG的條件
                            int tmpJobID = int.Parse(actionTypeID);//先轉換資料類型
                            if ((GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID) != tmpJobID)
                            {
                                returnData = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是輸入了非數字的字串或& or,因為工作沒有& or]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpErrorStr);
                        }
                        continue;
                    }//End of job check
                    //玩家是否有該開發結果
                    else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
                    {
                        // Invention: InventionResultID must equal the given ID. Parse errors
                        // behave as they do for jobs.
                        try
                        {
                            int tmpInventionResultID = int.Parse(actionTypeID);//先轉換資料類型
                            //然後若條件的開發結果不等於玩家開發結果  代表玩家當前點的開發結果不符合該AVG的條件
                            if (GlobalValues.GameValues.InventionResultID != tmpInventionResultID)
                            {
                                returnData = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[輸入非數字的字串然後開發沒有&與or]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpErrorStr);
                        }
                        continue;
                    }//End of Inventin Check
                    //玩家是否有該裝備
                    else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
                    {
                        // Equipment: the argument is "&" groups of "or" IDs checked against
                        // EquipNowList. "3001or3002&4001" needs either 3001 or 3002, and also
                        // 4001.
                        try
                        {
                            string[] tmpStrArr = actionTypeID.Split('&');
                            returnData = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.EquipNowList, tmpStrArr, GlobalValues.GameValues.AVGDataArr[dataI].ID, type);
                            if (!returnData)
                            {
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpErrorStr);
                        }
                        continue;
                    }//End of Equipemnt Check
                    else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
                    {
                        // Adventure: the place at AdventureBtnIndex in AdventureDataArr must have
                        // the given ID.
                        try
                        {
                            //檢查外出AVG 比對目前選擇的外出地點ID
                            int tmpadventureAVGID = int.Parse(actionTypeID);
                            if (GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].ID != tmpadventureAVGID)
                            {
                                returnData = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpErrorStr);
                        }
                        continue;

                    }//End of Adventure check
                    else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
                    {
                        // Shop: GameValues.thisShopData.ID must equal the given ID. In check mode
                        // that is the fresh ShopData created at the top.
                        try
                        {
                            int tmpShopID = int.Parse(actionTypeID);
                            if (GameValues.thisShopData.ID != tmpShopID)
                            {
                                returnData = false;
                                break;
                            }
                        }
                        catch (Exception e)
                        {
                            string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
                            GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpErrorStr);
                        }
                        continue;
                    }
                    //其他行動類型不符合條件
                    returnData = false;
                    // Any other action value has no ID check and fails the event.
                    break;
                }//End of based on PlayerActionNow's value do the task
                else
                {
                    // The player's current action differs from the condition's action, so the
                    // event does not match.
                    returnData = false;
                    break;
                }
                #endregion
            }//End of PlayerActionNow type event
            //如果是檢查player的已有AVG
            else if (type == 2)
            {
                // Type 2: "&" groups of "or" event IDs, where each group needs at least one of its
                // IDs in HasAVGList.
                string[] tmpStrArr = curData.Split('_')[1].Split('&');
                returnData = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.HasAVGList, tmpStrArr, GlobalValues.GameValues.AVGDataArr[dataI].ID, type);
                if (!returnData)
                {
                    break;
                }
                continue;
            }//End of Check player has avg event type
             //如果是檢查Player所有裝備
            else if (type == 3)
            {
                // Type 3: the same ID-group rule against EquipNowList, without the current-action
                // requirement of type 1.
                string[] tmpStrArr = curData.Split('_')[1].Split('&');
                returnData = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.EquipNowList, tmpStrArr, GlobalValues.GameValues.AVGDataArr[dataI].ID, type);
                if (!returnData)
                {
                    break;
                }
                continue;
            }//End of Check player's ALL equipment type
             //如果是檢查Player基礎屬性
            else if (type == 4)
            {
                // Type 4 has the form 4_id_value: id picks an attribute and value is the
                // threshold. These parses are not inside a try, so bad input throws out of the
                // method.
                int id = int.Parse(curData.Split('_')[1]);
                int value = int.Parse(curData.Split('_')[2]);
                //如果不是全部就直接BASE檢查
                if (id != 8)
                {
                    //使用反射是因為屬性類要使用字串
                    string propertyStr = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.CONDITION_ATTR_TYPE_ENUM), id);
                    int curPlayerValue = (int)typeof(PlayerData).GetProperty(propertyStr).GetValue(GlobalValues.GameValues.PlayerData);
                    //如果type是低於則判斷是性格類
                    if (id == 9)
                    {
                        // Attribute id 9 passes when the player's value is below the threshold:
                        // with value 50 it passes at 49 and fails at 50.
                        if (curPlayerValue < value)
                        {
                            continue;
                        }
                        else
                        {
                            returnData = false;
                            break;
                        }
                    }
                    //其餘都是高於該數值
                    else
                    {
                        // Every other single attribute passes at or above the threshold: with
                        // value 50 it passes at 50.
                        if (curPlayerValue >= value)
                        {
                            continue;
                        }
                        else
                        {
                            returnData = false;
                            break;
                        }
                    }
                }//End of check base attribute reflect other
                 //全部屬性檢查
                else if (GlobalValues.GameValues.PlayerData.Strength >= value && GlobalValues.GameValues.PlayerData.Drive >= value && GlobalValues.GameValues.PlayerData.Calculation >= value && GlobalValues.GameValues.PlayerData.Performance >= value)
                {
                    // Reached for id 8, which checks Strength, Drive, Calculation and Performance
                    // together; "4_8_30" passes only if all four are at least 30.
                    continue;
                }
                else
                {
                    returnData = false;
                    break;
                }
            }
            else if (type == 5)
            {
                // Type 5 compares PlayerData.Week, not Turns, with an "or" list. "5_1or3" passes
                // in week 1 or week 3, and a malformed list matches no week.
                int[] checkTurnArr = null;
                try
                {
                    //這是為了允許觸發條件有or所以要切割的,
                    checkTurnArr = Regex.Split(curData.Split('_')[1], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    checkTurnArr = new int[] { };
                    string tmpErrorStr = "" + e + "\nAVGData資料ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的觸發條件裡種類是[" + type + "]格式有誤[應該是輸入了既不是or或非數字的字串]";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpErrorStr);
                }
                if (checkTurnArr.Contains(GlobalValues.GameValues.PlayerData.Week))
                {
                    continue;
                }
                else
                {
                    returnData = false;
                    break;
                }
            }//End of Check Time Now From Defined type
             //檢查玩家工作狀態
            else if (type == 6)
            {
                // Type 6 has the form 6_job_min: the player must already have that job in
                // HasJobList with GoodTime of at least min. The parses are unguarded, so bad input
                // throws.
                int checkJobID = int.Parse( curData.Split('_')[1]);
                int checkGoodTime = int.Parse(curData.Split('_')[2]);
                var playerData= GlobalValues.GameValues.PlayerData;
                PlayerHasJobUnit targetJobData = playerData.HasJobList.Find(listUnit =>
                {
                    return listUnit.ID == checkJobID;
                });
                //玩家已有該工作且GoodTime達到條件值才符合
                if (targetJobData != null && targetJobData.GoodTime >= checkGoodTime)
                {
                    // A job the player does not have (Find returns null) fails the condition just
                    // like too low a GoodTime.
                    continue;
                }
                else
                {
                    returnData = false;
                    break;
                }
            }//End of check player's Job
             //檢查玩家是否擁有技能
            else if (type == 7)
            {
                // Type 7: ID groups checked against HasSkillList.
                string[] tmpStrArr = curData.Split('_')[1].Split('&');
                returnData = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.HasSkillList, tmpStrArr, GlobalValues.GameValues.AVGDataArr[dataI].ID, type);
                if (!returnData)
                {
                    break;
                }
                continue;
            }//End of Check Player has skill
             //檢查玩家是否有該道具
            else if (type == 8)
            {
                // Type 8: ID groups checked against HasBackpackItemList.
                string[] tmpStrArr = curData.Split('_')[1].Split('&');
                returnData = checkAndGetAVGEventsCommonIDCheck(GlobalValues.GameValues.PlayerData.HasBackpackItemList, tmpStrArr, GlobalValues.GameValues.AVGDataArr[dataI].ID, type);
                if (!returnData)
                {
                    break;
                }
                continue;
            }//End of Check Player has Item
             //倒數任務條件 不會在這邊觸發
            else if (type == 9)
            {
                // Type 9 marks a countdown-started event and always fails here, so such events
                // reach play only through CountdownAVGTurnDict. An entry of Type 0 or 2 that
                // carries it is also logged.
                if (GlobalValues.GameValues.AVGDataArr[dataI].Type == 2 || GlobalValues.GameValues.AVGDataArr[dataI].Type == 0)
                {
                    Debug.LogError("AVG ID為[" + GlobalValues.GameValues.AVGDataArr[dataI].ID + "]的倒數任務Type不能是" + GlobalValues.GameValues.AVGDataArr[dataI].Type);
                }
                returnData = false;
                break;
            }//End of Countdown type event
            #endregion

        }//End of for and execute condition type event match with event conditions
        // Every failing path uses break rather than return, so check mode reaches this restore
        // unless an exception escapes the loop.
        if (isCheck)
        {
            GlobalValues.GameValues.PlayerActionNow = tmpActionNow;
        }
        return returnData;
    }//End of CheckConditionMatch func
    /// <summary>
    /// Returns true only if each "&amp;" group has at least one ID in playerHasIDList. For groups
    /// ["1001or1002", "2001"] and a list holding only 1002, the first group passes, the second
    /// finds no 2001, and the result is false.
    /// </summary>
    static bool checkAndGetAVGEventsCommonIDCheck(List<int> playerHasIDList , string[] tmpStrArr,int avgID,int conditionType) {
        bool returnData = true;
        for (int i = 0, length2 = tmpStrArr.Length; i < length2; i++)
        {
            int[] needArr = null;
            try
            {
                //這是為了允許觸發條件有or所以要切割的,
                needArr = Regex.Split(tmpStrArr[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
            }
            catch (Exception e)
            {
                // A malformed group is logged and becomes empty. The inner loop then never runs,
                // so that group counts as satisfied.
                needArr = new int[] { };
                string tmpErrorStr = "" + e + "\n格式有誤，請檢查AVGData.xlsx,ID為[" + avgID + "]的觸發條件裡種類為[" + conditionType + "]的是否參數有打錯[非中文字或多打&與or]";
                GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpErrorStr);
            }
            //只要有一個ID是玩家已有的 這條件就成立                            
            for (int j = 0, lengthTmp = needArr.Length; j < lengthTmp; j++)
            {
                // One present ID is enough for the group; the rest of the group is not checked.
                if (playerHasIDList.Contains(needArr[j]))
                {
                    break;
                }
                // Reaching the last ID without a match fails the whole result. Later groups are
                // still parsed, but they cannot make it true again.
                if (j == lengthTmp - 1)
                {
                    returnData = false;
                }
            }
        }//End of play and execute check player hasAVG event loop
        return returnData;
    }//End of checkAndGetAVGEventsCommonIDCheck func of include -in CheckConditionMatch func
    /// <summary>
    /// 此函式和DealAndGetAVGResultMSGCommonAddID函式不同的是  DealAndGetAVGResultMSG是加入玩家對應存有的資料庫(存在PlayerData) 而另一個只是加入保存的變數空間若想使用可參考  並返回文字訊息(主事件的結果)
    /// </summary>
    /// <param name="executeAVGData">要執行的AVG事件資料 會讀取完裡面包含的結果送出</param>
    /// <returns>返回結果的文字訊息</returns>
    public string DealAndGetAVGResultMSG(AVGData executeAVGData,bool isCheck=false)
    {        
        //獲得結果
        string msg = "";
        // Each result string has the form type_payload. With isCheck true the method only builds
        // the text: each branch guards its PlayerData change with !isCheck, except that type 1
        // sets the job tip flag and button before any guard.
        int length = executeAVGData.ResultList.Count;
        if (length > 1)
        {
            msg = msg + "獲得結果(效果)有多個\n";
        }
        for (int i = 0; i < length; i++)
        {
            string curData = executeAVGData.ResultList[i];
            int resultType = 0;
            try
            {
                // A bad type is logged and leaves resultType at 0, which matches no branch, so
                // only the trailing newline is added for that entry.
                resultType = int.Parse(curData.Split('_')[0]);
            }
            catch (Exception e)
            {
                string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果的結果種類打錯了,可能是非數字的字串或用錯符號";
                GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(tmpMsg);
            }
            // Numbered headers are added only when there is more than one result.
            if (length > 1)
            {
                msg = msg + "第" + (i + 1) + "個結果(效果):\n";
            }
            //獲得工作結果
            if (resultType == 1)
            {
                //送出確認
                GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Job_Tip"] = true;
                // Set before the IDs are parsed, so the job tip is shown even if the job IDs fail
                // to parse.
                GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Job_Tip].SetActive(true);
                msg += "獲得工作:";
                int[] resultIDArr = new int[] { };
                try
                {
                    // The payload is "&"-separated IDs: "1_12&15" gives jobs 12 and 15. On a parse
                    // error the array stays empty and nothing is added.
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }

                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                        // A new UpdatePlayerJob for each ID adds it to PlayerData by ref. The name
                        // lookup below is separate, so an ID missing from JobDataArr is still
                        // passed to Add, and it is logged instead of named.
                        UpdatePlayerJob updatePlayerJob = new UpdatePlayerJob();

                        if (!isCheck)
                        {
                            updatePlayerJob.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j], false);
                        }
                     try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.JobDataArr, unit => unit.ID == resultIDArr[j]).Lang_Name + ",";

                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是提供的工作ID不存在於JobData";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                }                
            }//End of Job result execute
             //獲得道具結果
            else if (resultType == 2)
            {
                msg += "獲得道具:";
                int[] resultIDArr =new int[] { };
                try
                {
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }

                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                    // Items follow the same pattern as jobs: Add for each ID unless checking, then
                    // a name lookup in BackpackItemDataArr that logs a missing ID.
                    UpdatePlayerBackpackItem updatePlayerBackpackItem = new UpdatePlayerBackpackItem();
                    if (!isCheck)
                    {
                        updatePlayerBackpackItem.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
                    }

                    try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.BackpackItemDataArr, unit => unit.ID == resultIDArr[j]).Lang_Name + ",";

                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是提供的道具ID不存在於BackpackItemData";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                }
            }//End of item result execute
             //獲得裝備結果
            else if (resultType == 3)
            {
                msg += "獲得裝備:";
                int[] resultIDArr = new int[] { };
                try
                {
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }

                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                    // Equipment follows the same pattern, with names taken from EquipmentDataArr.
                    UpdatePlayerEquipment updatePlayerEquipment = new UpdatePlayerEquipment();
                    if (!isCheck)
                    {
                        updatePlayerEquipment.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
                    }
                    try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.EquipmentDataArr, unit => unit.ID == resultIDArr[j]).Lang_Name + ",";
                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是提供的裝備ID不存在於EquipmentData";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                }
            }//End of Equipment result execute
             //開啟外出結果
            else if (resultType == 4)
            {
                msg += "開啟外出:";
                int[] resultIDArr = new int[] { };
                try
                {
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }

                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                    // Adventure places follow the same pattern, with names taken from
                    // AdventureDataArr.
                    UpdatePlayerAdventure updatePlayerAdventure = new UpdatePlayerAdventure();
                    if (!isCheck)
                    {
                        updatePlayerAdventure.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j], false);
                    }
                    try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.AdventureDataArr, unit => unit.ID == resultIDArr[j]).Lang_Name + ",";
                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是提供的外出ID不存在於AdventureData";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                }
            }//End of adventure result type execute
             //增減玩家屬性
            else if (resultType == 5)
            {
                msg += "基礎屬性永久加成:";
                string value = curData.Split('_')[1];
                // The payload is one digit for the attribute followed by the signed change:
                // "5_3-10" gives attribute 3 and -10, and "5_215" gives attribute 2 and +15. Only
                // one digit is read, and these parses are unguarded.
                int resultAttrType = int.Parse(value.Substring(0, 1));//第一個數字就是屬性類型
                int changeValue = int.Parse(value.Substring(1));//剩下的就是要改變的數值
                // Attribute 0, or a number above the count of RESULT_ATTR_TYPE_ENUM names, is
                // rejected. The break leaves the whole result loop, so results after this one are
                // not processed.
                if (resultAttrType > Enum.GetNames(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM)).Length || resultAttrType == 0)
                {
                    GlobalFuncs.SystemMsgAddWords("\n<i><color='#ff0000'>*****Error*****\n錯誤的屬性格式:" + value + "\n*****Error*****</color></i>");
                    break;
                }
                //5代表全屬性
                if (resultAttrType == 5)
                {
                    // Attribute 5 applies the same change to each RESULT_ATTR_TYPE_ENUM value from
                    // 1 up to the name count minus 1; j 0 is skipped.
                    msg += "全部增加" + changeValue;
                    for (int j = 0, length2 = Enum.GetNames(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM)).Length; j < length2; j++)
                    {
                        if (j == 0)
                        {
                            continue;
                        }
                        string propName = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM), j);
                        int curValue = 0;
                        try
                        {
                            // Read by reflection, using the enum name as the PlayerData property
                            // name. If the read fails, curValue stays 0 and the new value becomes
                            // just changeValue.
                            curValue = (int)typeof(PlayerData).GetProperty(propName).GetValue(GlobalValues.GameValues.PlayerData);//抓取對應的類型數值 並printout
                        }
                        catch (Exception e)
                        {
                            string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                            GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                            Debug.LogError(tmpMsg);
                        }
                        int finalResault = curValue + changeValue;
                        msg = msg + "\n" + propName + "目前是:" + finalResault;
                        if (!isCheck)
                        {
                            // The enum name is parsed into ATTR_BASE_ENUM, so both enums must
                            // share these names. The absolute new value, not the change, is passed
                            // to SetAttrBase, and the created object is not kept.
                            var setAttrBase = new SetAttrBase((GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM)Enum.Parse(typeof(GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM), propName), (int)finalResault);
                        }
                    }
                }
                else
                {
                    string propName = Enum.GetName(typeof(GlobalValues.AVG_PARAMETER.RESULT_ATTR_TYPE_ENUM), resultAttrType);
                    msg += propName;
                    if (changeValue < 0)
                    {
                        msg += "減少";
                    }
                    else
                    {
                        msg += "增加";
                    }
                    msg += changeValue;
                    int curValue = 0;
                    try
                    {
                        curValue = (int)typeof(PlayerData).GetProperty(propName).GetValue(GlobalValues.GameValues.PlayerData);//抓取對應的類型數值 並printout    
                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                    // The new value is the current value plus the change: 40 with "-10" gives 30,
                    // which is both what the message shows and what SetAttrBase receives.
                    int finalResault = curValue + changeValue;
                    msg = msg + "\n所以目前是:" + finalResault;
                    if (!isCheck)
                    {
                        var setAttrBase = new SetAttrBase((GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM)Enum.Parse(typeof(GlobalValues.GAME_PARAMETER.ATTR_BASE_ENUM), propName), (int)finalResault);
                    }
                }
            }//End of player attr change
             //增減玩家人氣
            else if (resultType == 6)
            {
                msg += "人氣值增減:";
                int value = 0;
                try
                {
                    // A parse error leaves value at 0, so the message reads as an increase of 0
                    // and popularity does not change. Assessment, money, bugs and MasterLove below
                    // behave the same way.
                    value = int.Parse(curData.Split('_')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                if (value < 0)
                {
                    msg += "減少";
                }
                else
                {
                    msg += "增加";
                }
                msg += value;
                if (!isCheck)
                {
                    GlobalValues.GameValues.PlayerData.Popularity += value;
                }
            }//End of Popularity change
             //獲得概念結果
            else if (resultType == 7)
            {
                msg += "獲得概念:";
                int[] resultIDArr = new int[] { };
                try
                {
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                    // Concepts are added with UpdatePlayerConcept but named from
                    // BackpackItemDataArr. When no name is found, the raw ID is written to the
                    // message instead.
                    UpdatePlayerConcept updatePlayerConcept = new UpdatePlayerConcept();
                    if (!isCheck)
                    {
                        updatePlayerConcept.Add(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
                    }

                    try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.BackpackItemDataArr, x => x.ID == resultIDArr[j]).Lang_Name + ",";
                    }
                    catch (Exception e)
                    {
                        string tmpErrorStr = "" + e + "\n很可能BackpackItemData.xlsx沒有該概念ID:[" + resultIDArr[j] + "]";
                        GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpErrorStr);
                        msg = msg + resultIDArr[j] + ",";
                    }
                }
            }//End of player consept add
             //評價增減
            else if (resultType == 8)
            {
                msg += "評價增減:";
                int value = 0;
                try
                {
                    value = int.Parse(curData.Split('_')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                if (value < 0)
                {
                    msg += "減少";
                }
                else
                {
                    msg += "增加";
                }
                msg += value;
                if (!isCheck)
                {
                    GlobalValues.GameValues.PlayerData.Assessment += value;
                }
            }//End of Assessment add 
             //獲得玩家金錢
            else if (resultType == 9)
            {
                msg += "金錢增減:";
                int value = 0;
                try
                {
                    value = int.Parse(curData.Split('_')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";

                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                if (value < 0)
                {
                    msg += "減少";
                }
                else
                {
                    msg += "增加";
                }
                msg += value;
                if (!isCheck)
                {
                    GlobalValues.GameValues.PlayerData.Money += value;
                }
            }//End of Money change
             //玩家修改Bug值結果(電子小狗的不穩定值)
            else if (resultType == 10)
            {
                msg += "Bug增減:";
                int value = 0;
                try
                {
                    value = int.Parse(curData.Split('_')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                if (value < 0)
                {
                    msg += "減少";
                }
                else
                {
                    msg += "增加";
                }
                msg += value;
                if (!isCheck)
                {
                    // Bugs is changed by the raw delta; no lower or upper bound is applied here.
                    GlobalValues.GameValues.PlayerData.Bugs += value;
                }
            }//End of bugs change
             //eventcountdown 倒數啟動
            else if (resultType == 11)
            {
                int countdownAVGID = 0;
                int curTurn = 0;
                try
                {
                    // The payload has the form id@turns: "11_5001@3" schedules event 5001 to
                    // become due after 3 turns. A parse error leaves both values at 0.
                    countdownAVGID = int.Parse(curData.Split('_')[1].Split('@')[0]);
                    curTurn = int.Parse(curData.Split('_')[1].Split('@')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]倒數任務事件效果的倒數ID與時間可能不是數字,";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                // The target event's TimeState is read through Array.Find outside the try, so the
                // target ID must exist in AVGDataArr.
                msg += "[" + curTurn + "]回合後時間狀態為[" + Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == countdownAVGID).TimeState + "]將會啟動ID為[" + countdownAVGID + "]的任務";
                int[] checkTimeStateArr = null;
                try
                {
                    //這是為了允許觸發條件有or所以要切割的,
                    checkTimeStateArr = Regex.Split(Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == countdownAVGID).TimeState, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    checkTimeStateArr = new int[] { };
                    string tmpErrorStr = "" + e + "\nAVGData裡ID[" + countdownAVGID + "]事件效果結果的TimeState[時間]格式打錯了,可能打了非or的字串,注意這邊不能輸入&";
                    GlobalFuncs.SystemMsgAddWords(tmpErrorStr, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpErrorStr);
                }
                //檢查倒數回合是否可執行在不能的狀態下出現會使回合倒數無法觸發 因為回合到時卻在不能執行倒數任務的時間狀態
                if (checkTimeStateArr.Intersect(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR).Any())
                {
                    // A countdown target whose TimeState overlaps ACTION_TIME_STATE_ARR is only
                    // warned about, not rejected. The countdown pass fires an event only when
                    // TimeNow is in that event's TimeState.
                    string tmpErrorStr = "AVGData裡ID[" + countdownAVGID + "]事件效果結果的TimeState[時間]最好要填1,4,7,填其他的會導致有機會無法啟動";
                    Debug.LogError(tmpErrorStr);
                    GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + tmpErrorStr + "\n*****Error*****</color></i>");
                }
                // Dictionary.Add throws on a duplicate key, so an ID that is already counting down
                // is reported here and its turn count is not reset.
                if (GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.ContainsKey(countdownAVGID))
                {
                    Debug.LogError("待啟動的CountdownAVGTurnDict不能有同樣的id[Key]" + countdownAVGID);
                    GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n待啟動的CountdownAVGTurnDict不能有同樣的id[Key]" + countdownAVGID + "\n*****Error*****</color></i>");
                }
                else
                {
                    GlobalFuncs.SystemMsgAddWords("" + curTurn + "回合後會啟動事件ID為" + countdownAVGID + "\n的AVG(注意回合到未啟動可能會被優先權篩選掉)");
                    if (!isCheck)
                    {
                        // Added only outside check mode. CheckAndGetAVGEvent treats the entry as
                        // due once its value is 0 or below.
                        GlobalValues.GameValues.PlayerData.CountdownAVGTurnDict.Add(countdownAVGID, curTurn);
                    }
                }
            }//End of eventcountdown 倒數啟動
             //移除玩家道具
            else if (resultType == 12)
            {
                msg += "移除背包道具:";
                int[] resultIDArr = new int[] { };
                try
                {
                    resultIDArr = curData.Split('_')[1].Split('&').Select(int.Parse).ToArray();
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串或用錯符號";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }

                int length2 = resultIDArr.Length;
                for (int j = 0; j < length2; j++)
                {
                    if (!isCheck)
                    {
                        // Removal uses the same per-ID pattern, with the Remove call inside the
                        // isCheck guard.
                        UpdatePlayerBackpackItem updatePlayerBackpackItem = new UpdatePlayerBackpackItem();
                        updatePlayerBackpackItem.Remove(ref GlobalValues.GameValues.PlayerData, resultIDArr[j]);
                    }
                    try
                    {
                        msg = msg + Array.Find(GlobalValues.GameValues.BackpackItemDataArr, unit => unit.ID == resultIDArr[j]).Lang_Name + ",";

                    }
                    catch (Exception e)
                    {
                        string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是提供的道具ID不存在於BackpackItemData";
                        GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                        Debug.LogError(tmpMsg);
                    }
                }
            }//End of item delete
             //玩家對主人好感度
            else if (resultType == 13)
            {
                msg += "對主人好感度增減:";
                int value = 0;
                try
                {
                    value = int.Parse(curData.Split('_')[1]);
                }
                catch (Exception e)
                {
                    string tmpMsg = "" + e + "\nAVGData裡ID[" + executeAVGData.ID + "]事件效果結果為[" + resultType + "]的格式打錯了,可能是非數字的字串";
                    GlobalFuncs.SystemMsgAddWords(tmpMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(tmpMsg);
                }
                if (value < 0)
                {
                    msg += "減少";
                }
                else
                {
                    msg += "增加";
                }
                msg += value;
                if (!isCheck)
                {
                    GlobalValues.GameValues.PlayerData.MasterLove += value;
                }
            }
            // Each processed result ends with a newline, so msg is non-empty whenever ResultList
            // has at least one entry, and the color wrap below then applies.
            msg += "\n";
        }//End of for and check detail  execute AVGData.Result type number
        if (msg!="") {
            msg = "<color='#3bcdb2'>" + msg + "</color>";
        }
        // Refreshes the displayed player data after the changes; this also happens in check mode.
        GlobalFuncs.ShowAllPlayerData();
        return msg;
    }
    /// <summary>
    /// 沒在用目前 此函式和DealAndGetAVGResultMSG函式不同的是  DealAndGetAVGResultMSG是加入玩家對應存有的資料庫(存在PlayerData) 而另一個只是加入保存的變數空間若想使用可參考  並返回文字訊息(前置事件的結果)
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="resultStr"></param>
    /// <param name="list"></param>
    private void DealAndGetAVGResultMSGCommonAddID(ref string msg, string resultStr, List<int> list) {
        // Parses "x_a&b" into IDs and appends each one to the given list and to msg. There is no
        // parse guard, so bad input throws.
        int[] resultArr = resultStr.Split('_')[1].Split('&').Select(int.Parse).ToArray();
        int length2 = resultArr.Length;
        for (int j = 0; j < length2; j++)
        {
            list.Add(resultArr[j]);
            msg = msg + resultArr[j] + ",";
        }
    }
    //isAddBefore 用來判斷addWords要加在訊息前面還是後面
    public void AVGExecute(AVGData executeAVGData, UnityAction<Transform> endAction, string addWords = "", bool isAddBefore = false)
    {
        // The conversation is looked up by the event ID as text. Events without an entry in
        // ConversationTileDict play the "Common" conversation instead.
        string dialogueTitle = "" + executeAVGData.ID;
        string msg = "ID[" + executeAVGData.ID + "]的事件啟動中....\n事件的名字是[" + executeAVGData.Lang_Name + "]\n備註是[" + executeAVGData.Note + "]\n";
        bool isContainTitleID = GlobalValues.GameValues.ConversationTileDict.ContainsKey(dialogueTitle);
        // The AVG panel's StandardDialogueUI is made the active dialogue UI before anything starts
        // a conversation.
        DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
        // Stored in GlobalFuncs rather than run here. Outside conversation-test mode this method
        // only starts the entry animation, and the conversation begins when this handler is
        // invoked from elsewhere.
        GlobalFuncs.BeforeAVGEndHandle = () =>
        {
            //必須檢查是否有時間動畫 有的話在執行隱藏動畫否則會在動畫播完前Message有先發送的問題
            if (GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].activeSelf)
            {
                // The time-action panel is hidden with its animation and is deactivated only when
                // that hide finishes.
                GlobalValues.GameValues.TimeAnimeUiview.Hide(false);                
                GlobalValues.GameValues.TimeAnimeUiview.HideBehavior.OnFinished.Action = (GameObject obj) =>
                {
                    GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);                    
                };
            }
            //有正在執行對話就結束 以免重複執行AVG
            if (DialogueManager.currentConversationState!= null)
            {
                // A running conversation is closed first so the new one replaces it; the dialogue
                // UI is assigned again after the close.
                DialogueManager.ConversationController.Close();
                DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<StandardDialogueUI>();
            }
            // Marks that an event, not an Aino talk, is now on screen.
            GlobalValues.GameValues.IsInAVG = true;
            GlobalValues.GameValues.IsInAinoTalk = false;

            if (!isContainTitleID)
            {
                DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict["Common"]);
            }
            else {
                DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[dialogueTitle]);                
            }
        };
        // Conversation-test mode skips the entry animation and starts the conversation at once.
        if (!GlobalValues.GameValues.IsConversationTest)
        {
            // For an invention action, the main panel is restored and ResetAinoEQAndMaterial is
            // called before the entry animation.
            if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
            {
                GlobalFuncs.ReturnMainPanel();
                GlobalFuncs.ResetAinoEQAndMaterial();
            }
            Animator tmpAnime = GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<Animator>();
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].SetActive(true);
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.BeforeAVGPanel].GetComponentInChildren<UIView>().Show(false);

            // TYPE_USE_BEFORE_AVG, indexed by the event's Type, picks the entry animation state.
            // Any other value is only logged, and the panel stays shown without one of these
            // states being played.
            if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING)
            {
                tmpAnime.Play("BeforeAVG_Entry_Nothing");
            }
            else if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL)
            {
                tmpAnime.Play("BeforeAVG_Entry_Special");
            }
            else if (GlobalValues.AVG_PARAMETER.TYPE_USE_BEFORE_AVG[executeAVGData.Type] == GlobalValues.AVG_PARAMETER.BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL)
            {
                tmpAnime.Play("BeforeAVG_Entry_Normal");
            }
            else {
                Debug.LogError("AVG["+ executeAVGData.ID + "]的Type有錯,不能填:" + executeAVGData.Type);
            }
        }
        else {
            GlobalFuncs.BeforeAVGEndHandle();
        }
        
        // addWords labels where the event came from; isAddBefore decides whether it goes in front
        // of the header or after it.
        if (isAddBefore)
        {
            msg = addWords + msg;
        }
        else {
            msg = msg + addWords;
        }
        // The assembled text is passed to the Lua side through MyLuaFunctions.SetTalk before the
        // conversation runs.
        MyLuaFunctions.SetTalk(msg);

        // Runs when the conversation ends. It records the event, applies the results of the
        // conversation that actually finished, updates assessment and ending state, and finally
        // runs endAction.
        UnityAction<Transform> finalAction = (Transform tra) =>
        {
            // Any IDs already in resultAVGList are recorded together with this event through
            // UpdatePlayerAVG, and the list is then replaced with an empty one.
            GlobalValues.GameValues.resultAVGList.Add(executeAVGData.ID);
            //檢查執行主事件及前置事件的Result中有無送出AVG
            for (int i = 0, length = GlobalValues.GameValues.resultAVGList.Count; i < length; i++)
            {
                UpdatePlayerAVG updatePlayerAVG = new UpdatePlayerAVG();
                updatePlayerAVG.Add(ref GlobalValues.GameValues.PlayerData,GlobalValues.GameValues.resultAVGList[i],false);                
            }
            GlobalValues.GameValues.resultAVGList = new List<int>();
            //驗證訊息與最後結果都要在這裡處理
            string resultMsg = "";
            if (isContainTitleID)
            {
                // Reverse lookup: the finished conversation's title is matched against the
                // ConversationTileDict values and the matching key is parsed as the event ID. A
                // conversation that jumped to another event's conversation therefore yields that
                // other event's ID.
                int endID = int.Parse(GlobalValues.GameValues.ConversationTileDict.Where(x => x.Value == DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title).FirstOrDefault().Key);
                AVGData endAvgData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == endID);
                msg = "ID[" + endAvgData.ID + "]的事件啟動中....\n事件的名字是[" + endAvgData.Lang_Name + "]\n備註是[" + endAvgData.Note + "]\n";
                if (isAddBefore)
                {
                    msg = addWords + msg;
                }
                else
                {
                    msg = msg + addWords;
                }

                // When the finished conversation belongs to another event, that event's results
                // are applied and its header is logged instead of the header of the event that was
                // started.
                if (endID != executeAVGData.ID)//如果結束前顯示資料有改變 則代表最後執行的AVG不同 最後顯示的訊息要也要不同
                {
                    resultMsg = DealAndGetAVGResultMSG(endAvgData, false);
                }
                else {
                    resultMsg = DealAndGetAVGResultMSG(executeAVGData, false);
                }
            }
            else
            {
                // Events played through the "Common" conversation apply their own results.
                resultMsg = DealAndGetAVGResultMSG(executeAVGData, false);
            }

            GlobalFuncs.SystemMsgAddWords(msg + resultMsg);

            // Filled only when empty, so the checks below use the event the caller stored, if
            // there is one.
            if (GlobalValues.GameValues.NowExecuteAVGData == null)
            {
                GlobalValues.GameValues.NowExecuteAVGData = executeAVGData;
            }
            //檢查是不是評價日跟結尾日
            if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_1_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
            {
                // Assessment stages: a day-1 event shows the assessment group and sets
                // AssessmentDay to ASSEMENT_DAY_1. A day-2 event only updates AssessmentDay. A
                // day-3 event swaps the assessment group for the end-day group.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(true);
                GlobalValues.GameValues.PlayerData.AssessmentDay = GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_1;
            }
            if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_2_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
            {
                GlobalValues.GameValues.PlayerData.AssessmentDay = GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_2;
            }
            if (GlobalValues.AVG_PARAMETER.ASSEMENT_DAY_3_AVG_ID_ARR.Contains(GlobalValues.GameValues.NowExecuteAVGData.ID))
            {
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_AssessmentDay].SetActive(false);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_EndDay].SetActive(true);
            }
            //檢查最後結束的結尾節點是否為壞結局
            string endConversationTitle = DialogueManager.masterDatabase.GetConversation(DialogueManager.currentConversationState.subtitle.dialogueEntry.conversationID).Title;
            // Only the last "/"-separated segment of the conversation title is compared with the
            // ending lists: "Endings/Bad/A" gives "A".
            string[] tmpStrArr = endConversationTitle.Split('/');
            endConversationTitle = tmpStrArr[tmpStrArr.Length - 1];
            if (GlobalValues.AVG_PARAMETER.END_BAD_AVG_ID_ARR.Contains(endConversationTitle))
            {
                GlobalValues.GameValues.isGameOver = true;
            }
            //如果是好結局則使結束場景開啟結局場景
            if (GlobalValues.AVG_PARAMETER.END_GOOD_AVG_ID_ARR.Contains(endConversationTitle) || GlobalValues.GameValues.IsGoodEndTest)
            {
                // Good endings also enable the ending object; IsGoodEndTest forces this path for
                // any conversation.
                GlobalValues.GameValues.isGameOver = true;
                GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj].SetActive(true);
            }
        };
        // Multicast delegates run in the order they were added, so endAction runs after the
        // bookkeeping above.
        finalAction += endAction;
        //因為對話結束會清掉所有event 所以這邊要重新新增
        var tmpDiaSysEvents = GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>();
        // Replacing instead of adding keeps only this event's listener. RemoveAllListeners clears
        // listeners added from script, not ones set in the Inspector.
        tmpDiaSysEvents.conversationEvents.onConversationEnd.RemoveAllListeners();
        tmpDiaSysEvents.conversationEvents.onConversationEnd.AddListener(finalAction);
    }
    /// <summary>
    /// Starts the outing the player picked. It sets the action to ADVENTURE, charges the outing's
    /// action time, plays the event listed for that button this turn, and afterwards moves on to
    /// the next time state.
    /// </summary>
    public void AdventureAVGExecute(StateController stateController) {
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE;
        GlobalFuncs.SystemMsgAddWords("目前玩家選擇了外出");
        GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].NeedActionTime;
        //如果直接外出 則不會有left time
        if (GlobalValues.GameValues.PlayerData.LeftActionTime <= 0)
        {
            // A NeedActionTime of 0 or below means the outing uses the rest of the day: with 3
            // action states and ActionTimeNow 2, that is 3 - 2 + 1 = 2.
            GlobalValues.GameValues.PlayerData.LeftActionTime = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length - GlobalValues.GameValues.PlayerData.ActionTimeNow+1;
        }
        GlobalFuncs.SystemMsgAddWords("玩家選擇了" + "[" + GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].Lang_Name + "](會消耗"+ GlobalValues.GameValues.PlayerData.LeftActionTime + "點的時間)");
        // The event comes from ThisTurnAdventureAVGIDList at the same button index, so that list
        // must line up with AdventureDataArr for this turn.
        GlobalValues.GameValues.NowExecuteAVGData = Array.Find(GlobalValues.GameValues.AVGDataArr, x => x.ID == GlobalValues.GameValues.PlayerData.ThisTurnAdventureAVGIDList[GlobalValues.GameValues.AdventureBtnIndex]);
        if (GlobalValues.GameValues.NowExecuteAVGData == null)
        {
            string tmpError = "沒有AVG可執行,請檢查AVGData.xlsx中觸發條件為外出裡有無和外出地點ID為"+ GlobalValues.GameValues.AdventureDataArr[GlobalValues.GameValues.AdventureBtnIndex].ID+"的相關觸發條件";
            Debug.LogError(tmpError);
            GlobalFuncs.SystemMsgAddWords("<i><color='#ff0000'>*****Error*****\n" + tmpError + "\n*****Error *****</color></i> ");
            // Without an event nothing is played and no time callback is set, so the flow stops
            // here after logging.
            return;
        }
       
        action = (Transform tra) =>
        {
            //如果遊戲沒有結束 第二天會開啟時間行動等行為 遊戲結束就不做
            if (!GlobalValues.GameValues.isGameOver)
            {
                // TimeNow must be one of ACTION_TIME_STATE_ARR at this point. Its index there
                // selects the matching animeTimeStateArr entry, and an index of -1 would be out of
                // range.
                stateController.TimeStateNow = stateController.animeTimeStateArr[Array.IndexOf<int>(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
                stateController.HandleTimeEvent();
                GlobalFuncs.ReturnMainPanel();
            }
            

        };
        GlobalFuncs.SystemMsgAddWords("AVG ID[" + GlobalValues.GameValues.NowExecuteAVGData.ID + "]\n");
        AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, action, "外出的AVG:\n", true);

    }
    #region TimeState AVGList func
    /// <summary>
    /// Plays the event already stored in NowExecuteAVGData for a time step and hands control back
    /// to the time-state flow when the conversation ends. The caller must set NowExecuteAVGData
    /// first.
    /// </summary>
    public void TimeStateAVGExecute(TimeStateEventFlowHandle handle,StateController this_controller) {
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        action = (Transform tra) =>
        {
            // An ending story ends the game, so the day does not go on after it.
            if (!GlobalValues.GameValues.isGameOver)
            {
                EndTimeStateAVG(handle,this_controller);
            }
        };
        // TimeNow is 1-based, so TimeNow 1 reads TIME_SATE_NAME_ARR[0] for the label.
        AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, action, "時間推進的AVG-" + GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[GlobalValues.GameValues.PlayerData.TimeNow -1]+":\n",true);
    }
    /// <summary>
    /// Resumes the shared time-state flow through the given handle.
    /// </summary>
    public void EndTimeStateAVG(TimeStateEventFlowHandle handle,StateController this_controller) {
        handle.CommonTimeStateAVGFlowHandle(this_controller);
    }
    #endregion
    #region action end Handle
    /// <summary>
    /// At the end of an action's time, outside an outing: looks for an event and runs
    /// PlayerActionFinished with the time advance as its callback, after the event's conversation
    /// if one plays. During an outing, the check and PlayerActionFinished are skipped and time
    /// advances at once.
    /// </summary>
    public void ActionTimeEndAVGExecute(TimeStateEventFlowHandle handle, StateController this_controller) {
        if (GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            GlobalFuncs.SystemMsgAddWords("正在執行檢查行動最後的AVG的事件是否會發生");
            GlobalValues.GameValues.NowExecuteAVGData = CheckAndGetAVGEvent();
            if (GlobalValues.GameValues.NowExecuteAVGData != null)
            {
                GlobalFuncs.SystemMsgAddWords("行動最後的AVG事件發生ing\n[" + GlobalValues.GameValues.NowExecuteAVGData.ID + "]");
                action = (Transform tra) =>
                {
                    // Created inside the conversation-end callback, so the action wrap-up starts
                    // only after the event has finished.
                    new PlayerActionFinished(() =>
                      {
                          endActionTimeEndAVGExecute(handle, this_controller);
                      });                    
                };
                AVGExecute(GlobalValues.GameValues.NowExecuteAVGData, action, "行動狀態完成後的AVG:\n",true);

            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("行動最後的AVG事件沒有發生");
                new PlayerActionFinished(() =>
                {
                    endActionTimeEndAVGExecute(handle, this_controller);
                });
            }
        }
        //如果是外出狀態則跳過檢查
        else {
            GlobalFuncs.SystemMsgAddWords("因為目前是外出所以現在跳過執行檢查行動最後的AVG的事件是否會發生");
            endActionTimeEndAVGExecute(handle, this_controller);
        }

    }
    /// <summary>
    /// Moves to the next time state; both branches run the same steps.
    /// </summary>
    private void endActionTimeEndAVGExecute(TimeStateEventFlowHandle handle,StateController this_controller) {
        if (GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE)
        {
            // TimeNow is incremented before indexing, so the new state is read: going from TimeNow
            // 2 to 3 reads flowTimeStateArr[2]. flowTimeStateArr must therefore have at least
            // TimeNow entries.
            GlobalValues.GameValues.PlayerData.TimeNow++;
            GlobalValues.GameValues.PlayerData.ActionTimeNow++;

            GlobalFuncs.ShowAllPlayerData();
            this_controller.TimeStateNow = this_controller.flowTimeStateArr[GlobalValues.GameValues.PlayerData.TimeNow -1];
            this_controller.HandleTimeEvent();

            
        }
        else
        {
            GlobalValues.GameValues.PlayerData.TimeNow++;
            GlobalValues.GameValues.PlayerData.ActionTimeNow++;

            GlobalFuncs.ShowAllPlayerData();
            this_controller.TimeStateNow = this_controller.flowTimeStateArr[GlobalValues.GameValues.PlayerData.TimeNow -1];
            this_controller.HandleTimeEvent();
        }
    }
    #endregion
}
