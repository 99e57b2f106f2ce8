using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The robot's (Aino's) small talk: picks a talk from AinoTalkData and plays its conversation in
/// the robot's own dialogue UI. MyDialogueEvent closes it AUTO_CLOSE_TIME after each line.
/// </summary>
public class RobotAction
{
    public RobotAction() {}

    /// <summary>
    /// Returns a talk of this type that fits the time now, its AVG conditions and, for a talk
    /// played once, that it was not played yet; null when none fits. isInOrder takes the first
    /// fitting row of the table, otherwise one of them at random.
    /// </summary>
    public AinoTalkData CheckTalkData(GlobalValues.ROBOTACTION_PARAMETER.AINOTALK_TYPE_ENUM type, bool isInOrder = true)
    {
        if (GlobalValues.GameValues.AinoTalkDataArr == null || GlobalValues.GameValues.PlayerData == null)
        {
            return null;
        }
        List<AinoTalkData> fitList = new List<AinoTalkData>();
        for (int i = 0; i < GlobalValues.GameValues.AinoTalkDataArr.Length; i++)
        {
            AinoTalkData data = GlobalValues.GameValues.AinoTalkDataArr[i];
            if (data.Type != (int)type)
            {
                continue;
            }
            if (data.IsPlayOneTime && GlobalValues.GameValues.PlayerData.HasAinoTalkList.Contains(data.ID))
            {
                continue;
            }
            if (!isTimeFit(data))
            {
                continue;
            }
            // AVGCondition must be met, and a met SkipAVGCondition leaves the talk out.
            if (!isConditionMet(data.AVGCondition, data.ID, "AVGCondition", true)
                || isConditionMet(data.SkipAVGCondition, data.ID, "SkipAVGCondition", false))
            {
                continue;
            }
            fitList.Add(data);
        }
        if (fitList.Count == 0)
        {
            return null;
        }
        return isInOrder ? fitList[0] : fitList[Random.Range(0, fitList.Count)];
    }

    /// <summary>
    /// Plays the talk's conversation in the robot's dialogue UI and records it in HasAinoTalkList.
    /// A null talk does nothing. A story scene or tutorial that is running is never cut; a robot
    /// talk that is running is closed first when isBreakNowTalk is set, otherwise the new talk is
    /// left out.
    /// </summary>
    public void ExecuteAinoTalk(AinoTalkData data, bool isBreakNowTalk = true)
    {
        if (data == null)
        {
            return;
        }
        string key = data.ID.ToString();
        if (!GlobalValues.GameValues.ConversationTileDict.ContainsKey(key))
        {
            string errorMsg = "AinoTalk的Database沒有ID[" + key + "]的對話,需要增加才能啟動";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
            return;
        }
        if (DialogueManager.currentConversationState != null)
        {
            if (GlobalValues.GameValues.IsInAVG || GlobalValues.GameValues.IsInTutorial
                || !GlobalValues.GameValues.IsInAinoTalk || !isBreakNowTalk)
            {
                return;
            }
            DialogueManager.ConversationController.Close();
        }

        //指派機器人對話UI
        DialogueManager.dialogueUI = GlobalValues.GameObjs.RobotObjsDict[GlobalValues.GameObjs.RobotObjsDict_ENUM.AinoTalkDialogueUI].GetComponent<StandardDialogueUI>();
        // The last story scene's end actions must not run again when the talk ends.
        GlobalValues.GameObjs.DialogueSystemObj.GetComponent<DialogueSystemEvents>().conversationEvents.onConversationEnd.RemoveAllListeners();
        GlobalValues.GameValues.IsInAinoTalk = true;
        if (!GlobalValues.GameValues.PlayerData.HasAinoTalkList.Contains(data.ID))
        {
            GlobalValues.GameValues.PlayerData.HasAinoTalkList.Add(data.ID);
        }
        DialogueManager.StartConversation(GlobalValues.GameValues.ConversationTileDict[key]);
    }

    /// <summary>
    /// TimeNow is "xorY" of time slots; 0 means any slot.
    /// </summary>
    bool isTimeFit(AinoTalkData data)
    {
        int[] timeArr;
        try
        {
            timeArr = Regex.Split(data.TimeNow, "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
        }
        catch (System.Exception e)
        {
            string errorMsg = e.ToString() + "\n格式有誤，請檢查AinoTalk.xlsx, ID為[" + data.ID + "]的TimeNow:[" + data.TimeNow + "]";
            GlobalFuncs.SystemMsgAddWords(errorMsg, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(errorMsg);
            return false;
        }
        return timeArr.Contains(0) || timeArr.Contains(GlobalValues.GameValues.PlayerData.TimeNow);
    }

    /// <summary>
    /// An "&amp;"/"or" list of AVG IDs checked against HasAVGList. An empty condition or "0" is
    /// no condition and gives whenEmpty.
    /// </summary>
    bool isConditionMet(string condition, int id, string conditionType, bool whenEmpty)
    {
        if (string.IsNullOrWhiteSpace(condition) || condition.Trim() == "0")
        {
            return whenEmpty;
        }
        return GlobalFuncs.CheckMyAndOrCondition(GlobalValues.GameValues.PlayerData.HasAVGList, condition, "AinoTalkData.xlsx", id, conditionType);
    }
}
