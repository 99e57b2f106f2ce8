/*
 * Drives one button in the job list and fills the shared job panel when it is clicked. Start
 * records the button's index and its resting sprite. OnBtn stores that index as the player's
 * chosen job and, if the player owns the job, fills the panel from the global job data array at
 * that index: name, icon, highlighted attribute, requirements coloured by whether they are met,
 * skills, description, pay, help-skill bonus, success-rate tier and the state of the execute
 * button. Every panel widget is reached through the global job-panel dictionary. Start must run
 * before any click, because it sets the fields the click reads.
 */
using Doozy.Engine.UI;
using PixelCrushers.DialogueSystem;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In custom panels it also restyles the other buttons in the panel's custom list, so only the
/// clicked one looks selected.
/// </summary>
public class BtnJobUnitCtrl : BtnCtrlParent
{
    /// <summary>
    /// Job panel component looked up in Start; its is_custom flag decides how btnIndex is found and
    /// whether other buttons are restyled on click.
    /// </summary>
    JobPanel thisPanel;
    /// <summary>
    /// Set only in custom mode, to the panel's custom button list; it stays null otherwise, and
    /// OnBtn reads it only inside the is_custom branch.
    /// </summary>
    GameObject[] btnGroupObjArr;
    /// <summary>
    /// Position of this button, used both as the player's job index and as the index into the
    /// global job data array, so button order must line up with that array's order.
    /// </summary>
    int btnIndex;
    /// <summary>
    /// Sprite the button's image had at Start, kept as its unselected look.
    /// </summary>
    Sprite normalSprite;
    Button thisBtn;

    /// <summary>
    /// Returns the image's current sprite, or null when Start has not yet cached the Button.
    /// </summary>
    public Sprite GetThisBtnSprite()
    {
        Sprite thisSprite = null;
        if (thisBtn != null)
        {
            thisSprite = thisBtn.image.sprite;
        }
        return thisSprite;
    }
    public Sprite GetNormalSprite()
    {
        return normalSprite;
    }
    void Start()
    {

        // The Button and its starting sprite are cached first, so RestNormalSprite and the
        // restyling in OnBtn can put the unselected look back later.
        thisBtn = CachedGameObject().GetComponent<Button>();
        normalSprite = thisBtn.image.sprite;

        thisPanel = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobPanel].GetComponent<JobPanel>();
        if (thisPanel.is_custom)
        {
            // In custom mode the index is this object's position in the panel's custom list;
            // Array.IndexOf gives -1 when the object is not in that list.
            btnIndex = Array.IndexOf(thisPanel.custom_create_units, CachedGameObject());

            btnGroupObjArr = thisPanel.custom_create_units;
        }
        else
        {
            // Otherwise the index is the order among siblings under the parent transform, e.g. the
            // third child gives 2.
            btnIndex = CachedTransform().GetSiblingIndex();
        }
    }
    /// <summary>
    /// Puts the sprite recorded in Start back on the image; the job execute step calls this on the
    /// chosen custom button.
    /// </summary>
    public void RestNormalSprite()
    {
        CachedGameObject().GetComponent<Button>().image.sprite = normalSprite;
    }
    /// <summary>
    /// The chosen index is stored globally first, because the JobExecute rate and help-skill
    /// helpers used below read the job through that global index instead of taking it as an
    /// argument.
    /// </summary>
    public override void OnBtn()
    {
        GlobalValues.GameValues.PlayerJobIndex = btnIndex;
        if (thisPanel.is_custom)
        {
            // Buttons whose image currently shows their disabled sprite are left alone; the
            // clicked one gets its selected sprite, and the others get this button's normalSprite.
            for (int i = 0; i < btnGroupObjArr.Length; i++)
            {
                // This local shadows the field of the same name and refers to each list entry in
                // turn.
                var thisBtn = btnGroupObjArr[i].GetComponent<Button>();
                if (thisBtn.image.sprite != thisBtn.spriteState.disabledSprite)
                {
                    if (i == GlobalValues.GameValues.PlayerJobIndex)
                    {
                        thisBtn.image.sprite = thisBtn.spriteState.selectedSprite;
                    }
                    else
                    {
                        thisBtn.image.sprite = normalSprite;
                    }
                }
            }
        }
        // The detail view is filled only when the player's owned job list has an entry with the
        // same ID as the job at this index; otherwise only an error is logged.
        if (GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit => ListUnit.ID == GlobalValues.GameValues.JobDataArr[btnIndex].ID))
        {
            // Title text comes from the JobInfo text table under the key ID + "_name" in the
            // current language setting, e.g. ID 5 looks up 5_name.
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_Title],
            GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage
            (GlobalValues.GameValues.JobDataArr[btnIndex].ID + "_name", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            //工作圖示
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon].GetComponent<Image>().color = new Color(1, 1, 1, 1);
            // The sprite key is "common_" followed by the job's Icon value; the colour set just
            // before is opaque white, so the sprite shows untinted.
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Icon].GetComponent<Image>().sprite = GlobalValues.GameObjs.SprResLoadDic["common_" + GlobalValues.GameValues.JobDataArr[btnIndex].Icon];

            //強調特定屬性
            Transform ClickAreaUIImageTrans = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Group_AdviceUp].transform;
            int ClickAreaImageUIAmout = ClickAreaUIImageTrans.childCount;
            int thisShowIndex = 0;
            // Maps the job's pass attribute to its position in PASS_ATTRIBUTE_STR_ARR, so a match
            // with the second entry gives 1; a value that matches none of the four keeps the
            // default 0, which shows the first child.
            if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR[0]) { thisShowIndex = 0; }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR[1]) { thisShowIndex = 1; }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR[2]) { thisShowIndex = 2; }
            else if (GlobalValues.GameValues.JobDataArr[btnIndex].PassAttribute == GlobalValues.JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR[3]) { thisShowIndex = 3; }
            // Shows the UIView under the child at that position and hides the one under every
            // other child, so only the matching attribute stays emphasised.
            for (int i = 0; i < ClickAreaImageUIAmout; i++)
            {
                UIView thisUIview = ClickAreaUIImageTrans.GetChild(i).GetComponentInChildren<UIView>();
                if (i == thisShowIndex)
                {
                    thisUIview.Show();
                }
                else
                {
                    thisUIview.Hide();
                }
            }
            //工作需求
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength], GlobalValues.GameValues.JobDataArr[btnIndex].NeedStrength.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive], GlobalValues.GameValues.JobDataArr[btnIndex].NeedDrive.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation], GlobalValues.GameValues.JobDataArr[btnIndex].NeedCalculation.ToString(), false, false);
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance], GlobalValues.GameValues.JobDataArr[btnIndex].NeedPerformance.ToString(), false, false);
            // Each requirement text turns cyan (0,1,1) when the player's stat is at least the
            // requirement and red otherwise; e.g. a need of 5 with Strength 5 is cyan, and with
            // Strength 4 it is red.
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedStrength <= GlobalValues.GameValues.PlayerData.Strength)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength].GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 1);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedStrength].GetComponent<TextMeshProUGUI>().color = new Color(1, 0, 0);
            }
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedDrive <= GlobalValues.GameValues.PlayerData.Drive)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive].GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 1);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedDrive].GetComponent<TextMeshProUGUI>().color = new Color(1, 0, 0);
            }
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedCalculation <= GlobalValues.GameValues.PlayerData.Calculation)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation].GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 1);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedCalculation].GetComponent<TextMeshProUGUI>().color = new Color(1, 0, 0);
            }
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedPerformance <= GlobalValues.GameValues.PlayerData.Performance)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance].GetComponent<TextMeshProUGUI>().color = new Color(0, 1, 1);
            }
            else
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Des_NeedPerformance].GetComponent<TextMeshProUGUI>().color = new Color(1, 0, 0);
            }

            //工作技能
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].SetActive(true);
            GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobSkillPanel].GetComponent<JobSkillPanel>().updateNewData();
            // The first time details are shown, the description view is inactive, so it is
            // activated and shown and the title view is hidden; later clicks find it already
            // active and skip this.
            if (!GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].activeSelf)
            {
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].SetActive(true);
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.DescriptionUIViewObj].GetComponent<UIView>().Show();
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.TitleUIViewObj].GetComponent<UIView>().Hide();
            }
            // Description text uses the key ID + "_description" from the same table and language.
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Description],
            GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage
            (GlobalValues.GameValues.JobDataArr[btnIndex].ID + "_description", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            //重啟typewriter
            TextMeshProTypewriterEffect thisTextMeshProTypewriterEffect = GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Description].GetComponent<TextMeshProTypewriterEffect>();
            // The typewriter is re-enabled and started by hand; if it is still playing from an
            // earlier click, it is stopped, played from 0 and started again, so the new text types
            // from the beginning.
            thisTextMeshProTypewriterEffect.enabled = true;
            thisTextMeshProTypewriterEffect.Start();
            thisTextMeshProTypewriterEffect.playOnEnable = true;
            if (thisTextMeshProTypewriterEffect.isPlaying)
            {
                thisTextMeshProTypewriterEffect.Stop();
                thisTextMeshProTypewriterEffect.Play(0);
                thisTextMeshProTypewriterEffect.Start();
            }
            //工作報酬
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_GiveMoney], string.Format("{0:0,0}", GlobalValues.GameValues.JobDataArr[btnIndex].GiveMoney), false, false);
            //輔助技能加成
            int thisHelpSkillMultiple = (int)System.Math.Round(JobExecute.GetHelpSkillMultiple() * GlobalValues.JOB_PARAMETER.RATE_ALL_GOOD_BONUS_MIN * 100);
            // The pay shown above uses {0:0,0}, which adds thousands separators and at least two
            // digits (5 shows as 05, 12000 as 12,000). The bonus is the help-skill sum times
            // RATE_ALL_GOOD_BONUS_MIN times 100, rounded; e.g. a sum of 3 with a minimum of 0.1
            // shows 30%.
            GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.HelpSkillBonusMultiple], thisHelpSkillMultiple + "%", false, false);
            //工作成功率等級
            float thisRate = JobExecute.GetRate();
            // Three text keys: at or above RATE_RANK_1 gives Rate1; from RATE_RANK_2 up to below
            // RATE_RANK_1 gives Rate2; from RATE_RANK_3 up to below RATE_RANK_2, or any negative
            // rate, gives Rate3. A non-negative rate below RATE_RANK_3 sets no text, so the
            // previous tier text stays.
            if (thisRate >= GlobalValues.JOB_PARAMETER.RATE_RANK_1)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate1", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            else if (thisRate < GlobalValues.JOB_PARAMETER.RATE_RANK_1 && thisRate >= GlobalValues.JOB_PARAMETER.RATE_RANK_2)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate2", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            else if ((thisRate < GlobalValues.JOB_PARAMETER.RATE_RANK_2 && thisRate >= GlobalValues.JOB_PARAMETER.RATE_RANK_3) || thisRate < 0)
            {
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.Job_Rate], GlobalValues.GameObjs.TextTableResLoadDic["JobInfo".ToLower()].GetFieldTextForLanguage("Rate3", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, false);
            }
            //workbtn
            if (GlobalValues.GameValues.JobDataArr[btnIndex].NeedActionTime + GlobalValues.GameValues.PlayerData.ActionTimeNow > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length + 1)
            {
                // Reached when the job's NeedActionTime plus the time already used exceeds the
                // time-state array length plus one, e.g. a need of 3 with 2 used and a length of 3
                // gives 5 > 4; the execute button is then disabled and labelled with Job_NoTime.
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>().interactable = false;
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponentInChildren<TextMeshProUGUI>().gameObject,
                GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Job_NoTime", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
            else
            {
                // The action-time images are reverted before this job's NeedActionTime is
                // previewed; the button is then enabled with the Job_Btn_Execute label.
                GlobalFuncs.RevertActionTimeImage();
                GlobalFuncs.ActionTimePreview(GlobalValues.GameValues.JobDataArr[btnIndex].NeedActionTime);
                GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponent<Button>().interactable = true;
                GlobalFuncs.SetText(GlobalValues.GameObjs.JobPanelObjsDict[GlobalValues.GameObjs.JobPanelObjsDict_ENUM.JobBtnExecute].GetComponentInChildren<TextMeshProUGUI>().gameObject,
                GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Job_Btn_Execute", GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);
            }
            //選擇工作2號切換按鈕圖案
            if (thisPanel.is_custom)
            {
                // Second restyling pass: every custom button except the one at btnIndex goes back
                // to its normal look by transition mode, using its normal colour, the normalSprite
                // its own BtnJobUnitCtrl recorded, or its animator's normal trigger.
                for (int i = thisPanel.custom_create_units.Length, j = 0; j < i; j++)
                {
                    if (j != btnIndex)
                    {
                        var tempBtn = thisPanel.custom_create_units[j].GetComponent<Button>();
                        if (tempBtn.transition == Selectable.Transition.ColorTint)
                        {
                            tempBtn.image.color = tempBtn.colors.normalColor;
                        }
                        else if (tempBtn.transition == Selectable.Transition.SpriteSwap)
                        {

                            // Reads the private field of another instance, which C# allows inside
                            // the same class.
                            tempBtn.image.sprite = thisPanel.custom_create_units[j].GetComponent<BtnJobUnitCtrl>().normalSprite;
                        }
                        else if (tempBtn.transition == Selectable.Transition.Animation)
                        {
                            tempBtn.animator.SetTrigger(tempBtn.animationTriggers.normalTrigger);
                        }
                    }
                }
            }
        }
        else
        {
            // Logs the ID of a clicked job the player does not own; the panel is left as it was.
            if (GlobalValues.GameValues.PlayerData.HasJobList.Any(ListUnit => ListUnit.ID == GlobalValues.GameValues.JobDataArr[btnIndex].ID) == false)
            {
                Debug.LogError("You don't have this job open,the id is:" + GlobalValues.GameValues.JobDataArr[btnIndex].ID);
            }
        }
    }
}
