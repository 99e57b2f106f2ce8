/*
 * Builds the skill list of the job at PlayerJobIndex. initData parses that job's HelpSkillList,
 * where each entry is a set of skill IDs joined by "or", into JobSkillHelpList, and orders the
 * skills with owned ones first. For each skill, commonDealDataInfor adds icon, name and colors to
 * unit_lists_data and appends a tip naming related equipment to JobSkillDesList. Owned skills are
 * colored by the first help level that lists them, and other skills get the no-help colors.
 * Enabling the panel or changing the page rebuilds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

public class JobSkillPanel : CreateListParent
{
    /// <summary>
    /// Skill IDs in display order: owned ones ascending, then unowned ones ascending.
    /// </summary>
    List<int> SkillList = new List<int>();
    /// <summary>
    /// One list of skill IDs per parsed help level, in HelpSkillList order; its index picks the
    /// color from HELP_SKILL_LEVEL_COLOR_ARR.
    /// </summary>
    List<List<int>> JobSkillHelpList = new List<List<int>>();

    public override void Awake()
    {
        base.Awake();
    }

    private void initData()
    {
        SkillList = new List<int>();
        var SkillListHasCnt = new List<int>();
        var SkillListNotHasCnt = new List<int>();
        JobSkillHelpList = new List<List<int>>();
        for (int i = 0; i < GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].HelpSkillList.Count;i++)
        {
            int [] help_skill_id_arr = null;
            try
            {
                // Splits on "or" in any case, so both "3or7" and "3OR7" give 3 and 7; a part that
                // int.Parse rejects throws.
                help_skill_id_arr = Regex.Split(
                        GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].HelpSkillList[i]
                        , "or", RegexOptions.IgnoreCase)
                    .Select(int.Parse).ToArray();
                JobSkillHelpList.Add(help_skill_id_arr.ToList());
            }
            catch (Exception e)
            {
                // A level that fails to parse gets no JobSkillHelpList entry, so later levels move
                // down one index there and in the color array.
                help_skill_id_arr = new int[] { };
                string msg_str = e.ToString() 
                                 + "\nJobData裡ID為["
                                 + GlobalValues.GameValues.JobDataArr[GlobalValues.GameValues.PlayerJobIndex].ID 
                                 + "]的技能加成資料格式有誤[可能or或&間輸入了非數字的字串]";
                GlobalFuncs.SystemMsgAddWords(msg_str, GlobalValues.SYSTEM_PARAMETER.SYSYEM_MSG_ENUM.ERROR);
                Debug.LogError(msg_str);
            }

            for (int j = 0; j < help_skill_id_arr.Length; j++)
            {
                if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(
                    help_skill_id_arr[j]))
                {
                    // An owned skill is kept once, and its appearing in a second level only logs
                    // an error, whereas unowned IDs are added every time they appear.
                    if (SkillListHasCnt.Contains(help_skill_id_arr[j]))
                    {
                        Debug.LogError("Job Skill Level List Has same skill in different bonus add level in JobIndex:"
                                       + GlobalValues.GameValues.PlayerJobIndex);
                    }
                    else
                    {
                        SkillListHasCnt.Add(help_skill_id_arr[j]);
                    }
                }
                else
                {
                    SkillListNotHasCnt.Add(help_skill_id_arr[j]);
                }
            }
        }
        SkillListHasCnt.Sort();
        SkillListNotHasCnt.Sort();
        // For example, owned 9 and 2 with unowned 5 give 2, 9, 5.
        SkillList = SkillListHasCnt.Concat(SkillListNotHasCnt).ToList();

        
        // Cleared before the units are rebuilt, so tips appended in commonDealDataInfor start at
        // index 0.
        GlobalValues.GameValues.JobSkillDesList = new List<string>();
        commonInitData(SkillList.Count);
    }

    protected override void commonDealDataInfor(int index)
    {
    
        Hashtable hashtable = new Hashtable();
        // The icon sprite key is "skill_" plus the skill's Icon field from SkillDataArr.
        hashtable.Add("Image_Icon",
            GlobalValues.GameObjs.SprResLoadDic["Skill_".ToLower() + Array.Find(GlobalValues.GameValues.SkillDataArr, x =>
                x.ID == SkillList[index]).Icon]);
        hashtable.Add("TextMesh_Skill",
            GlobalValues.GameObjs.TextTableResLoadDic["SkillInfo".ToLower()].GetFieldTextForLanguage(
                SkillList[index] + "_name",
                GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                    .GET_VALUE_ENUM.LANGUAGE)));

        string tip_str = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(
            "Tip_Job_Skill",
            GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                .GET_VALUE_ENUM.LANGUAGE));
        // Collects the names, one per line, of equipment whose SkillList contains this skill and
        // that the player can reach.
        string skill_related_equipment_name_str = "";
        //拿到skill對應的裝備
        for (var eqi = 0; eqi < GlobalValues.GameValues.EquipmentDataArr.Length; eqi++)
        {
            if (GlobalValues.GameValues.EquipmentDataArr[eqi].SkillList.Contains(SkillList[index]))
            
            {
                // Equipment made by an invention counts when the player holds at least one of its
                // NeedConceptIDList concepts; equipment with no invention counts only when it is
                // in HasEquipmentList.
                var invention_data = Array.Find(GlobalValues.GameValues.InventionDataArr,
                    x => x.GotID == GlobalValues.GameValues.EquipmentDataArr[eqi].ID);
                if (invention_data != null)
                {
                    if (invention_data.NeedConceptIDList
                        .Intersect(GlobalValues.GameValues.PlayerData.HasConceptList).Count() > 0)
                    {
                        skill_related_equipment_name_str += GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(
                                                                GlobalValues.GameValues.EquipmentDataArr[eqi].ID + "_name",
                                                                GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                                                                    .GET_VALUE_ENUM.LANGUAGE)) + "\n";
                    }
                }
                else
                {
                    var playerHasEqDT = GlobalValues.GameValues.PlayerData.HasEquipmentList.Find(x =>
                        x.ID == GlobalValues.GameValues.EquipmentDataArr[eqi].ID);
                    if (playerHasEqDT != null)
                    {
                        skill_related_equipment_name_str += GlobalValues.GameObjs.TextTableResLoadDic["EquipmentInfo".ToLower()].GetFieldTextForLanguage(
                                                                GlobalValues.GameValues.EquipmentDataArr[eqi].ID + "_name",
                                                                GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                                                                    .GET_VALUE_ENUM.LANGUAGE)) + "\n";
                    }
                }
            }
        }

        // When no equipment matches, the tip falls back to the Tip_Job_Skill_No_Concept text.
        if (skill_related_equipment_name_str=="")
        {
            skill_related_equipment_name_str = GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(
                "Tip_Job_Skill_No_Concept",
                GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                    .GET_VALUE_ENUM.LANGUAGE));
        }
        
        // The collected names fill placeholder {0} of the Tip_Job_Skill template.
        tip_str = string.Format(tip_str, skill_related_equipment_name_str);
        // The tip is wrapped in DEFAULT_CONTENT_COLOR and a closing color tag.
        GlobalValues.GameValues.JobSkillDesList.Add(GlobalValues.TIP_PARAMETER.DEFAULT_CONTENT_COLOR + tip_str+"</color>");
        
        if (GlobalValues.GameValues.PlayerData.HasSkillList.Contains(SkillList[index]))
        {
            // Colors an owned skill by the first bonus level that lists it. The break leaves the
            // inner loop, and the outer loop stops once the color keys have been added.
            for (int i = 0; i < JobSkillHelpList.Count && !hashtable.ContainsKey("Color_Image_Icon"); i++)
            {
                for (int j = 0; j < JobSkillHelpList[i].Count;j++)
                {
                    if (SkillList[index] == JobSkillHelpList[i][j])
                    {
                        hashtable.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.HELP_SKILL_LEVEL_COLOR_ARR[i]);
                        hashtable.Add("Color_Image_Icon", Color.white );
                        break;
                    }
                }
            }
        }
        else
        {
            // Unowned skills use the fixed no-help colors for text and icon in place of a level
            // color.
            hashtable.Add("TextMeshColor_TextMesh_Skill", GlobalValues.JOB_PARAMETER.NO_HELP_SKILL_TEXT_COLOR);
            hashtable.Add("Color_Image_Icon", GlobalValues.JOB_PARAMETER.NO_HELP_SKILL_ICON_COLOR);
        }

        unit_lists_data.Add(hashtable);
    }

    protected override void dealMoreThanAllDataUnit()
    {
        Hashtable hashtable = new Hashtable();
        // Units beyond the data get an empty Hashtable, or one that sets activeAll false when
        // is_show_the_no_data_unit is off.
        if (!is_show_the_no_data_unit)
        {
            hashtable.Add("activeAll", false);
        }

        unit_lists_data.Add(hashtable);
    }


    protected override void OnEnable()
    {
        updateNewData();
    }

    /// <summary>
    /// A page change rebuilds all of the data rather than only the visible page.
    /// </summary>
    public override void WhenPageChangeDo()
    {
        updateNewData();
    }

    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
