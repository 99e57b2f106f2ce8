/*
 * Holds the mutable state of one player run: calendar position, money, stats and progress
 * counters, plus lists and dictionaries of owned equipment, items, skills, quests, jobs, shops and
 * story flags. Most numeric setters clamp the incoming value and then push it to a main panel text
 * object through GlobalFuncs, so assigning a property both stores it and redraws the HUD. Turns
 * also writes zero-padded month and day strings into GlobalValues.GameValues. Bugs runs
 * DebuffHandle.DebuffCheck, and IsDigital toggles two filters on Camera.main. Those setters need
 * the main panel objects and the main camera in place before they are assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using System;
using DG.Tweening;

public class PlayerData : DataParent
{
    private string _name = "";
    private string _lang = "";
    /// <summary>
    /// Turns, Week, ActionTimeNow, TimeNow and DevelopLV start at 1 rather than 0. Field
    /// initialisers bypass the setters, so creating the object updates no HUD text until each
    /// property is assigned.
    /// </summary>
    private int _turns = 1;
    private int _week = 1;
    private int _actionTimeNow = 1;
    private int _timeNow = 1;
    private int _leftActionTime = 0;
    private int _money = 0;
    private int _EarnedMoney = 0;
    private int _bugs = 0;
    private int _InventionTime = 0;
    private List<int> _HasDebuffList = new List<int>();
    private int _DebuffGameOverCountdown = -1;
    /// <summary>
    /// Each current stat has a matching Base field below. The current stats are clamped and drawn
    /// on the HUD by their setters; the Base fields are stored as given.
    /// </summary>
    private int _strength = 0;
    private int _drive = 0;
    private int _calculation = 0;
    private int _performance = 0;
    private int _strengthBase = 0;
    private int _driveBase = 0;
    private int _calculationBase = 0;
    private int _performanceBase = 0;
    private int _AssessmentDay = 0;
    private int _Assessment = 0;
    private int _Popularity = 0;
    private int _IdolSync = 0;
    private int _PwrSave = 0;
    private int _publicOpinion = 0;
    private int _masterLove = 0;
    private string _date = "2020-05-05";
    /// <summary>
    /// The collection fields all start empty, so a fresh PlayerData can be iterated and added to
    /// without null checks. Their setters replace the whole collection with the one passed in.
    /// </summary>
    private List<int> _equipNow = new List<int>();
    private List<PlayerHasEquipItemUnit> _hasEquipItems = new List<PlayerHasEquipItemUnit>();
    private List<int> _hasBackpackItems = new List<int>();
    private List<int> _hasSkills = new List<int>();
    private List<int> _HasIdeaList = new List<int>();
    private int _DevelopLV = 1;
    private List<int> _HasConceptList = new List<int>();
    private List<PlayerHasJobUnit> _HasJobList = new List<PlayerHasJobUnit>();
    private List<int> _HasAdventureList = new List<int>();
    private List<int> _HadAVGIDList = new List<int>();
    private List<PlayerHasShopUnit> _HasShopList = new List<PlayerHasShopUnit>();
    private Dictionary<int, int> _CountdownAVGTurnDict = new Dictionary<int, int>();
    private Dictionary<string, bool> _SetActiveDict = new Dictionary<string, bool>();
    private Dictionary<string, string> _DialogueVarDict = new Dictionary<string, string>();
    private List<int> _HasQuestList = new List<int>();
    private List<int> _HasQuestNewTipList = new List<int>();
    private List<int> _HasAinoTalkList = new List<int>();
    private List<int> _ThisTurnAdventureAVGIDList = new List<int>();


    public string Name
    {
        get
        {
            return _name;
        }

        set
        {
            _name = value;
        }
    }

    public string Lang
    {
        get
        {
            return _lang;
        }

        set
        {
            _lang = value;
        }
    }

    public int Turns
    {
        get
        {
            return _turns;
        }

        set
        {
            _turns = value;

            // Month starts at 6 and day at 1. The chain below then maps the turn onto a calendar:
            // turns 1 to 30 are June, 31 to 61 July, 62 to 92 August and 93 to 122 September. For
            // example, Turns = 45 takes the second branch, giving day 45 − 30 = 15 and month 7.
            int month = 6;
            int day = 1;


            if (_turns < 31)
            {
                day = _turns;

            }
            else if (_turns >= 31 && _turns < 62)
            {
                day = _turns - 30;
                month = 7;
            }
            else if (_turns >= 62 && _turns < 93)
            {
                day = _turns - 61;
                month = 8;
            }
            else if (_turns >= 93 && _turns < 123)
            {
                day = _turns - 92;
                month = 9;
            }

            // The month and day numbers go to their own HUD text objects. The same values are then
            // stored as two-digit strings, so month 7 becomes "07" and day 15 stays "15".
            GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Month], month);

            GlobalFuncs.SetMyNumber(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Turns_Day], day);

            if (month < 10)
            {
                GlobalValues.GameValues.Month = "0" + month;
            }
            else
            {
                GlobalValues.GameValues.Month = month.ToString();
            }

            if (day < 10)
            {
                GlobalValues.GameValues.Day = "0" + day;
            }
            else
            {
                GlobalValues.GameValues.Day = day.ToString();
            }

            //距離結束還有幾天

            int DayLeft = GlobalValues.GAME_PARAMETER.TURNS_MAX - _turns + 1;

            // DayLeft counts the current turn as still remaining. If TURNS_MAX were 120, Turns 120
            // would show 1, and Turns 125 would give −4, which is raised to 0 here.
            if (DayLeft < 0) DayLeft = 0;


            GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_EndDay], DayLeft.ToString(), false, false);


        }
    }

    public int Week
    {
        get
        {
            return _week;
        }

        set
        {

            // Values above 7 wrap to 1, so stepping past 7 starts the week again. Zero or negative
            // values are stored unchanged.
            if (value > 7)
            {
                _week = 1;
            }
            else
            {
                _week = value;
            }

            // The label is read from the "uitext" table under the key "Week_" plus the number, for
            // example "Week_3", in the language taken from settings.
            GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Week], GlobalValues.GameObjs.TextTableResLoadDic["UIText".ToLower()].GetFieldTextForLanguage("Week_" + _week, GlobalFuncs.GetSettingValue<string>(GlobalValues.SETTING_PARAMETER.GET_VALUE_ENUM.LANGUAGE)), false, true);

            TMPro.TextMeshProUGUI TMP = GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Week].GetComponent<TMPro.TextMeshProUGUI>();

            // Day 7 is drawn red and every other day white. The colour is set on every assignment,
            // so an earlier red does not carry over to the next day.
            if (_week == 7)
            {
                TMP.color = Color.red;
            }
            else
            {
                TMP.color = Color.white;
            }
        }
    }

    public int ActionTimeNow
    {
        get
        {
            return _actionTimeNow;
        }

        set
        {
            // Clamped to the range 1 through the length of ACTION_TIME_STATE_ARR: 0 or below
            // becomes 1, and anything past the length becomes the length. Unlike most setters
            // here, it updates no HUD text.
            if (value > GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length)
            {
                _actionTimeNow = GlobalValues.TimeStateValues.ACTION_TIME_STATE_ARR.Length;
            }
            else if (value <= 0)
            {
                _actionTimeNow = 1;
            }
            else
            {
                _actionTimeNow = value;
            }

        }
    }

    public int TimeNow
    {
        get
        {
            return _timeNow;
        }

        set
        {
            // Capped at the length of TIME_STATE_CLASS_NAME_ARR. Negative values become 1, while 0
            // falls through to the last branch and is stored as 0.
            if (value > GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length)
            {
                _timeNow = GlobalValues.TimeStateValues.TIME_STATE_CLASS_NAME_ARR.Length;
            }
            else if (value < 0)
            {
                _timeNow = 1;
            }
            else
            {
                _timeNow = value;
            }

        }
    }

    public int LeftActionTime
    {
        get
        {
            return _leftActionTime;
        }

        // LeftActionTime has no clamp and no HUD update; any value is stored as given.
        set
        {
            _leftActionTime = value;
        }
    }

    public int Money
    {
        get
        {
            return _money;
        }

        set
        {
            // Money is kept between 0 and PLAYER_MONEY_MAX: −50 becomes 0, and any value at or
            // above the cap becomes the cap. The stored amount, not the requested one, is sent to
            // the HUD.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _money = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _money = 0;
            }

            else _money = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Money], _money);
        }
    }

    public int EarnedMoney
    {
        get
        {
            return _EarnedMoney;
        }

        set
        {
            // Uses the same clamp as Money but updates no HUD, so changes to it are not shown on
            // the panel.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _EarnedMoney = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _EarnedMoney = 0;
            }

            else _EarnedMoney = value;
        }
    }

    public int Bugs
    {
        get
        {
            return _bugs;
        }

        set
        {
            // Bugs uses its own fixed range of 0 to 100 instead of PLAYER_MONEY_MAX, so 130 is
            // stored as 100.
            if (value >= 100)
            {
                _bugs = 100;
            }
            else if (value <= 0)
            {
                _bugs = 0;

            }
            else
            {
                _bugs = value;

            }
            // The debuff check runs only once GlobalValues.GameValues.PlayerData has been set, so
            // assigning Bugs on an instance not yet stored there skips the check but still updates
            // the display. The check comes after the clamp, so the stored value is already final
            // when it runs.
            if (GlobalValues.GameValues.PlayerData != null)
            {
                DebuffHandle.DebuffCheck();
            }


            // This NumberChange call passes extra arguments (false, 0.05f and the label "Bugs")
            // that the other counters leave at their defaults.
            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Bugs], _bugs, false, 0.05f, "Bugs");
        }
    }

    public int InventionTime
    {
        get
        {
            return _InventionTime;
        }

        set
        {
            // InventionTime uses the same 0 to PLAYER_MONEY_MAX clamp as the money fields but
            // draws nothing.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _InventionTime = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _InventionTime = 0;
            }
            else _InventionTime = value;
        }
    }

    public List<int> HasDebuffList
    {
        get
        {
            return _HasDebuffList;
        }

        set
        {
            _HasDebuffList = value;
        }
    }

    public int DebuffGameOverCountdown
    {
        get
        {
            return _DebuffGameOverCountdown;
        }

        // Unlike the clamped counters, DebuffGameOverCountdown accepts any value, including its
        // negative default.
        set
        {
            _DebuffGameOverCountdown = value;
        }
    }

    public int Strength
    {
        get
        {
            return _strength;
        }

        set
        {
            // Strength, Drive, Calculation and Performance share one pattern: clamp to 0 through
            // PLAYER_MONEY_MAX, then update their own HUD text with the stored value. For example,
            // −3 is stored and shown as 0.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _strength = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _strength = 0;
            }
            else _strength = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Strength], _strength);
        }
    }

    public int Drive
    {
        get
        {
            return _drive;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _drive = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _drive = 0;
            }
            else _drive = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Drive], _drive);
        }
    }

    public int Calculation
    {
        get
        {
            return _calculation;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _calculation = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _calculation = 0;
            }
            else _calculation = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Calculation], _calculation);
        }
    }

    public int Performance
    {
        get
        {
            return _performance;
        }

        set
        {

            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _performance = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _performance = 0;

            }
            else
            {
                _performance = value;

            }


            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Performance], _performance);
        }
    }

    public int StrengthBase
    {
        get
        {
            return _strengthBase;
        }

        // The Base stats have no clamp and no HUD update, so negative or oversized values are kept
        // exactly as assigned.
        set
        {
            _strengthBase = value;
        }
    }

    public int DriveBase
    {
        get
        {
            return _driveBase;
        }

        set
        {
            _driveBase = value;
        }
    }

    public int CalculationBase
    {
        get
        {
            return _calculationBase;
        }

        set
        {
            _calculationBase = value;
        }
    }

    public int PerformanceBase
    {
        get
        {
            return _performanceBase;
        }

        set
        {
            _performanceBase = value;
        }
    }

    public int AssessmentDay
    {
        get
        {
            return _AssessmentDay;
        }

        set
        {
            // Clamped like the other counters, but written with SetText as a plain string, unlike
            // Assessment below, which goes through NumberChange.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _AssessmentDay = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _AssessmentDay = 0;
            }
            else _AssessmentDay = value;

            GlobalFuncs.SetText(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_AssessmentDay], _AssessmentDay.ToString(), false, false);
        }
    }


    public int Assessment
    {
        get
        {
            return _Assessment;
        }

        set
        {
            // Assessment, Popularity, IdolSync and PwrSave share the clamp-then-NumberChange
            // pattern. Each writes to its own Text_Player_ entry, which must exist in
            // MainPanelObjsDict or the dictionary indexer throws.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _Assessment = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _Assessment = 0;
            }
            else _Assessment = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Assessment], _Assessment);
        }
    }

    public int Popularity
    {
        get
        {
            return _Popularity;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _Popularity = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _Popularity = 0;
            }
            else _Popularity = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_Popularity], _Popularity);
        }
    }

    public int IdolSync
    {
        get
        {
            return _IdolSync;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _IdolSync = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _IdolSync = 0;
            }
            else _IdolSync = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_IdolSync], _IdolSync);
        }
    }

    public int PwrSave
    {
        get
        {
            return _PwrSave;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _PwrSave = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _PwrSave = 0;
            }
            else _PwrSave = value;

            GlobalFuncs.NumberChange(GlobalValues.GameObjs.MainPanelObjsDict[GlobalValues.GameObjs.MainPanelObjsDict_ENUM.Text_Player_PwrSave], _PwrSave);
        }
    }


    public string Date
    {
        get
        {
            return _date;
        }

        // Date is stored as given; nothing checks its format.
        set
        {
            _date = value;
        }
    }

    public int PublicOpinion
    {
        get
        {
            return _publicOpinion;
        }

        set
        {
            // PublicOpinion and MasterLove are clamped to 0 through PLAYER_MONEY_MAX but have no
            // HUD text, so changes to them do not appear on the main panel.
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _publicOpinion = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;

            }
            else if (value <= 0)
            {
                _publicOpinion = 0;

            }
            else
            {
                _publicOpinion = value;

            }
        }
    }

    public int MasterLove
    {
        get
        {
            return _masterLove;
        }

        set
        {
            if (value >= GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX)
            {
                _masterLove = GlobalValues.GAME_PARAMETER.PLAYER_MONEY_MAX;
            }
            else if (value <= 0)
            {
                _masterLove = 0;

            }
            else
            {
                _masterLove = value;

            }
        }
    }

    /// <summary>
    /// EquipNowList holds integers, while HasEquipmentList holds full PlayerHasEquipItemUnit
    /// records. These getters return the live lists, so adding or removing through them changes the
    /// player state directly.
    /// </summary>
    public List<int> EquipNowList
    {
        get
        {
            return _equipNow;
        }

        set
        {
            _equipNow = value;
        }
    }


    public List<PlayerHasEquipItemUnit> HasEquipmentList
    {
        get
        {
            return _hasEquipItems;
        }

        set
        {
            _hasEquipItems = value;
        }
    }

    public List<int> HasBackpackItemList
    {
        get
        {
            return _hasBackpackItems;
        }

        set
        {
            _hasBackpackItems = value;
        }
    }

    public List<int> HasSkillList
    {
        get
        {
            return _hasSkills;
        }

        set
        {
            _hasSkills = value;
        }
    }

    public List<int> HasIdeaList
    {
        get
        {
            return _HasIdeaList;
        }

        set
        {
            _HasIdeaList = value;
        }
    }

    /// <summary>
    /// DevelopLV starts at 1 and its setter stores any value, with no clamp or HUD update.
    /// </summary>
    public int DevelopLV
    {
        get
        {
            return _DevelopLV;
        }

        set
        {
            _DevelopLV = value;
        }
    }

    public List<int> HasConceptList
    {
        get
        {
            return _HasConceptList;
        }

        set
        {
            _HasConceptList = value;
        }
    }

    public List<PlayerHasJobUnit> HasJobList
    {
        get
        {
            return _HasJobList;
        }

        set
        {
            _HasJobList = value;
        }
    }


    public List<int> HasAdventureList
    {
        get
        {
            return _HasAdventureList;
        }

        set
        {
            _HasAdventureList = value;
        }
    }


    /// <summary>
    /// HasAVGList reads and writes the field _HadAVGIDList; the names differ, but it is the same
    /// list.
    /// </summary>
    public List<int> HasAVGList
    {
        get
        {
            return _HadAVGIDList;
        }

        set
        {
            _HadAVGIDList = value;
        }
    }

    public List<PlayerHasShopUnit> HasShopList
    {
        get
        {
            return _HasShopList;
        }

        set
        {
            _HasShopList = value;
        }
    }

    /// <summary>
    /// CountdownAVGTurnDict maps one integer to another. Adding a key that is already present with
    /// Add throws, while assigning through the indexer overwrites the entry.
    /// </summary>
    public Dictionary<int, int> CountdownAVGTurnDict
    {
        get
        {
            return _CountdownAVGTurnDict;
        }

        set
        {
            _CountdownAVGTurnDict = value;
        }
    }

    public Dictionary<string, bool> SetActiveDict
    {
        get
        {
            return _SetActiveDict;
        }

        set
        {
            _SetActiveDict = value;
        }
    }

    public Dictionary<string, string> DialogueVarDict
    {
        get
        {
            return _DialogueVarDict;
        }

        set
        {
            _DialogueVarDict = value;
        }
    }

    public List<int> HasQuestList
    {
        get
        {
            return _HasQuestList;
        }

        set
        {
            _HasQuestList = value;
        }
    }

    public List<int> HasQuestNewTipList
    {
        get
        {
            return _HasQuestNewTipList;
        }

        set
        {
            _HasQuestNewTipList = value;
        }
    }

    public List<int> HasAinoTalkList
    {
        get
        {
            return _HasAinoTalkList;
        }

        set
        {
            _HasAinoTalkList = value;
        }
    }

    public List<int> ThisTurnAdventureAVGIDList
    {
        get
        {
            return _ThisTurnAdventureAVGIDList;
        }

        set
        {
            _ThisTurnAdventureAVGIDList = value;
        }
    }

    private bool _IsDigital=false;  
    public bool IsDigital
    {
        get
        {
            return _IsDigital;
        }

        set
        {
            _IsDigital = value;
            // Each assignment fetches both filter components from Camera.main and sets their
            // enabled flags to the new value, so the two filters turn on and off together.
            // Camera.main must exist and carry both components when this is assigned.
            CameraFilterPack_AAA_SuperComputer superComputer = Camera.main.GetComponent<CameraFilterPack_AAA_SuperComputer>();
            CameraFilterPack_TV_Chromatical superChromatical = Camera.main.GetComponent<CameraFilterPack_TV_Chromatical>();

            superComputer.enabled = _IsDigital;
            superChromatical.enabled = _IsDigital;
        }
    }

    /// <summary>
    /// Tutorial IDs are stored as strings. Like the other collections, the list starts empty and
    /// the setter replaces it as a whole.
    /// </summary>
    private List<string> _HasTutorialIDList = new List<string>();
    public List<string> HasTutorialList
    {
        get
        {
            return _HasTutorialIDList;
        }

        set
        {
            _HasTutorialIDList = value;
        }
    }

    
}
