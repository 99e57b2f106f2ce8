/*
 * Applies a value typed into a UI input field to a named member of a game data class through
 * reflection. addListener stores a list of class names, and the button's sibling index picks which
 * entry names the target class. OnBtn finds the Type in VarForGodMode.ClassType whose name matches
 * that entry and passes the member name and text to setAllClassValue. That method parses the text
 * by the member's declared type and writes it, rebuilding owned-item lists through the Update*
 * helpers. An exception from parsing, casting or an unknown ID ends in OnBtn's catch, which shows
 * an error message in place of the success message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine.UI;
using GlobalValues;
using DG.Tweening;
using System.Globalization;

public class BtnSetParameter : BtnCtrlParent
{
    public GameObject parameterNameText;
    public GameObject parameterInputField;
    /// <summary>
    /// Class names in the same order as the sibling buttons, so entry N belongs to the button at
    /// sibling index N; empty until addListener fills it.
    /// </summary>
    List<string> classTypeNameList = new List<string>();

    public override void addListener(object[] ht)
    {
        base.addListener(ht);
        // ht[0] must be a List<string>; any other type throws InvalidCastException here.
        classTypeNameList = (List<string>)ht[0];
    }

    public override void OnBtn()
    {
        // The member name comes from the label text, and the reflection lookups are
        // case-sensitive, so it must match the field or property name exactly.
        string inputFiledName = parameterNameText.GetComponent<Text>().text;
        string inputFieldValue = parameterInputField.GetComponent<InputField>().text;
        try
        {
            int lenOfData = VarForGodMode.ClassType.Length;
            for (int i = 0; i < lenOfData; i++)
            {
                // Only PlayerData gets a live instance; for any other class the target stays null,
                // which reflection accepts only for static members.
                object tmpObj = null;
                if (VarForGodMode.ClassType[i] == typeof(PlayerData))
                {
                    tmpObj = GameValues.PlayerData;
                }
                // Types are compared by the full name that ToString returns, so a class in a
                // namespace must be listed with that namespace.
                if (VarForGodMode.ClassType[i].ToString() == classTypeNameList[CachedTransform().GetSiblingIndex()])
                {
                    setAllClassValue(VarForGodMode.ClassType[i], tmpObj, inputFiledName, inputFieldValue);
                    break;
                }
            }

            // Reached whenever nothing above threw, including when no class name matched and
            // nothing was written.
            GlobalFuncs.SystemMsgAddWords("<i><color='#00ff00'>參數設定完畢</color></i>", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
            GlobalFuncs.ShowAllPlayerData();
        }
        catch (Exception e)
        {
            // FormatException and OverflowException from parsing, bad casts, and the explicit
            // throw for an unknown equipment ID all land here.
            GlobalFuncs.SystemMsgAddWords(e.Message + "\n<i><color='#ff0000'>*****Error*****\n你不能這樣設定參數\n是數字請輸數字,是字串請輸入字串\n*****Error*****</color></i>", SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.NOTHING);
        }
    }

    /// <summary>
    /// Writes varValue into the public field or property named varName, converting it by the
    /// member's declared type. Fields are looked up on type, while properties are looked up on the
    /// runtime type of GameValues.PlayerData. A member whose type matches none of the branches is
    /// left unchanged and raises no error.
    /// </summary>
    void setAllClassValue(Type type, object obj, string varName, string varValue)
    {
        string upperVarName;
        //public field
        FieldInfo keyField = type.GetField(varName);
        if (keyField != null)
        {
            upperVarName = keyField.Name;
            if (keyField.FieldType == typeof(int))
            {
                keyField.SetValue(obj, int.Parse(varValue));
            }
            else if (keyField.FieldType == typeof(string))
            {
                keyField.SetValue(obj, varValue);
            }
            else if (keyField.FieldType == typeof(bool))
            {
                // Convert.ToBoolean on a string accepts only "true" or "false" in any letter case;
                // text such as "1" or "yes" throws FormatException.
                keyField.SetValue(obj, Convert.ToBoolean(varValue));
            }
            else if (keyField.FieldType == typeof(float))
            {
                // The invariant culture fixes '.' as the decimal point whatever the device locale,
                // so "1.5" is the expected form.
                keyField.SetValue(obj, float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (keyField.FieldType == typeof(double))
            {
                keyField.SetValue(obj, double.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat));
            }
            else if (keyField.FieldType == typeof(List<int>))
            {
                // Comma-separated text becomes a list, e.g. "3,5,7" gives [3,5,7]; an empty entry
                // such as "3,,7" makes int.Parse throw.
                keyField.SetValue(obj, varValue.Split(',').Select(int.Parse).ToList());
            }


        }
        System.Reflection.PropertyInfo propertyInfo = GameValues.PlayerData.GetType().GetProperty(varName);
        if (propertyInfo != null)
        {
            upperVarName = propertyInfo.Name;
            if (propertyInfo.PropertyType == typeof(int))
            {
                propertyInfo.SetValue(obj, int.Parse(varValue), null);
                // Changing Bugs also re-runs the equipment check on EquipNowList[1], so that list
                // must hold at least two entries.
                if (upperVarName == "Bugs")
                {
                    GlobalFuncs.CheckEquipBug(GameValues.PlayerData.EquipNowList[1], 0);
                }
            }
            else if (propertyInfo.PropertyType == typeof(string))
            {
                propertyInfo.SetValue(obj, varValue, null);
            }
            else if (propertyInfo.PropertyType == typeof(bool))
            {
                propertyInfo.SetValue(obj, Convert.ToBoolean(varValue), null);
            }
            else if (propertyInfo.PropertyType == typeof(float))
            {
                propertyInfo.SetValue(obj, float.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat), null);
            }
            else if (propertyInfo.PropertyType == typeof(double))
            {
                propertyInfo.SetValue(obj, double.Parse(varValue, CultureInfo.InvariantCulture.NumberFormat), null);
            }
            else if (propertyInfo.PropertyType == typeof(List<int>))
            {
                List<int> tmpList = varValue.Split(',').Select(int.Parse).ToList();
                // These owned-ID lists are rebuilt rather than assigned: the current list is
                // emptied, then each ID is re-added through its Update* helper, so whatever Add
                // does for an ID also happens here.
                if (upperVarName == "HasBackpackItemList" || upperVarName == "HasConceptList" || upperVarName == "HasJobList" || upperVarName == "HasAdventureList" || upperVarName == "HasAVGList")
                {
                    ((List<int>)propertyInfo.GetValue(GameValues.PlayerData, null)).Clear();
                    for (int i = 0; i < tmpList.Count; i++)
                    {
                        if (upperVarName == "HasBackpackItemList")
                        {
                            new UpdatePlayerBackpackItem().Add(ref GameValues.PlayerData, tmpList[i], false);
                        }
                        else if (upperVarName == "HasConceptList")
                        {
                            UpdatePlayerConcept updateConcept = new UpdatePlayerConcept();
                            updateConcept.Add(ref GameValues.PlayerData, tmpList[i], false);
                        }
                        else if (upperVarName == "HasJobList")
                        {
                            new UpdatePlayerJob().Add(ref GameValues.PlayerData, tmpList[i], false);
                        }
                        else if (upperVarName == "HasAdventureList")
                        {
                            new UpdatePlayerAdventure().Add(ref GameValues.PlayerData, tmpList[i], false);
                        }
                        else if (upperVarName == "HasAVGList")
                        {
                            new UpdatePlayerAVG().Add(ref GameValues.PlayerData, tmpList[i], false);
                        }

                    }
                }

                else
                {
                    // Any other List<int> property is replaced by the parsed list as it stands.
                    propertyInfo.SetValue(obj, tmpList, null);
                }
            }
            else if (propertyInfo.PropertyType == typeof(List<PlayerHasEquipItemUnit>))
            {
                // Shallow copy of the outer per-type lists, kept so they can be put back if an ID
                // turns out to be unknown.
                List<List<int>> tmpOldEquipList = GameValues.HasEquipmentWithTypeList.ToList();
                //先把所有裝備對應的種類都建起來
                GameValues.HasEquipmentWithTypeList.Clear();
                // One empty bucket per EquipmentType_ENUM name, so the index from
                // CheckEquipmentType below falls in range.
                int lenOfEquipType = System.Enum.GetNames(typeof(GAME_PARAMETER.EquipmentType_ENUM)).Length;
                for (int i = 0; i < lenOfEquipType; i++)
                {
                    GameValues.HasEquipmentWithTypeList.Add(new List<int>());
                }
                List<PlayerHasEquipItemUnit> tmpHasLeqList = new List<PlayerHasEquipItemUnit>();
                List<int> tmpList = varValue.Split(',').Select(int.Parse).ToList();
                for (int i = 0; i < tmpList.Count; i++)
                {
                    //看這原本身上有沒有此裝備,有的話就保留LV跟CustSkill
                    int oldHasLv = 1;
                    int oldHasModifiedTime = 0;
                    List<int> oldHasCustSkill = new List<int>();
                    // Looks the ID up among the equipment owned now. A match keeps its LV,
                    // ModifiedTime and custom skill list; otherwise LV 1, time 0 and no skills
                    // apply.
                    var oldHasItem = (PlayerHasEquipItemUnit)GlobalFuncs.IDFindData(tmpList[i], GameValues.PlayerData.HasEquipmentList.ToArray(), false);
                    if (oldHasItem != null)
                    {
                        oldHasLv = oldHasItem.LV;
                        oldHasModifiedTime = oldHasItem.ModifiedTime;
                        oldHasCustSkill = oldHasItem.CustomSkillList;
                    }

                    PlayerHasEquipItemUnit tmpPlayerHasEquipItemUnit = new PlayerHasEquipItemUnit();
                    UpdatePlayerEquipment updateEquipmentItem = new UpdatePlayerEquipment();
                    // The ID must exist in the master equipment table.
                    var EquipmentData = (EquipmentData)GlobalFuncs.IDFindData(tmpList[i], GameValues.EquipmentDataArr, true);
                    if (EquipmentData == null)//防呆
                    {
                        // Puts the previous per-type lists back before throwing, so the caught
                        // error leaves them as they were; HasEquipmentList has not been replaced
                        // yet at this point.
                        GameValues.HasEquipmentWithTypeList = tmpOldEquipList.ToList();
                        throw new Exception();
                    }
                    tmpPlayerHasEquipItemUnit.ID = EquipmentData.ID;
                    tmpPlayerHasEquipItemUnit.CustomSkillList = oldHasCustSkill;
                    tmpPlayerHasEquipItemUnit.LV = oldHasLv;
                    tmpPlayerHasEquipItemUnit.ModifiedTime = oldHasModifiedTime;
                    //給予數值
                    tmpPlayerHasEquipItemUnit = (PlayerHasEquipItemUnit)updateEquipmentItem.InitUnit(tmpPlayerHasEquipItemUnit.ID, tmpPlayerHasEquipItemUnit);
                    tmpHasLeqList.Add(tmpPlayerHasEquipItemUnit);
                    //把所有裝備對應的種類都建起來
                    GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(tmpPlayerHasEquipItemUnit.ID)].Add(tmpPlayerHasEquipItemUnit.ID);
                }
                // The new list is assigned only after every ID has resolved. For example, "10,11"
                // with 10 already owned at LV 3 yields 10 at LV 3 and 11 at LV 1.
                propertyInfo.SetValue(obj, tmpHasLeqList, null);
            }
            else if (propertyInfo.PropertyType == typeof(List<PlayerHasJobUnit>))
            {//暫改防呆,設定職等級錯亂
                // Each parsed ID goes to UpdatePlayerJob.Add, and the existing job list is not
                // cleared first.
                List<int> tmpList = varValue.Split(',').Select(int.Parse).ToList();
                int len = tmpList.Count;
                UpdatePlayerJob updateJobItem = new UpdatePlayerJob();
                for (int i = 0; i < len; i++)
                {
                    updateJobItem.Add(ref GameValues.PlayerData, tmpList[i], false);
                }
            }
        }
    }




}
