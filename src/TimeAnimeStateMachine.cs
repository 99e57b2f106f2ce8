/*
 * Animator state behaviour that reacts to entering named states. The exit states of the action,
 * loading and turn-change animations clean up their objects. The turn-change exit also advances
 * event countdowns and the week, restores shop stock when the week reaches 1, refreshes the player
 * data display and hands control to the state controller. Separately, a state whose name is listed
 * as a job all-success or all-failure result picks the success or fail sound and computes and
 * shows the bonus or failure pay.
 */
using UnityEngine;
using TMPro;
using System.Linq;
using Doozy.Engine.UI;

using GlobalValues;

public class TimeAnimeStateMachine : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.IsName("ActionExit"))
        {
            // Hides the three effect objects and the sound object before TimeAnimeEndHandle runs.
            GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.Effect1].SetActive(false);
            GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.Effect2].SetActive(false);
            GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.Effect3].SetActive(false);
            GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.SoundObj].SetActive(false);
            GlobalFuncs.TimeAnimeEndHandle();
        }
        else if(stateInfo.IsName("LoadingAnimationExit")){
            GameObjs.LoadPanelObjsDict[GameObjs.LoadPanelObjsDict_ENUM.LoadAnimation].SetActive(false);
        }
        else if (stateInfo.IsName("ChangTurnExit")){
            //玩家新回合
            var view = GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].GetComponentInChildren<UIView>();
            // The panel is deactivated only after its hide animation finishes; assigning Action
            // replaces any earlier callback instead of adding one.
            view.HideBehavior.OnFinished.Action = (obj) => {
                GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.ChangeTurnPanel].SetActive(false);
            };
            view.Hide();

            //處理事件延遲回回合
            if(GameValues.PlayerData.CountdownAVGTurnDict.Count > 0){
                // The query is a plain selection; ToDictionary copies it so the loop can write to
                // the original dictionary without disturbing its enumeration.
                var CountdownAVGTurnDictDesSort = from i in GameValues.PlayerData.CountdownAVGTurnDict select i;
                var CountdownAVGTurnDictKeys    = CountdownAVGTurnDictDesSort.ToDictionary(i => i.Key, i => i.Value);
                foreach (var keyPair in CountdownAVGTurnDictKeys){
                    GameValues.PlayerData.CountdownAVGTurnDict[keyPair.Key]--;
                    // A countdown already at 0 drops to -1, is reported as delayed one turn and is
                    // reset to 0; a countdown of 2 just becomes 1.
                    if(GameValues.PlayerData.CountdownAVGTurnDict[keyPair.Key] < 0){
                        GlobalFuncs.SystemMsgAddWords(keyPair.Key + "事件延後一回合", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                        GameValues.PlayerData.CountdownAVGTurnDict[keyPair.Key] = 0;
                    }
                }
            }

            // Week is advanced before the restock check, so that check sees the new value.
            GameValues.PlayerData.Week += 1;

            //回復Shop可購買數量
            if (GameValues.PlayerData.Week == 1){
                for (int i = 0, ilen = GameValues.PlayerData.HasShopList.Count; i < ilen; i++){
                    // Owned shops are matched to ShopDataArr by ID; a shop with no match, or whose
                    // configured Inventory is 0, keeps its current stock.
                    ShopData sd = System.Array.Find(GameValues.ShopDataArr, x => x.ID == GameValues.PlayerData.HasShopList[i].ID);
                    if (sd != null && sd.Inventory != 0){
                        GameValues.PlayerData.HasShopList[i].Inventory = sd.Inventory;
                    }
                }
            }

            GlobalFuncs.ShowAllPlayerData();
            // Called last, after all of the turn bookkeeping above.
            GameValues.stateController.HandleTimeEvent();
        }

        //處理LoadAnimeText文字
        if (GameValues.JobAllGoodStrArr != null && GameValues.JobAllBadStrArr != null){
            // These checks run on every state entry, apart from the exit handling above, and only
            // when both name arrays are loaded.
            for (int i =0; i < GameValues.JobAllGoodStrArr.Length; i++){
                if (stateInfo.IsName(GameValues.JobAllGoodStrArr[i])){
                    // The AudioObj component plays on enable, so setting its names here chooses
                    // what plays when that object is next activated.
                    GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().Kind = "Sound";
                    GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().AudioName = "Sound_Success";

                    int HelpMultiple = JobExecute.GetHelpSkillMultiple();
                    GlobalFuncs.SystemMsgAddWords("玩家有該工作的技能相乘數量:" + HelpMultiple, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
                    // UnityEngine.Random.Range on floats may return either bound.
                    float BonusPercentage = Random.Range(GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MIN, GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MAX);
                    GlobalFuncs.SystemMsgAddWords("Bonus加成機率" + "(" + GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MIN + "~" + GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MAX + "):" + BonusPercentage, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    // _store keeps the pay before the bonus for the log line.
                    var _store = GameValues.GotJobMoneyNow;
                    // The bonus is GiveMoney × BonusPercentage × HelpMultiple, rounded with
                    // Math.Round's default half-to-even; for example, 100 × 0.25 × 2 = 50. A
                    // multiple of 0 gives no bonus.
                    GameValues.AllGoodBonusMoney = System.Convert.ToInt32(
                                                                System.Math.Round(GameValues.JobDataArr[GameValues.PlayerJobIndex].GiveMoney * BonusPercentage * HelpMultiple));
                    GameValues.GotJobMoneyNow += GameValues.AllGoodBonusMoney;
                    GlobalFuncs.SystemMsgAddWords("因為全部成功有Bonus總共獲得了" + GameValues.GotJobMoneyNow + 
                                         "金錢" + "(全部成功報酬[" + _store + "]" + "+Bonus" + "[" + GameValues.JobDataArr[GameValues.PlayerJobIndex].GiveMoney + 
                                         "*" + BonusPercentage + "*" + HelpMultiple + "=" + GameValues.AllGoodBonusMoney + "]", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

                    // Shows the localized bonus line only when a skill multiple applied; otherwise
                    // the text is cleared.
                    if(HelpMultiple != 0){
                        GlobalFuncs.SetText(
                            GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText],
                            string.Format(
                                GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobBonus", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
                                "\n<color=#c770ff>" + GameValues.AllGoodBonusMoney + "</color>"
                            )
                        );
                    }
                    else{
                        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText].GetComponent<TextMeshProUGUI>().text = "";
                    }
                }
            }

            for (int i = 0; i < GameValues.JobAllBadStrArr.Length; i++){
                if (stateInfo.IsName(GameValues.JobAllBadStrArr[i])){
                    GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().Kind = "Sound";
                    GameObjs.TimeAnimeDict[GameObjs.TimeAnimeDict_ENUM.AudioObj].GetComponent<AnimeResetAudioPlayWithSoundy>().AudioName = "Sound_Fail";

                    // Failure pay is GiveMoney times RATE_ALL_FAIL_ONCE_GET_MONEY, rounded to the
                    // nearest int with halves to even; for example, a GiveMoney of 100 and a rate
                    // of 0.3 give 30. Unlike the bonus, it is not added to GotJobMoneyNow here.
                    GameValues.AllBadMoney = Mathf.RoundToInt(GameValues.JobDataArr[GameValues.PlayerJobIndex].GiveMoney * JOB_PARAMETER.RATE_ALL_FAIL_ONCE_GET_MONEY);

                    // Fills the localized JobAllBad template with the failure pay in color.
                    GlobalFuncs.SetText(
                        GameObjs.AnimePanelObjsDict[GameObjs.AnimePanelObjsDict_ENUM.TimeActionAnimeText],
                        string.Format(
                            GameObjs.TextTableResLoadDic["resultmessage"].GetFieldTextForLanguage("JobAllBad", GlobalFuncs.GetSettingValue<string>(SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)),
                            "<color=#c770ff>" + GameValues.AllBadMoney + "</color>"
                        )
                    );
                }
            }
        }
    }
}
