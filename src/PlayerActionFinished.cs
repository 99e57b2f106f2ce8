/*
 * The constructor applies the outcome of the player's finished action to the GlobalValues game
 * state. For JOB it adjusts the job money for the all-bad case and for debuffs, adds it to the
 * player's money and resets the job flags. For INVENTION it adds a quality-based assessment and
 * counts the invention. Then it hides the time animation panel, returns to the main panel and
 * refreshes player data. Unless the game is over, it shows a result message with three callbacks:
 * confirm runs finishedAction, close hides the message, and loop applies any stability loss rolled
 * earlier.
 */
using System;
using UnityEngine;

public class PlayerActionFinished
{
    public PlayerActionFinished(UnityEngine.Events.UnityAction finishedAction)
    {
        // Stays empty for any action other than JOB or INVENTION, so the result message is then
        // shown with no text.
        string MainMsg = "";
        // Set only by the debuff roll below and read later inside loop_trigger, so the Bugs
        // reduction waits until the message callback runs.
        bool isBugsDown = false;


        //結算金錢/獲得發明的資訊
        if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.JOB)
        {
            string JobBonusMsg = "";

            // The all-bad case is tested first, so it wins if both flags are true. It replaces the
            // accumulated money with AllBadMoney. The all-good branch below only adds a bonus line
            // and never changes the amount.
            if (GlobalValues.GameValues.PlayerJobAllBad == true)
            {
                GlobalValues.GameValues.GotJobMoneyNow = GlobalValues.GameValues.AllBadMoney;
                GlobalFuncs.SystemMsgAddWords("實習工作動畫結束,結果狀態\n:全部失敗獲得一份工作的" + GlobalValues.JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY + "%,\n也就是獲得金錢:" + GlobalValues.GameValues.GotJobMoneyNow, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }
            else if ((GlobalValues.GameValues.PlayerJobAllGood == true) && (GlobalValues.GameValues.AllGoodBonusMoney != 0))
            {
                // The bonus line is added only when AllGoodBonusMoney is nonzero. Otherwise an
                // all-good job falls through to the plain total log below.
                JobBonusMsg += string.Format(GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                    .GetFieldTextForLanguage(
                    "JobBonus",
                    GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                    ), "<color=#c770ff>" + GlobalValues.GameValues.AllGoodBonusMoney + "</color>\n");
            }
            else
            {
                GlobalFuncs.SystemMsgAddWords("總共獲得了" + GlobalValues.GameValues.GotJobMoneyNow + "金錢", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            }


            //Debuff部份的金額與穩定值
            //降低的金額
            if (GlobalValues.GameValues.PlayerData.HasDebuffList.Contains(1) == true)
            {
                // Debuff 1 scales whatever amount the branches above left, including the all-bad
                // amount. Example: 125 money at a rate of 0.5 gives 62.5, which Math.Round's
                // default half-to-even rounding turns into 62.
                GlobalValues.GameValues.GotJobMoneyNow = (int)Math.Round(((float)GlobalValues.GameValues.GotJobMoneyNow * GlobalValues.DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE));
                GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以全部金額下降[搞丟?]:\n全部獲得金額X" + GlobalValues.DEBUFF_PARAMETER.JOB_MONEY_LOST_RATE + "=" + GlobalValues.GameValues.GotJobMoneyNow, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                JobBonusMsg += "<color=red>" +
                    GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                    .GetFieldTextForLanguage(
                    "JobResultDebuff_0",
                    GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                    ) +
                    "</color>\n";
            }

            //降低穩定值
            if (GlobalValues.GameValues.PlayerData.HasDebuffList.Contains(3) == true)
            {
                GlobalFuncs.SystemMsgAddWords("機器人因為不穩定所以有機率降低穩定值,機率是:" + GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                // Range(0f, 1f) can return both ends and the test uses <=, so a rate of 1 always
                // triggers.
                if (UnityEngine.Random.Range(0f, 1f) <= GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG_RATE)
                {
                    isBugsDown = true;
                    // The Bugs value logged here is the value before the reduction, which has not
                    // been applied yet.
                    GlobalFuncs.SystemMsgAddWords("機器人中了機率陷入減少穩定值的狀況,穩定值目前" + GlobalValues.GameValues.PlayerData.Bugs + "(-" + GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG + ")", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                    JobBonusMsg += "<color=red>" +
                        GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                        .GetFieldTextForLanguage(
                        "JobResultDebuff_1",
                        GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                        ) +
                        "</color>\n";
                }
                else
                {
                    GlobalFuncs.SystemMsgAddWords("機器人未減少穩定值", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                }
            }

            //寫入玩家金錢資料
            GlobalValues.GameValues.PlayerData.EarnedMoney += GlobalValues.GameValues.GotJobMoneyNow;
            // Money is credited after all debuff scaling, so the logged total already includes the
            // reduction.
            GlobalValues.GameValues.PlayerData.Money += GlobalValues.GameValues.GotJobMoneyNow;
            GlobalFuncs.SystemMsgAddWords("[工作完畢]\n目前金錢:" + GlobalValues.GameValues.PlayerData.Money, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            //主訊息更新
            MainMsg =
                JobBonusMsg +
                GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                .GetFieldTextForLanguage(
                 "JobFinished",
                 GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                 ) +
                "<color=#c770ff>" + GlobalValues.GameValues.GotJobMoneyNow + "</color>";

            //資料抹除
            GlobalValues.GameValues.PlayerJobAllGood = true;
            // Both flags go back to true and the amount to zero only after MainMsg has captured
            // the amount, so the message still shows the earned money.
            GlobalValues.GameValues.PlayerJobAllBad = true;
            GlobalValues.GameValues.GotJobMoneyNow = 0;
        }
        else if (GlobalValues.GameValues.PlayerActionNow == GlobalValues.GAME_PARAMETER.PlayerAction_ENUM.INVENTION)//開發完成
        {
            // The name key is the equipment ID plus "_name", looked up in the current language.
            string InventionResultEquipmentName = GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()]
                   .GetFieldTextForLanguage(
                   GlobalValues.GameValues.InventionResultEquipment.ID + "_name",
                   GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                   );

            // Stays 0 if the lookup below throws, so the message then reports a zero assessment.
            int InventionResultEquipmentQuality_1 = 0;



            try
            {//增加底蘊
                // Quality is used as an index. Quality 2 adds INVENTION_FINISH_ASSESSMENT[2] to
                // Assessment. An out-of-range index is caught below, and Assessment stays
                // unchanged.
                InventionResultEquipmentQuality_1 = GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT[GlobalValues.GameValues.InventionResultEquipment.Quality];
                GlobalValues.GameValues.PlayerData.Assessment += InventionResultEquipmentQuality_1;
            }
            catch (Exception e)
            {
                string debugMsg = e.ToString() +
                    "\n武器ID為[" + GlobalValues.GameValues.InventionResultEquipment.ID + "]" +
                    "的Quality數值[" + GlobalValues.GameValues.InventionResultEquipment.Quality + "]超過了" +
                    "EQUIPMENT_PARAMETER" +
                    ". INVENTION_FINISH_ASSESSMENT" +
                    "陣列長度(或不存在):" +
                    GlobalValues.EQUIPMENT_PARAMETER.INVENTION_FINISH_ASSESSMENT.Length;

                GlobalFuncs.SystemMsgAddWords(debugMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                UnityEngine.Debug.LogError(debugMsg);
            }




            string InventionResultEquipmentQuality_2 =
                string.Format(
                GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                .GetFieldTextForLanguage(
                 "Invent_Finish_Assessment",
                 GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
                 "<color=#c770ff>" + InventionResultEquipmentQuality_1 + "</color>"
                );

            GlobalFuncs.SystemMsgAddWords("開發完成\n" +
                "您獲得了[" + InventionResultEquipmentName + "]\n" +
                "" + InventionResultEquipmentQuality_2, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            MainMsg =
                GlobalValues.GameObjs.TextTableResLoadDic["ResultMessage".ToLower()]
                .GetFieldTextForLanguage(
                 "InventionFinished",
                 GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)
                 ) +
                "\n<color=#c770ff>" + InventionResultEquipmentName + "</color>\n" +
                InventionResultEquipmentQuality_2;

            // The count goes up even when the assessment lookup failed.
            GlobalValues.GameValues.PlayerData.InventionTime++;

        }



        //停止TimeAnimePanel動畫
        if (GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].activeSelf == true)
        {
            // The panel is hidden with an animation, and the OnFinished action deactivates it once
            // the hide ends. The deactivation runs only if the panel was active.
            GlobalValues.GameValues.TimeAnimeUiview.Hide(false);
            GlobalValues.GameValues.TimeAnimeUiview.HideBehavior.OnFinished.Action = (GameObject obj) =>
            {
                GlobalValues.GameObjs.AnimePanelObjsDict[GlobalValues.GameObjs.AnimePanelObjsDict_ENUM.TimeActionPanel].SetActive(false);
            };
        }

        //引擎:返回MainPanel
        GlobalFuncs.ReturnMainPanel();
        //引擎:顯示玩家身上資訊
        GlobalFuncs.ShowAllPlayerData();




        //計畫結束 呼叫ActionTimeEndAVG檢查是否有觸發的AVG (方式改為使用MainMessage傳入)
        UnityEngine.Events.UnityAction confirm_trigger = new UnityEngine.Events.UnityAction(() =>
        { finishedAction(); }
        );


        // Closing only deactivates the result message object. It does not call finishedAction.
        UnityEngine.Events.UnityAction close_trigger = new UnityEngine.Events.UnityAction(() =>
        {
            GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage].SetActive(false);
        }
        );


        // Carries the stability loss decided by the roll above, so Bugs changes only when
        // MainMessage invokes this callback.
        UnityEngine.Events.UnityAction loop_trigger = new UnityEngine.Events.UnityAction(() =>
        {
            if (isBugsDown == true)
            {
                GlobalValues.GameValues.PlayerData.Bugs -= GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_BUG;
                // The body slot equipment is rechecked after Bugs drops.
                GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY], 0);
            }
        }
        );



        // When the game is over, no message is shown, so finishedAction is never invoked from
        // here.
        if (GlobalValues.GameValues.isGameOver == false)
        {
            GlobalFuncs.MainMessage(
                GlobalValues.GameObjs.MainTextObjsDict[GlobalValues.GameObjs.MainTextObjsDict_ENUM.ResultMessage],
                MainMsg,
                confirm_trigger,
                close_trigger,
                loop_trigger
                );
        }



    }
}
