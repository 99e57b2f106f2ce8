/*
 * Rebuilds the job list each time the panel is enabled. First, initData puts the job detail area
 * back to its empty state with dash texts, a transparent icon, hidden advice views and skill
 * panel, and a disabled execute button. It then fills unit_lists_data with one Hashtable of
 * display settings per JobDataArr entry. Jobs the player owns are interactable and show their
 * level marker. Unowned jobs are not interactable, and a run of them opened by an unowned level 1
 * job stays hidden until its level 3 entry, which shows the unknown marker. updateNewData then
 * calls setAllData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Doozy.Engine.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class JobPanel : CreateListParent
{
    public override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// Must run before setAllData; it replaces unit_lists_data rather than appending to it.
    /// </summary>
    private void initData()
    {
        //從全域參數裡得到index(因為會被點全域參數不受誰影響)
        BtnJobUnitCtrl btnCtrl = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel]
            .GetComponent<JobPanel>().custom_create_units[GlobalValues.GameValues.PlayerJobIndex].GetComponent<BtnJobUnitCtrl>();
        // The button at PlayerJobIndex on the registered JobPanel gets its normal sprite back when
        // it shows any other sprite; a null sprite is left alone.
        if (btnCtrl.GetThisBtnSprite() != null && btnCtrl.GetThisBtnSprite() != btnCtrl.GetNormalSprite())
        {
            btnCtrl.RestNormalSprite();
        }

        // The job tip is cleared both in the player's SetActiveDict and on the tip object, so the
        // saved flag and the scene agree.
        GlobalValues.GameValues.PlayerData.SetActiveDict["Btn_Job_Tip"] = false;
        GlobalValues.GameObjs.SetActivePanelObjsDict[GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.Btn_Job_Tip]
            .SetActive(false);

        //////////////////////////////手動復歸區/////////////////////////////////
        GlobalFuncs.SetText(
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_Title], "—",
            false, true);
        // Alpha 0 hides the icon while the Image component stays enabled.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon]
            .GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
        GlobalFuncs.SetText(
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength],
            "—", false, false);
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive], "—"
            , false, false);
        GlobalFuncs.SetText(
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation]
            , "—", false, false);
        GlobalFuncs.SetText(
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance],
            "—", false, false);
//////////////////////////////手動復歸區/////////////////////////////////
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength]
            .GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        // Requirement texts are reset to cyan (0, 1, 1).
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive]
            .GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation]
            .GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance]
            .GetComponent<TextMeshProUGUI>().color = new Color(0f, 1f, 1f);

        // Despite its name this holds the Group_AdviceUp transform; the first UIView under each
        // child is hidden.
        var advice_child_count = GlobalValues.GameObjs.JobPanelObjsDict[
                GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Group_AdviceUp]
            .transform;
        int child_count = advice_child_count.childCount;
        for (int i = 0; i < child_count; i++)
        {
            advice_child_count.GetChild(i).GetComponentInChildren<UIView>().Hide();
        }

        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel]
            .SetActive(false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_GiveMoney],
            "—", false, false);
            
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.HelpSkillBonusMultiple],
            "—", false, false);

        // The title view is activated and shown, while the description view is deactivated.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.TitleUIViewObj].SetActive(true);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.TitleUIViewObj]
            .GetComponent<UIView>().Show(true);
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj]
            .SetActive(false);

        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate],
            "—", false, true);
        // The execute button is disabled and its label is reloaded from the UIText table in the
        // current language setting.
        GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute]
            .GetComponent<Button>().interactable = false;
        GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute]
                .GetComponentInChildren<TextMeshProUGUI>().gameObject,
            GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage(
                "Job_Btn_Execute",
                GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                    .GET_VALUE_ENUM.LANGUAGE)), false, true);
        //////////////////////////////手動復歸區/////////////////////////////////

        unit_lists_data = new List<Hashtable>();

        int dataLen = GlobalValues.GameValues.JobDataArr.Length;
        // isActiveAlready is true inside a run of unowned entries that began at an unowned level 1
        // job; active stays true and is only used for unowned levels outside such a run.
        bool active = true;
        bool isActiveAlready = false;
        for (int itemI = 0; itemI < dataLen; itemI++)
        {
            Hashtable hashtable = new Hashtable();
            hashtable.Add("textMesh_title",
                GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage(
                    GlobalValues.GameValues.JobDataArr[itemI].ID + "_name",
                    GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER
                        .GET_VALUE_ENUM.LANGUAGE)));
            hashtable.Add("BtnReset", true);
            // Ownership is matched by job ID against HasJobList.
            if (GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit =>
                ListUnit.ID == GlobalValues.GameValues.JobDataArr[itemI].ID))
            {
                // Only level 1 entries add the title and background keys, and each entry adds its
                // own level key, e.g. active_forBtnChange_LV2 for level 2.
                if (GlobalValues.GameValues.JobDataArr[itemI].LV == 1)
                {
                    hashtable.Add("active_textMesh_title", true);
                    hashtable.Add("active_Images_bg", true);
                }

                hashtable.Add("active_unkown", false);
                hashtable.Add(
                    "active_forBtnChange_LV" + GlobalValues.GameValues.JobDataArr[itemI].LV,
                    true);
                hashtable.Add(
                    "unitInteractable", true);
            }
            else
            {
                hashtable.Add(
                    "unitInteractable", false);
                // Outside a run, an unowned level 1 entry hides its title and background and
                // starts a run, while an unowned higher level still shows its level marker.
                if (!isActiveAlready)
                {
                    hashtable.Add("active_unkown", false);
                    if (GlobalValues.GameValues.JobDataArr[itemI].LV == 1)
                    {
                        hashtable.Add("active_Images_bg", false);
                        hashtable.Add("active_textMesh_title", false);
                        isActiveAlready = true;
                    }
                    else
                    {
                        hashtable.Add(
                            "active_forBtnChange_LV" + GlobalValues.GameValues.JobDataArr[itemI].LV,
                            active);
                    }

                    // Only reachable for level 1, since isActiveAlready was false on entry and
                    // only the level 1 branch sets it; that entry's marker is hidden.
                    if (isActiveAlready)
                    {
                        hashtable.Add(
                            "active_forBtnChange_LV" + GlobalValues.GameValues.JobDataArr[itemI].LV, false);
                    }
                }
                else
                {
                    // Inside a run every level marker is hidden, and the level 3 entry ends the
                    // run and shows the unknown marker. With levels 1, 2 and 3 and level 1
                    // unowned, LV1 hides its title, background and marker, LV2 hides its marker,
                    // and LV3 hides its marker and shows unknown.
                    hashtable.Add(
                        "active_forBtnChange_LV" + GlobalValues.GameValues.JobDataArr[itemI].LV,
                        false);
                    if (GlobalValues.GameValues.JobDataArr[itemI].LV == 3)
                    {
                        isActiveAlready = false;
                        hashtable.Add("active_unkown", true);
                    }
                }
            }

            unit_lists_data.Add(hashtable);
        }
    }

    /// <summary>
    /// The data is rebuilt before base.OnEnable runs.
    /// </summary>
    protected override void OnEnable()
    {
        updateNewData();
        base.OnEnable();
    }

    /// <summary>
    /// initData must come first so setAllData works on the rebuilt unit_lists_data.
    /// </summary>
    public void updateNewData()
    {
        initData();
        setAllData();
    }
}
