/*
 * Runs the time-slot flow for a StateController. Each handler either prepares the UI for the
 * player's turn or picks the next state from the controller's state arrays, assigns TimeStateNow
 * and calls HandleTimeEvent, so control moves from state to state through nested calls.
 * PlayerData.TimeNow is a 1-based slot number that indexes the name arrays at TimeNow - 1.
 * LeftActionTime decides between action and result states. Once TimeNow passes the last slot, the
 * day rolls over to slot 1. Job checks, animations and AVG events are delegated to this handle's
 * own helper instances.
 */
using System;
using System.Linq;

public class TimeStateEventFlowHandle
{
    /// <summary>
    /// Built once per handle in the constructor. Because TimeStateParent creates a handle per state
    /// object, each state holds its own set of helpers.
    /// </summary>
    JobExecute jobsExecute;
    TimeAnimeManager timeAnimeManager;
    AVGManager avgManager;





    public TimeStateEventFlowHandle()
    {
        jobsExecute = new JobExecute();
        timeAnimeManager = new TimeAnimeManager();
        avgManager = new AVGManager();
    }


    /// <summary>
    /// ActionTime State處理方法。
    /// </summary>
    /// <param name="this_controller"></param>
    public void ActionTimeHandle(StateController this_controller)
    {
        //預設玩家沒做出任何選擇
        GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;

        //引擎:顯示目前時間
        GlobalFuncs.SystemMsgAddWords("此時是第" + GlobalValues.GameValues.PlayerData.Turns + "回,星期" + GlobalValues.GameValues.PlayerData.Week + "的" + GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[(GlobalValues.GameValues.PlayerData.TimeNow - 1)] + "狀態", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalFuncs.SystemMsgAddWords("<color='#EC8516'>玩家目前的選擇從此開始</color>", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        //開始計畫前置
        GlobalValues.GameValues.isCouldRightClick = true;


        //退出游標隱藏
        GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.BtnSetting].GetComponentInChildren<UnityEngine.UI.Toggle>().interactable = true;


        GlobalFuncs.CheckJobBtn();


        // A null result means there is no talk for the ActionTimeEnd type, and nothing runs.
        AinoTalkData AinoData = GlobalValues.GameValues.AinoAction.CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM.ActionTimeEnd);
        if (AinoData != null)
        {
            // The first talk is replaced by tutorial "1000000" until that ID is in
            // HasTutorialList. Any other talk, or the first one after that tutorial, runs
            // directly.
            if (AinoData.ID == GlobalValues.ROBOTACTION_PARAMETER.FIRST_AINOTALK_ID
                && GlobalValues.GameValues.PlayerData.HasTutorialList.Contains("1000000") == false)
            {
                GlobalValues.GameValues.TutorialObj.Execute("1000000");
            }
            else
            {
                GlobalValues.GameValues.AinoAction.ExecuteAinoTalk(AinoData, false);
            }
        }


        // The tip object's visibility follows CheckAdventureAVG(false).
        GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.MenuBtnTip].SetActive(GlobalFuncs.CheckAdventureAVG(false));


    }


    /// <summary>
    /// TimeAnime State處理方法。
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAnimeHandle(StateController this_controller)
    {
        // TimeNow is 1-based, so slot 1 reads TIME_SATE_NAME_ARR[0].
        GlobalFuncs.SystemMsgAddWords("開始要啟動" + GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[(GlobalValues.GameValues.PlayerData.TimeNow - 1)] + "時間的動畫", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);


        //實習工作新增
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB)
        {
            // Only a job computes its outcome before the animation, storing it in
            // IsThisPlayerJobGood. The other actions only log, and unlisted ones log nothing.
            GlobalFuncs.SystemMsgAddWords("處理實習工作的動畫:", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            //玩家做出的此時間計畫獲得結果
            GlobalValues.GameValues.IsThisPlayerJobGood = jobsExecute.JobResultCheck();
        }
        else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.EQUIPEMNT)
        {
            GlobalFuncs.SystemMsgAddWords("處理裝備的動畫:", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
        {
            GlobalFuncs.SystemMsgAddWords("處理開發裝備的動畫:", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.SHOP)
        {
            GlobalFuncs.SystemMsgAddWords("處理商店的動畫:", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }


        // The animation runs for every action, with this handle passed along so the manager can
        // call back into it.
        timeAnimeManager.TimeStateAnimeExecute(this, this_controller);
    }
    /// <summary>
    /// TimeAnimeResult State處理方法。
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAnimeResultHandle(StateController this_controller)
    {
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)
        {
            // Equipment and materials are reset only for inventions, before the result step runs.
            GlobalFuncs.ResetAinoEQAndMaterial();
        }

        timeAnimeManager.TimeStateAnimeResult(this, this_controller);
    }




    /// <summary>
    /// AVGTimeHandle 狀態Class中的處理方法。
    /// </summary>
    /// <param name="this_controller"></param>
    public void CheckAVGTimeHandle(StateController this_controller)
    {
        //Newbee debuff計時+AVG
        if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown != -1
             && GlobalValues.GameValues.PlayerData.TimeNow == 1)
        {
            // A countdown of -1 means inactive. Otherwise it drops once per day at slot 1, so a
            // countdown of 2 reaches 0 on the second day.
            GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown -= 1;
        }

        // Checked after the decrement, so game over starts on the same slot-1 pass where the
        // countdown hits 0.
        if (GlobalValues.GameValues.PlayerData.DebuffGameOverCountdown == 0
            && GlobalValues.GameValues.PlayerData.TimeNow == 1)
        {
            GlobalFuncs.SystemMsgAddWords("Debuff GameOver", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.WARNNING);

            GlobalValues.GameValues.IsInAVG = true;
            GlobalValues.GameValues.IsInAinoTalk = false;

            PixelCrushers.DialogueSystem.DialogueManager.dialogueUI = GlobalValues.GameObjs.AVGPanelObjsDict[GlobalValues.GameObjs.AVGPanelObjsDict_ENUM.StandStandardDialogueUI].GetComponent<PixelCrushers.DialogueSystem.StandardDialogueUI>();
            // The game-over conversation is looked up by the string form of GAMEOVER_AVG_ID.
            PixelCrushers.DialogueSystem.DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[GlobalValues.DEBUFF_PARAMETER.GAMEOVER_AVG_ID.ToString()]);

            // Removing every end listener keeps any previously registered end handler from running
            // when this conversation ends.
            GlobalValues.GameObjs.DialogueSystemObj.GetComponent<PixelCrushers.DialogueSystem.DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();

            // Returns without assigning a new state, so the time flow stops here.
            return;
        }



        //Newbee結束檢查外出計畫 不檢查外出AVG(有外出長短計畫差一天) 假日不檢查外出AVG
        //Common 不是外出的日期(Adventure日期 [深夜,隔日早上]) 不是7 都能檢查

        if (GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE
                || GlobalValues.GameValues.PlayerData.TimeNow == 1
                || GlobalValues.GameValues.PlayerData.TimeNow == 7)
        {

            // At slot 7 the current action is cleared to NOTHING before the AVG check.
            if (GlobalValues.GameValues.PlayerData.TimeNow == 7)
            {
                GlobalValues.GameValues.PlayerActionNow = GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.NOTHING;
            }




            GlobalFuncs.SystemMsgAddWords(
            "目前是" +
            GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[(GlobalValues.GameValues.PlayerData.TimeNow - 1)] +
            "時間推進會有的檢查AVG狀態[早上,下午茶,深夜]",
            GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            GlobalValues.GameValues.NowExecuteAVGData = AVGManager.CheckAndGetAVGEvent();


            // The AVG state is chosen by TimeNow's position in CHECK_AVG_TIME_STATE_ARR. If that
            // array held {1, 4, 7}, TimeNow 4 would select AVGTimeStateArr[1].
            if (GlobalValues.GameValues.NowExecuteAVGData != null)
            {
                //共用狀態
                this_controller.TimeStateNow = this_controller.AVGTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
                this_controller.HandleTimeEvent();
            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("沒有觸發" + GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[(GlobalValues.GameValues.PlayerData.TimeNow - 1)] + "AVG",
                   GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                // With no AVG triggered, time advances through the common AVG flow.
                this.CommonTimeStateAVGFlowHandle(this_controller);
            }
        }
        else
        {
            // During an adventure, and outside slots 1 and 7, the AVG check is skipped and time
            // advances directly.
            GlobalFuncs.SystemMsgAddWords("因為目前是外出所以現在跳過時間推進的AVG檢查狀態", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            this.CommonTimeStateAVGFlowHandle(this_controller);
        }


    }



    /// <summary>
    /// TimeAVG State處理方法。
    /// </summary>
    /// <param name="this_controller"></param>
    public void TimeAVGHandle(StateController this_controller)
    {
        GlobalFuncs.SystemMsgAddWords(GlobalValues.TimeStateValues.TIME_SATE_NAME_ARR[(GlobalValues.GameValues.PlayerData.TimeNow - 1)] + "AVG事件ing", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        // The AVG manager receives this handle and the controller to continue the flow.
        avgManager.TimeStateAVGExecute(this, this_controller);
    }




    /// <summary>
    /// Common State AVG以外的狀態
    /// </summary>
    /// <param name="this_controller"></param>
    public void CommonFlowHandle(StateController this_controller)
    {
        // Each branch either hands off and breaks or logs. If TimeNow is in neither array, the
        // error is logged and the loop ends.
        while (true)
        {
            if (GlobalValues.GameValues.PlayerData.LeftActionTime <= 0)
            {
                // With no action time left, the result state is taken first, before any AVG check.
                // It is picked by TimeNow's position in ACTION_TIME_STATE_ARR, so TimeNow must be
                // in that array here.
                this_controller.TimeStateNow = this_controller.animeResultTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
                this_controller.HandleTimeEvent();
                break;
            }
            else
            {
                if (GlobalValues.TimeStateValues.CHECK_AVG_TIME_STATE_ARR.Contains(GlobalValues.GameValues.PlayerData.TimeNow))
                {
                    // flowTimeStateArr is indexed directly by slot, TimeNow - 1, unlike the action
                    // arrays, which are indexed by position.
                    this_controller.TimeStateNow = this_controller.flowTimeStateArr[(GlobalValues.GameValues.PlayerData.TimeNow - 1)];
                    this_controller.HandleTimeEvent();
                    break;
                }
                else
                {
                    if (GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Contains(GlobalValues.GameValues.PlayerData.TimeNow))
                    {
                        // If TimeNow is the second entry of ACTION_TIME_STATE_ARR,
                        // animeTimeStateArr[1] is chosen.
                        this_controller.TimeStateNow = this_controller.animeTimeStateArr[Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
                        this_controller.HandleTimeEvent();
                        break;
                    }
                    else
                    {
                        // Logs the error and refreshes player data, but assigns no next state.
                        UnityEngine.Debug.LogError("GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR not contains " + GlobalValues.GameValues.PlayerData.TimeNow);
                        GlobalFuncs.ShowAllPlayerData();
                        break;
                    }
                }
            }
        }//while end

    }
    /// <summary>
    /// Common State AVG 狀態
    /// </summary>
    /// <param name="this_controller"></param>
    public void CommonTimeStateAVGFlowHandle(StateController this_controller)
    {
        if (GlobalValues.GameValues.PlayerData.LeftActionTime <= 0)
        {
            // Time advances here only when no action time is left. The else branch advances it
            // otherwise.
            GlobalValues.GameValues.PlayerData.TimeNow++;

            // If TIME_STATE_CLASS_NAME_ARR has length N, advancing to N rolls the day over, so the
            // last slot reached here is N - 1.
            if (GlobalValues.GameValues.PlayerData.TimeNow < GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length)
            {
                this_controller.TimeStateNow = this_controller.flowTimeStateArr[(GlobalValues.GameValues.PlayerData.TimeNow - 1)];
                this_controller.HandleTimeEvent();
            }
            else
            {
                #region 換日的動畫&狀態

                GlobalFuncs.SystemMsgAddWords("深夜換早上動畫", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                //切換圖check
                //WakeUP早上
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(2).GetComponentInChildren<Doozy.Engine.UI.UIView>().Hide(false);
                // The background child at index 2 is hidden with an animation, while the one at
                // index 1 is hidden instantly.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(1).GetComponentInChildren<Doozy.Engine.UI.UIView>().InstantHide();

                //切換圖FX
                //WakeUP早上
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(true);
                // Only FX child 0 stays active for the morning.
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
                GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);




                //狀態為真 是上班
                //狀態為假 是外出
                UnityEngine.GameObject workOff_OR_workTime = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.GetChild(1).gameObject;
                // The animated hide is used only when the object is visible in the hierarchy.
                // Otherwise the hide is instant.
                if (workOff_OR_workTime.activeInHierarchy == true)
                {
                    workOff_OR_workTime.GetComponentInChildren<Doozy.Engine.UI.UIView>().Hide(false);
                }
                else
                {
                    workOff_OR_workTime.GetComponentInChildren<Doozy.Engine.UI.UIView>().InstantHide();
                }




                //換日時刻
                this_controller.TimeStateNow = this_controller.flowTimeStateArr[0];

                // The first flow state is only assigned above, and nothing in this branch calls
                // HandleTimeEvent. The day resets to slot 1 and adds a turn while AssessmentDay
                // counts down. LeftActionTime is not changed here.
                GlobalValues.GameValues.PlayerData.ActionTimeNow = 1;
                GlobalValues.GameValues.PlayerData.TimeNow = 1;
                GlobalValues.GameValues.PlayerData.Turns += 1;
                GlobalValues.GameValues.PlayerData.AssessmentDay -= 1;

                // Loops over ActionTime1 through ActionTime4 by enum name, so Enum.Parse throws if
                // any of those names is missing from MainPanelObjsDict_ENUM.
                for (int i = 1; i <= 4; i++)
                {
                    var view = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime" + i)].GetComponent<Doozy.Engine.UI.UIView>();
                    view.StopLoopAnimation();
                    view.LoopBehavior.Animation.Fade.Enabled = false;
                    view.Hide();
                }



                UnityEngine.Events.UnityAction trigger = new UnityEngine.Events.UnityAction(() =>
                {

                    // Reads the first two characters of Month and Day as single digits. Month "09"
                    // gives m1 = 0 and m2 = 9. Shorter or non-digit strings throw.
                    int m1 = int.Parse(GlobalValues.GameValues.Month[0].ToString());
                    int m2 = int.Parse(GlobalValues.GameValues.Month[1].ToString());
                    int d1 = int.Parse(GlobalValues.GameValues.Day[0].ToString());
                    int d2 = int.Parse(GlobalValues.GameValues.Day[1].ToString());
                    GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(0).gameObject, m1);
                    GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnMonth].transform.GetChild(1).gameObject, m2);
                    GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(0).gameObject, d1);
                    GlobalFuncs.NumberChange(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnDay].transform.GetChild(1).gameObject, d2);

                });
                GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(true);
                GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<Doozy.Engine.UI.UIView>().Show(false);
                // Coroutines already on the panel are stopped before the one that runs trigger
                // with 1f is started.
                GlobalFuncs.StopMyAllCoroutine(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel]);
                GlobalFuncs.RunMyCoroutine(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel], trigger, 1f);

                #endregion
            }

        }
        else
        {

            // With action time left, the slot simply advances without any day rollover, and
            // CommonFlowHandle picks the next state.
            GlobalValues.GameValues.PlayerData.TimeNow += 1;
            this.CommonFlowHandle(this_controller);
        }

        // Runs after either branch, after the nested HandleTimeEvent calls return.
        GlobalFuncs.ShowAllPlayerData();

    }










    /// <summary>
    /// ActionTimeEnd State 最後檢查是否有AVG事件 含共用跟兩個狀態
    /// </summary>
    /// <param name="this_controller"></param>
    public void ActionTimeEndAVGHandle(StateController this_controller)
    {
        // Delegates the final ActionTimeEnd AVG check to the AVG manager.
        avgManager.ActionTimeEndAVGExecute(this, this_controller);
    }
}
