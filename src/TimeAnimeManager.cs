/*
 * Plays the animation for the player's current action slot and then advances the day's time state.
 * TimeStateAnimeExecute shows the slot background, and for JOB and INVENTION it picks a result
 * trigger, clip, sound and caption. It then stores endTimeAnime in GlobalFuncs.TimeAnimeEndHandle,
 * so time moves on only when that handler is invoked, while ADVENTURE calls endTimeAnime at once.
 * endTimeAnime spends one action, swaps backgrounds for later slots, moves to the next slot if any
 * remain and hands control to handle.CommonFlowHandle. TimeStateAnimeResult closes the action
 * panel and picks the controller's next time state.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Doozy.Engine.UI;
using UnityEngine.UI;
using UnityEngine.Events;

public class TimeAnimeManager {
    UnityAction action;
    
    public void TimeStateAnimeExecute(TimeStateEventFlowHandle handle, StateController this_controller){
        //show panel and background 
        UIView ActionTimeNow_backGroundNow_uiview = GlobalValues.GameObjs.MainPanelObjsDict[(GlobalValues.GameObjs.MainPanelObjsDict_ENUM)System.Enum.Parse(typeof(GlobalValues.GameObjs.MainPanelObjsDict_ENUM), "ActionTime"+GlobalValues.GameValues.PlayerData.ActionTimeNow)].GetComponent<UIView>();
        // The background view is found by building the enum name "ActionTime" plus ActionTimeNow,
        // so slot 2 gives ActionTime2. A slot with no such member makes Enum.Parse throw.
        ActionTimeNow_backGroundNow_uiview.Show(false);
        //下面前兩行設隱藏只會到此場景timestatengine結束為止，但下次進入遊戲時，資料存在，故淡出動畫會作用，所以如果不希望有淡出動畫，要麼在main menu的hide等等做班，要嘛可以這樣做
        ActionTimeNow_backGroundNow_uiview.StopLoopAnimation();
        ActionTimeNow_backGroundNow_uiview.LoopBehavior.Animation.Fade.Enabled=false;
        //特殊/一般動畫
        if(GlobalValues.GameValues.PlayerActionNow != GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.ADVENTURE){
            
            // Any action other than ADVENTURE opens the time action panel, including ones that
            // neither branch below handles.
            GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(true);
            if(GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB){
                //事件results
                if(GlobalValues.GameValues.PlayerData.LeftActionTime>1){
                    // More than one action left means this is not the last slot, so no overall
                    // result is shown yet.
                    GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("Nothing");
                }else{
                    // On the last slot, AllGood needs both this job and all jobs good, and AllBad
                    // needs both this job and all jobs bad. Any other mix plays Nothing.
                    if(GlobalValues.GameValues.IsThisPlayerJobGood && GlobalValues.GameValues.PlayerJobAllGood){
                        GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("AllGood");
                    }else if(!GlobalValues.GameValues.IsThisPlayerJobGood && GlobalValues.GameValues.PlayerJobAllBad){
                        GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("AllBad");
                    }else{
                        GlobalValues.GameValues.TimeAnimeAnime.SetTrigger("Nothing");
                    }
                }
                //Job Play

                if(GlobalValues.GameValues.IsThisPlayerJobGood){
                    //if job good play this sound, bad to other sound
                    GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().Kind="Sound";
                    GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().AudioName="Sound_Normal";
                    // The clip name joins the job's ID with the outcome: ID 3 gives "Job_3_Good",
                    // played on layer 0.
                    GlobalValues.GameValues.TimeAnimeAnime.Play("Job_" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID +"_"+ "Good",0);
                    // The caption is the JobGood text for the current language followed by the
                    // money earned, coloured.
                    GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText]
                        ,GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                        .GetFieldTextForLanguage("JobGood", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))+
                        "<color=#c770ff>"+GlobalValues.GameValues.thisGotMoney.ToString()+"</color>");
                }else{
                    // Both branches set the same Kind and AudioName; only the clip and caption
                    // differ.
                    GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().Kind="Sound";
                    GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().AudioName="Sound_Normal";
                    GlobalValues.GameValues.TimeAnimeAnime.Play("Job_" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID +"_"+ "Bad",0);                

                    // The bad caption shows the negation of JOB_FAIL_ADD_BUG.
                    GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText]
                        ,GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                        .GetFieldTextForLanguage("JobBad", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE))+
                        "<color=#c770ff>"+-GlobalValues.JOB_PARAMETER.JOB_FAIL_ADD_BUG+"</color>");
                }
            }else if(GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION){
                // Invention has no good or bad split: it shows a fixed Inventing caption and plays
                // Invention_Act.
                GlobalFuncs.SetText(GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText]
                        ,GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                        .GetFieldTextForLanguage("Inventing", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)));
                GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().Kind="Sound";
                GlobalValues.GameObjs.TimeAnimeDict[GlobalValues.GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().AudioName="Sound_Normal";
                GlobalValues.GameValues.TimeAnimeAnime.Play("Invention_Act",0);                
            }
            //robot general animation part
            if(GlobalValues.GameValues.TimeAnimeUiview.IsHidden){
                // The shared time animation view is shown only when it is hidden.
                GlobalValues.GameValues.TimeAnimeUiview.Show(false);
            }

            // The closure captures handle and this_controller, so whatever later invokes
            // TimeAnimeEndHandle resumes this same flow. Until then, endTimeAnime does not run for
            // non-adventure actions.
            GlobalFuncs.TimeAnimeEndHandle = () => endTimeAnime(handle, this_controller);
        }else{
            // No animation plays here, so the action is used up immediately.
            endTimeAnime(handle, this_controller);//adventure 找開始是多繞畫面...
        }
    }

    public void TimeStateAnimeResult(TimeStateEventFlowHandle handle, StateController this_controller){
        // The panel is turned off before the next state is chosen.
        GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
        endTimeAnimeResult(handle, this_controller);
    }




    public void endTimeAnimeResult(TimeStateEventFlowHandle handle, StateController this_controller){
        
        // ACTION_TIME_STATE_ARR and ActionTimeEndAVGStateArr are read as parallel arrays: the
        // position of TimeNow in the first picks the state from the second, so TimeNow must be one
        // of its values.
        this_controller.TimeStateNow = this_controller.ActionTimeEndAVGStateArr[System.Array.IndexOf(GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR, GlobalValues.GameValues.PlayerData.TimeNow)];
        // HandleTimeEvent then runs with the newly set TimeStateNow.
        this_controller.HandleTimeEvent();
    }
    public void endTimeAnime(TimeStateEventFlowHandle handle, StateController this_controller){
        //方法可按照時間順次排下去
        
        //cal time
        GlobalValues.GameValues.PlayerData.LeftActionTime --;
        // LeftActionTime has already been decremented, but the background check uses the slot
        // number from before it is advanced below.
        if(GlobalValues.GameValues.PlayerData.ActionTimeNow == 2){
            // Slot 2 shows the second main background and leaves only the second FX child active.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(1).GetComponentInChildren<UIView>().Show(false);//目前固定起始show設定，之後如果有需要根據awake active false與否決定
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(true);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(false);
        }else if(GlobalValues.GameValues.PlayerData.ActionTimeNow == 3){
            // Slot 3 shows the third background and only the third FX child, and it shows the
            // second adventure background, animated if it is active in the hierarchy and shown
            // instantly otherwise.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main].transform.GetChild(2).GetComponentInChildren<UIView>().Show(false);//目前固定起始show設定，之後如果有需要根據awake active false與否決定
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(0).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(1).gameObject.SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Group_BG_Main_FX].transform.GetChild(2).gameObject.SetActive(true);

            GameObject BGGO = GlobalValues.GameObjs.AdventurePanelObjsDict[GlobalValues.GameObjs.AdventurePanelObjsDict_ENUM.BG].transform.GetChild(1).gameObject;
            UIView BGUiComponent = BGGO.GetComponentInChildren<UIView>();
            if(BGGO.activeInHierarchy){
                BGUiComponent.Show(false);
            }else{
                BGUiComponent.InstantShow();
            }   
        }

    
        // Starting at slot 1 with 3 actions left, three calls leave 2, 1 and 0, moving the slot to
        // 2 and then 3. The last call leaves TimeNow and ActionTimeNow unchanged.
        if(GlobalValues.GameValues.PlayerData.LeftActionTime>0){
            //進入下一個行動(處理進入之時)
            GlobalValues.GameValues.PlayerData.TimeNow++;
            GlobalValues.GameValues.PlayerData.ActionTimeNow++;
        }
            // Player data is redrawn before CommonFlowHandle continues the flow.
            GlobalFuncs.ShowAllPlayerData();
        handle.CommonFlowHandle(this_controller);
    }
}
