/*
 * Drives the ending sequence by reacting to Animator states as they are entered, matched by name.
 * "Start" and "GoodEnddingEnd" raise flags in GlobalValues.GameValues. "Result" does most of the
 * work: it unlocks the members button once, updates the pass count and money settings, turns
 * turns, finished branches and the attribute total into bonus points, adds the player's
 * assessment, fills the result texts and grade sprites, and places a fresh robot in the result
 * container. "ReturnStartMenu" clears the flags, hides the ending objects and restarts the game.
 * "Result" also clears the flag that "GoodEnddingEnd" set, so that flag is only true between those
 * two states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnddingAnimeStateMachine : StateMachineBehaviour
{
    /// <summary>
    /// The four name checks are separate ifs, but each state has one name, so only one branch runs
    /// per entry.
    /// </summary>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        if (stateInfo.IsName("Start"))
        {
            GlobalValues.GameValues.IsGoodEndAnimating = true;
        }
        if (stateInfo.IsName("GoodEnddingEnd"))
        {
            GlobalValues.GameValues.IsGoodEndAnimeEnd = true;
        }
        if (stateInfo.IsName("Result"))
        {
            // The unlock happens only once, so the flag, the panel button and the achievement save
            // are skipped on every later result screen.
            if (GlobalValues.GameValues.AchievementData.SetActiveDict["Active_Btn_Members"] == false)
            {
                GlobalValues.GameValues.AchievementData.SetActiveDict["Active_Btn_Members"] = true;
                GlobalValues.GameObjs.AchievementSetActivePanelObjsDict[GlobalValues.GameObjs.AchievementSetActivePanelObjsDict_ENUM.Active_Btn_Members].SetActive(true);
                GlobalValues.GameValues.DataManager.SaveAchievement();
            }

            // The pass count is read, raised by one and written back, and the money left at the
            // end is stored beside it.
            int passTime =  GlobalFuncs.GetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME);
            passTime += 1;
            GlobalFuncs.SetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_TIME, passTime);
            GlobalFuncs.SetSettingValue<int>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.PASS_MONEY, GlobalValues.GameValues.PlayerData.Money);
            // Swaps the start-menu buttons so the second start button shows after any completed
            // run.
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart1].SetActive(false);
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.StartMenuBtnStart2].SetActive(true);
            // Clears the flag set when "GoodEnddingEnd" was entered.
            GlobalValues.GameValues.IsGoodEndAnimeEnd = false;
            GlobalFuncs.SetText(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_PlayerName], GlobalValues.GameValues.PlayerData.DialogueVarDict["PlayerName"], false);
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_ResultAssessment], GlobalValues.GameValues.PlayerData.Assessment, false, 0.01f);
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Turns], GlobalValues.GameValues.PlayerData.Turns, false, 0.01f);
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_TurnsMax].GetComponent<TMPro.TextMeshProUGUI>().text = GlobalValues.GAME_PARAMETER.TURNS_MAX.ToString();
            //處理結算回合數部分
            int endResultTurnGrade = 0;
            // Bracket lookup in which level i covers [LEVEL[i], LEVEL[i+1]); a value that matches
            // no earlier bracket falls through to the last grade. For example, with LEVEL
            // {0,10,20} and GRADE {1,2,3}, 15 turns gives 2 and 25 gives 3. The grade array must
            // be at least as long as the level array, and the grade stays 0 if both are empty.
            for (int i = 0; i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_LEVEL_ARR.Length; i++)
            {
                if (i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_LEVEL_ARR.Length - 1)
                {
                    if (GlobalValues.GameValues.PlayerData.Turns >= GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_LEVEL_ARR[i] && GlobalValues.GameValues.PlayerData.Turns < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_LEVEL_ARR[i + 1])
                    {
                        endResultTurnGrade = GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_ARR[i];
                        break;
                    }
                }
                else {
                    endResultTurnGrade = GlobalValues.GAME_PARAMETER.ENDDING_RESULT_TURN_GRADE_ARR[i];
                }
            }
            GlobalFuncs.SystemMsgAddWords("\n結算,天數完成是:" + GlobalValues.GameValues.PlayerData.Turns + ",所以分數是:" + endResultTurnGrade);
            //處理結算支線部分
            int avgBranchFilished = 0;
            int endResultBranchGrade = 0;
            // Counts how many of the listed branch IDs the player has seen; each listed ID counts
            // at most once, however often it appears in HasAVGList.
            for (int i = 0; i < GlobalValues.GAME_PARAMETER.AVG_BRANCH_FINISHED_ID_ARR.Length; i++)
            {
                if (GlobalValues.GameValues.PlayerData.HasAVGList.Contains(GlobalValues.GAME_PARAMETER.AVG_BRANCH_FINISHED_ID_ARR[i]))
                {
                    avgBranchFilished += 1;
                }
            }
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_BranchFilished], avgBranchFilished, false, 0.01f);
            // The shown maximum is the length of the grade array, not of the ID array.
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_BranchFilishedMax].GetComponent<TMPro.TextMeshProUGUI>().text = GlobalValues.GAME_PARAMETER.AVG_BRANCH_FINISHED_GRADE_ARR.Length.ToString();
            // The count minus one indexes the grade array: 0 finished gives 0 points, and 3
            // finished gives GRADE[2]. So the grade array needs an entry for every ID that can be
            // counted.
            int avgIndex = avgBranchFilished - 1;
            if (avgIndex >= 0)
            {
                endResultBranchGrade = GlobalValues.GAME_PARAMETER.AVG_BRANCH_FINISHED_GRADE_ARR[avgIndex];
            }
            else
            {
                endResultBranchGrade = 0;
            }
            GlobalFuncs.SystemMsgAddWords("\n完成AVG支線共:" + avgBranchFilished + "次,所以分數是:" + endResultBranchGrade);


            //處理結算能力部分
            int totalAttr = GlobalValues.GameValues.PlayerData.Strength + GlobalValues.GameValues.PlayerData.Drive + GlobalValues.GameValues.PlayerData.Calculation + GlobalValues.GameValues.PlayerData.Performance;
            int endResultAttrGrade = 0;

            // The same bracket lookup as for turns, applied to the sum of the four attributes. For
            // example, Strength 5, Drive 3, Calculation 4 and Performance 8 give a total of 20,
            // which is looked up in the attribute level table.
            for (int i = 0; i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR.Length; i++)
            {
                if (i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR.Length - 1)
                {
                    if (totalAttr >= GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR[i] && totalAttr < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR[i + 1])
                    {
                        endResultAttrGrade = GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_ARR[i];
                        break;
                    }
                }
                else { endResultAttrGrade = GlobalValues.GAME_PARAMETER.ENDDING_RESULT_ATTR_GRADE_ARR[i]; }
            }
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Attr], endResultAttrGrade, false, 0.01f);
            GlobalFuncs.SystemMsgAddWords("\n四個屬性(Strength:" + GlobalValues.GameValues.PlayerData.Strength + ",Drive:" + GlobalValues.GameValues.PlayerData.Drive + ",Calculation:" + GlobalValues.GameValues.PlayerData.Calculation + ",Performance:" + GlobalValues.GameValues.PlayerData.Performance + ")加起來是:" + totalAttr + ",所以分數是:" + endResultAttrGrade);

            //處理結算加成部分
            int endResultBuff = endResultTurnGrade + endResultBranchGrade + endResultAttrGrade;
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_ResultBuff], endResultBuff, false, 0.01f);
            GlobalFuncs.SystemMsgAddWords("\n加成分數(回合分數:" + endResultTurnGrade + "+支線分數:" + endResultBranchGrade + "+屬性分數:" + endResultAttrGrade + ")是:" + endResultBuff);


            //處理結算總結部分
            int endResultTotal = endResultBuff + GlobalValues.GameValues.PlayerData.Assessment;
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Text_Result], endResultTotal, false, 0.01f);
            GlobalFuncs.SystemMsgAddWords("\n總分數(加成分數:" + endResultBuff + "+玩家評價:" + GlobalValues.GameValues.PlayerData.Assessment + ")是:" + endResultTotal);

            List<string> achievementScenesList = new List<string>();
            // The achievement key is the score kind, an underscore and the exact total, so a total
            // of 50 yields the kind followed by "_50".
            achievementScenesList.Add(GlobalValues.GAME_PARAMETER.STEAM_ACHIEVEMENT_KIND_SCORE + "_" + endResultTotal);//記錄分數相關的成就
            GlobalFuncs.SteamAchievement(achievementScenesList);

            int resultLevelGrade = 0;

            //設定分數評價
            for (int i = 0; i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_LEVEL_GRADE_ARR.Length; i++)
            {
                if (i < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_LEVEL_GRADE_ARR.Length - 1)
                {
                    if (endResultTotal >= GlobalValues.GAME_PARAMETER.ENDDING_RESULT_LEVEL_GRADE_ARR[i] && endResultTotal < GlobalValues.GAME_PARAMETER.ENDDING_RESULT_LEVEL_GRADE_ARR[i + 1])
                    {
                        resultLevelGrade = i;
                        break; 
                    }
                }
                else
                {
                    resultLevelGrade = i;
                }
            }
            // The sprite keys are built from the index and lowercased, so a grade of 2 looks up
            // "result_level_grade_2" and "result_level_frame_2". The dictionary must hold these
            // lowercase names.
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Image_Result_Level_Grade].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[("Result_Level_Grade_" + resultLevelGrade).ToLower()];
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Image_Result_Level_Frame].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic[("Result_Level_Frame_" + resultLevelGrade).ToLower()];

            GlobalFuncs.RobotMaterial("Aino_FX_Result","");
            //動態產生robot安置在定位點
            for (int i = 0; i < GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.AinoContainter].transform.childCount;i++){ Destroy(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.AinoContainter].transform.GetChild(i).gameObject); }
            // The clone is anchored and pivoted at its centre with a zero offset. It is parented
            // with worldPositionStays false, so those local values sit it in the middle of the
            // container.
            GameObject RobotTmp = Instantiate(GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.Robot]);
            RectTransform RobotTmpRectTransform = RobotTmp.GetComponent<RectTransform>();
            RobotTmpRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            RobotTmpRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            RobotTmpRectTransform.pivot = new Vector2(0.5f, 0.5f);
            RobotTmpRectTransform.anchoredPosition = new Vector2(0f, 0f); 
            RobotTmp.SetActive(true);
            RobotTmp.transform.SetParent(GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.AinoContainter].transform, false);
        }


        if (stateInfo.IsName("ReturnStartMenu"))
        {
            // Resets the game-over and ending flags, shows the opening block and hides the ending
            // objects before ReStart, so the next run starts from a cleared ending state.
            GlobalValues.GameValues.isGameOver = false;
            GlobalValues.GameValues.IsGoodEndAnimating = false;
            GlobalValues.GameValues.IsGoodEndAnimeEnd = false;
            GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.OPBlock].SetActive(true);
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.EnddingObj].SetActive(false);
            GlobalValues.GameObjs.EnddingObjsDict[GlobalValues.GameObjs.EnddingObjsDict_ENUM.Group_Result].SetActive(false);
            GlobalFuncs.ReStart();
        }
    }
}
