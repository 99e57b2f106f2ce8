/*
 * Describes a job with a level, a rate, an icon number, an action-time cost, a money reward, four
 * stat requirements, a pass attribute string, a list of helper skill names and an open condition.
 * Every property is a plain field accessor. No setter clamps or validates, so out-of-range values
 * are kept exactly as assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class JobData : DataParent
{
    private int _lv = 0;
    /// <summary>
    /// RateVar1 defaults to 1 and Icon defaults to 200, so a record that never sets them still
    /// holds these values rather than zero.
    /// </summary>
    private float _RateVar1 = 1;
    private int _Icon = 200;
    private int _needActionTime = 0;
    private int _giveMoney = 0;
    private int _needStrength = 0;
    private int _needDrive = 0;
    private int _needCalculation = 0;
    private int _needPerformance = 0;
    /// <summary>
    /// PassAttribute starts null while HelpSkillList starts as an empty list, so only PassAttribute
    /// needs a null check before use.
    /// </summary>
    private string _passAttribute = null;
    private List<string> _helpSkillList = new List<string>();
    private int _openCondition = 0;

    public int LV
    {
        get
        {
            return _lv;
        }
        set
        {
            _lv = value;
        }
    }

    public float RateVar1
    {
        get
        {
            return _RateVar1;
        }
        set
        {
            _RateVar1 = value;
        }
    }

    public int Icon
    {
        get
        {
            return _Icon;
        }
        set
        {
            _Icon = value;
        }
    }

    public int NeedActionTime
    {
        get
        {
            return _needActionTime;
        }
        set
        {
            _needActionTime = value;
        }
    }

    public int GiveMoney
    {
        get
        {
            return _giveMoney;
        }
        set
        {
            _giveMoney = value;
        }
    }

    public int NeedStrength
    {
        get
        {
            return _needStrength;
        }
        set
        {
            _needStrength = value;
        }
    }

    public int NeedDrive
    {
        get
        {
            return _needDrive;
        }
        set
        {
            _needDrive = value;
        }
    }

    public int NeedCalculation
    {
        get
        {
            return _needCalculation;
        }
        set
        {
            _needCalculation = value;
        }
    }

    public int NeedPerformance
    {
        get
        {
            return _needPerformance;
        }
        set
        {
            _needPerformance = value;
        }
    }

    public string PassAttribute
    {
        get
        {
            return _passAttribute;
        }
        set
        {
            _passAttribute = value;
        }
    }

    /// <summary>
    /// HelpSkillList holds strings, not integers like the skill lists in EquipmentData and
    /// PlayerData, so its entries cannot be compared directly with those lists.
    /// </summary>
    public List<string> HelpSkillList
    {
        get
        {
            return _helpSkillList;
        }
        set
        {
            _helpSkillList = value;
        }
    }
    public int OpenCondition
    {
        get
        {
            return _openCondition;
        }
        set
        {
            _openCondition = value;
        }
    }

}
