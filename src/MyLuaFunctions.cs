/*
 * Exposes C# helpers to Dialogue System Lua so conversation conditions and scripts can read and
 * change player data. OnEnable registers each method under a Lua name and OnDisable removes the
 * same names, so the functions exist only while this component is enabled. Attributes are reached
 * by PlayerData property name through reflection. An unknown name logs an error citing the current
 * conversation title and GameValues.NowDialogueEntry, so both must be available whenever that
 * error path runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using DG.Tweening;
using UnityEngine.UI;
using GlobalValues;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Reflection;

public class MyLuaFunctions : MyMonoBehaviour
{
    void Awake()
    {

    }

    void OnEnable()
    {
        // The lambdas are never run; they only let GetMethodInfo pick out the method, so their
        // dummy arguments just have to fit the parameter list.
        Lua.RegisterFunction("SetTalk", this, SymbolExtensions.GetMethodInfo(() => SetTalk(string.Empty)));
        Lua.RegisterFunction("GetPlayerAttr", this, SymbolExtensions.GetMethodInfo(() => GetPlayerAttr(string.Empty)));
        Lua.RegisterFunction("SetPlayerAttr", this, SymbolExtensions.GetMethodInfo(() => SetPlayerAttr(string.Empty, string.Empty)));
        Lua.RegisterFunction("HasID", this, SymbolExtensions.GetMethodInfo(() => HasID(string.Empty, string.Empty)));

        Lua.RegisterFunction("ChangeActorName", this, SymbolExtensions.GetMethodInfo(() => ChangeActorName(string.Empty, string.Empty)));

        Lua.RegisterFunction("CheckR18", this, SymbolExtensions.GetMethodInfo(() => CheckR18()));
    }

    void OnDisable()
    {
        // Must list the same names as OnEnable so that no Lua name stays bound to a disabled
        // component.
        Lua.UnregisterFunction("SetTalk");
        Lua.UnregisterFunction("GetPlayerAttr");
        Lua.UnregisterFunction("SetPlayerAttr");
        Lua.UnregisterFunction("HasID");
        Lua.UnregisterFunction("ChangeActorName");
        Lua.UnregisterFunction("CheckR18");

    }
    /// <summary>
    /// Leaves player name entry mode and makes the menu and talk frame visible again before
    /// renaming the actor.
    /// </summary>
    public void ChangeActorName(string actorName, string newDisplayName)
    {
        GameValues.IsInPlayerTypeNameMode = false;
        GameObjs.AVGPanelObjsDict[GameObjs.AVGPanelObjsDict_ENUM.MenuAndTalkFrame].GetComponent<CanvasGroup>().alpha = 1f;
        GlobalFuncs.ChangeActorName(actorName, newDisplayName);
    }
    public static void SetTalk(string value)
    {
        // Stores the text in the Dialogue System variable named Talk.
        DialogueLua.SetVariable("Talk", value);
    }
    /// <summary>
    /// Returns the named PlayerData property cast to int, or 0 after logging when no such property
    /// exists.
    /// </summary>
    public int GetPlayerAttr(string attrName)
    {
        int ReturnValue = 0;
        System.Reflection.PropertyInfo attrInfo = typeof(PlayerData).GetProperty(attrName);
        if (attrInfo == null)
        {
            string data = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的GetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(data, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(data);
        }
        else
        {
            ReturnValue = (int)attrInfo.GetValue(GameValues.PlayerData, null);
        }
        return ReturnValue;
    }
    /// <summary>
    /// A value containing '+' or '-' is a change added to the current value; any other value
    /// replaces it. For example, with 10 stored, "+5" gives 15, "-3" gives 7 and "8" gives 8.
    /// </summary>
    public void SetPlayerAttr(string attrName, string varValue)
    {
        bool IsPlus = false;
        System.Reflection.PropertyInfo attrInfo = typeof(PlayerData).GetProperty(attrName);
        if (attrInfo == null)
        {
            string data = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的GetPlayerAttr輸入錯的屬性:" + attrName;
            GlobalFuncs.SystemMsgAddWords(data, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(data);
            return;

        }
        string[] plusList = varValue.Split('+');
        string[] minusList = varValue.Split('-');
        if (plusList.Length > 1)
        {
            IsPlus = true;
        }
        else if (minusList.Length > 1)
        {
            IsPlus = true;
        }
        if (attrInfo.PropertyType == typeof(int))
        {
            int traget;
            traget = (int)attrInfo.GetValue(GameValues.PlayerData, null);
            int oldValue = traget;
            if (!IsPlus)
            {
                traget = 0;
            }
            int targetToInt;
            // The text is parsed as float and then truncated, so "2.9" adds 2.
            targetToInt = (int)float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat);
            attrInfo.SetValue(GameValues.PlayerData, traget + targetToInt, null);
            // targetToInt now holds the change actually made, new value minus old: 5, -3 and -2 in
            // the examples above.
            targetToInt = traget + targetToInt - oldValue;
            // A change to a *Base attribute is applied to the matching current stat by the same
            // amount, so the gap between the two is preserved.
            if (attrName == "StrengthBase")
            {
                GameValues.PlayerData.Strength += targetToInt;
            }
            else if (attrName == "DriveBase")
            {
                GameValues.PlayerData.Drive += targetToInt;
            }
            else if (attrName == "CalculationBase")
            {
                GameValues.PlayerData.Calculation += targetToInt;
            }
            else if (attrName == "PerformanceBase")
            {
                GameValues.PlayerData.Performance += targetToInt;
            }
        }
        else if (attrInfo.PropertyType == typeof(string))
        {
            attrInfo.SetValue(GameValues.PlayerData, varValue, null);
        }
        else if (attrInfo.PropertyType == typeof(bool))
        {
            attrInfo.SetValue(GameValues.PlayerData, Convert.ToBoolean(varValue), null);
        }
        else if (attrInfo.PropertyType == typeof(float))
        {
            float traget;
            traget = (float)attrInfo.GetValue(GameValues.PlayerData, null);
            if (!IsPlus)
            {
                traget = 0;
            }
            attrInfo.SetValue(GameValues.PlayerData, traget + float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat), null);
        }
        else if (attrInfo.PropertyType == typeof(double))
        {
            double traget;
            traget = (double)attrInfo.GetValue(GameValues.PlayerData, null);
            if (!IsPlus)
            {
                traget = 0;
            }
            attrInfo.SetValue(GameValues.PlayerData, traget + double.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat), null);
        }
        // Refreshes the on-screen player data after any change, including string and bool
        // assignments.
        GlobalFuncs.ShowAllPlayerData();


    }
    /// <summary>
    /// idStr holds groups joined by '&amp;', and each group holds IDs joined by "or" in any letter
    /// case. The result is true only if every group has at least one ID in the named list:
    /// "3&amp;5or7" against [3,7] is true, against [5,7] false.
    /// </summary>
    public bool HasID(string playerHasIDListStr, string idStr)
    {
        bool isHasId = true;
        string[] idLists = idStr.Split('&');
        System.Reflection.PropertyInfo attrInfo = typeof(PlayerData).GetProperty(playerHasIDListStr);
        // With an unknown list name the error is logged and the result stays true.
        if (attrInfo == null)
        {
            string data = "Dialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第一格]輸入錯的屬性:" + playerHasIDListStr;
            GlobalFuncs.SystemMsgAddWords(data, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
            Debug.LogError(data);
        }
        else
        {
            // The property must be a List<int>; any other type throws InvalidCastException.
            List<int> hasIDlist = (List<int>)attrInfo.GetValue(GameValues.PlayerData, null);
            int lenOfData = idLists.Length;
            for (int i = 0; i < lenOfData; i++)//每個&隔開來看
            {
                int[] toArr = { };
                try
                {
                    // int.Parse allows surrounding spaces, so "5 or 7" also parses.
                    toArr = Regex.Split(idLists[i], "or", RegexOptions.IgnoreCase).Select(int.Parse).ToArray();
                }
                catch (Exception ex)
                {
                    // A group that fails to parse becomes empty, so the loop below skips it and it
                    // does not turn the result false.
                    toArr = new int[0];
                    string data = ex + "\nDialogue System的Conversation Title為[" + DialogueManager.MasterDatabase.GetConversation(DialogueManager.CurrentConversationState.subtitle.dialogueEntry.conversationID).Title + "]裡的ID[" + GameValues.NowDialogueEntry.id + "]的[孩子]有關的Condition裡的HasID[第二格]輸入錯的格式:" + idStr;
                    GlobalFuncs.SystemMsgAddWords(data, SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                    Debug.LogError(data);
                }

                int lenOfID = toArr.Length;
                for (int j = 0; j < lenOfID; j++)//or的看
                {
                    // One match satisfies the group. Reaching the last ID without a match makes
                    // the whole check false.
                    if (hasIDlist.Contains(toArr[j]))
                    {
                        break;
                    }
                    else if (j == lenOfID - 1)
                    {
                        isHasId = false;
                        break;
                    }
                }
            }
        }
        return isHasId;
    }
    /// <summary>
    /// Lets Lua conditions branch on GameValues.IsR18.
    /// </summary>
    public bool CheckR18()
    {
        return GameValues.IsR18;
    }


}
