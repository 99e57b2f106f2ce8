/*
 * Job action built on the player-action base: the constructor plugs in JobDoExecute as the start
 * step, and JobResultCheck rolls success against GetRate and updates global play state. The static
 * GetRate and GetHelpSkillMultiple both work on the job at the global PlayerJobIndex, which the
 * job button also calls to fill its display.
 */
using PixelCrushers.DialogueSystem;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class JobExecute : PlayerActionExecuteAbstract
{
    public JobExecute() : base()
    {
        this.playerActionDoExecute = new JobDoExecute();
    }
    /// <summary>
    /// Draws a uniform value in [0,1] and succeeds when it is at most the rate, e.g. a rate of 0.7
    /// and a draw of 0.65 succeed. Failure clears PlayerJobAllGood, adds JOB_FAIL_ADD_BUG bugs and
    /// runs the bug check on the body equipment. Success clears PlayerJobAllBad, records the pay
    /// and adds it to GotJobMoneyNow.
    /// </summary>
    public bool JobResultCheck()
    {
        var result = false;
        JobData thisJobData = GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex];

        float RATE = GetRate();
        GlobalFuncs.SystemMsgAddWords("總結目前玩家執行該工作成功率" + RATE, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        if (UnityEngine.Random.Range(0f, 1f) <= RATE)
        {
            result = true;
        }
        if (result == false)
        {
            GlobalValues.GameValues.PlayerJobAllGood = false;
            GlobalValues.GameValues.PlayerData.Bugs += GlobalValues.JOB_PARAMETER.JOB_FAIL_ADD_BUG;
            GlobalFuncs.CheckEquipBug(GlobalValues.GameValues.PlayerData.EquipNowList[(int)GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY], 0);
            GlobalFuncs.SystemMsgAddWords("工作失敗,變化(" + GlobalValues.JOB_PARAMETER.JOB_FAIL_ADD_BUG + ")點bug", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        else
        {
            GlobalValues.GameValues.PlayerJobAllBad = false;
            GlobalValues.GameValues.thisGotMoney = thisJobData.GiveMoney;

            GlobalFuncs.SystemMsgAddWords("工作成功,獲得+" + GlobalValues.GameValues.thisGotMoney + "金錢(實際還沒獲得)", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            // Find gives null when the owned list lacks this ID, so the job must be owned before
            // its result is checked.
            PlayerHasJobUnit thisHasJobUnit = GlobalValues.GameValues.PlayerData.HasJobList.Find(listUnit => listUnit.ID == thisJobData.ID);
            thisHasJobUnit.GoodTime++;

            GlobalFuncs.SystemMsgAddWords("該項工作目前累積成功次數" + thisHasJobUnit.GoodTime, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

            GlobalValues.GameValues.GotJobMoneyNow += GlobalValues.GameValues.thisGotMoney;//只是計算顯示用


            GlobalFuncs.ShowAllPlayerData();
        }
        return result;
    }
    /// <summary>
    /// Rate is the base (RATE_JOB_CHECK_GOOD_BASE only when all four stats meet the job's needs,
    /// else 0) plus the pass-attribute term plus RATE_JOB_CHECK_GOOD_BUFF. JOB_DOWN_RATE is
    /// subtracted under the JOB_FAIL debuff, and the result is capped at RATE_JOB_CHECK_GOOD_MAX
    /// and floored at 0.
    /// </summary>
    public static float GetRate()
    {
        float RATE = 0f;
        JobData thisJob = GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex];
        string thisPassAtt = thisJob.PassAttribute;
        float attributeRate = 0;
        //workItem基本成功率
        if (GlobalValues.GameValues.PlayerData.Strength >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedStrength &&
        GlobalValues.GameValues.PlayerData.Drive >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedDrive &&
        GlobalValues.GameValues.PlayerData.Calculation >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedCalculation &&
        GlobalValues.GameValues.PlayerData.Performance >= GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].NeedPerformance)
        {
            GlobalFuncs.SystemMsgAddWords("玩家有符合所有屬性的基本成功率:" + GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_BASE, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            attributeRate = GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_BASE;
        }
        else
        {
            GlobalFuncs.SystemMsgAddWords("玩家沒有符合所有屬性", GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
        // Reflection requires PassAttribute to name an int property of the player data, and the
        // job to have a matching property with "Need" in front, e.g. Drive and NeedDrive; if
        // either is missing, GetProperty returns null and the call throws.
        int thisPlayerAttributeIndex = (int)GlobalValues.GameValues.PlayerData.GetType().GetProperty(thisPassAtt).GetValue(GlobalValues.GameValues.PlayerData);
        int thisJobNeedAttributeIndex = (int)thisJob.GetType().GetProperty("Need" + thisPassAtt).GetValue(thisJob);
                
        // The surplus over the need times RATE_JOB_CHECK_GOOD_PASS_ATTR, divided by the job's
        // RateVar1; e.g. stat 8, need 5, factor 0.05 and RateVar1 1.5 give 0.1. A stat below the
        // need makes this term negative.
        float thisPassRate = (thisPlayerAttributeIndex - thisJobNeedAttributeIndex) * GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_PASS_ATTR / GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].RateVar1;
        GlobalFuncs.SystemMsgAddWords("玩家指定屬性加成成功率:(" + thisPlayerAttributeIndex + "-" + thisJobNeedAttributeIndex + ")*" + GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_PASS_ATTR + "(RATE_JOB_CHECK_GOOD_PASS_ATTR)/" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].RateVar1 + "(RateVar1)=" + thisPassRate, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        GlobalFuncs.SystemMsgAddWords("玩家buff機率:" + GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_BUFF, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);

        var getRateSum = attributeRate + thisPassRate + GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_BUFF;

        if (GlobalValues.GameValues.PlayerData.HasDebuffList.Contains((int)GlobalValues.DEBUFF_PARAMETER.TYPE_ENUM.JOB_FAIL))
        {
            GlobalFuncs.SystemMsgAddWords("玩家因為不穩定所以降低了機率:" + GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_RATE, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            getRateSum -= GlobalValues.DEBUFF_PARAMETER.JOB_DOWN_RATE;
        }

        if (getRateSum >= GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_MAX)
        {
            getRateSum = GlobalValues.JOB_PARAMETER.RATE_JOB_CHECK_GOOD_MAX;
        }
        RATE = getRateSum;

        if (RATE < 0f) { RATE = 0f; }
        return RATE;

    }
    /// <summary>
    /// Entry i of HelpSkillList is split on "or" (any case) into skill IDs, and each ID the player
    /// has adds i + 1, so later entries weigh more; e.g. entries "3or7" and "9" with skills 7 and 9
    /// give 1 + 2 = 3.
    /// </summary>
    public static int GetHelpSkillMultiple()
    {
        int helpSkillMultiple = 0;
        for (int i = 0; i < GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].HelpSkillList.Count; i++)
        {
            int[] HelpSkill_List = null;
            try
            {
                // If any part fails to parse, the whole entry counts as empty; it is logged as a
                // system error and to the console, and the loop moves on.
                var result = System.Text.RegularExpressions.Regex.Split(GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].HelpSkillList[i], "or", System.Text.RegularExpressions.RegexOptions.IgnoreCase).Select
                (int.Parse).ToArray();
                HelpSkill_List = result;
            }
            catch (System.Exception ex)
            {
                HelpSkill_List = new int[] { };
                string msg = ex + "\n" + "JobData裡ID為[" + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID + "]的技能加成資料格式有誤[可能or或&間輸入了非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(msg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg);
            }

            var thisMultiple = 0;
            for (int y = 0; y < HelpSkill_List.Length; y++)
            {
                if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(HelpSkill_List[y]))
                {
                    thisMultiple += i + 1;
                }
            }
            helpSkillMultiple += thisMultiple;
        }
        return helpSkillMultiple;
    }
}
