/*
 * Records one piece of equipment the player owns, with its own level, quality, four stat values,
 * custom skill list and modified counter, added to DataParent. Every property stores its value
 * unchanged. Unlike PlayerData's stats, these are never clamped or drawn on the HUD by their
 * setters.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class PlayerHasEquipItemUnit : DataParent
{

    /// <summary>
    /// LV, Quality and ModifiedTime start at 1 while the stats start at 0, so a freshly created
    /// unit already has level 1 and quality 1.
    /// </summary>
    private int _LV = 1;
    private int _Quality = 1;
    private int _strength = 0;
    private int _drive = 0;
    private int _calculation = 0;
    private int _performance = 0;
    private List<int> _CustomSkillList = new List<int>();
    private int _ModifiedTime = 1;

    public int LV
    {
        get
        {
            return _LV;
        }

        set
        {
            _LV = value;
        }
    }

    public int Quality
    {
        get
        {
            return _Quality;
        }

        set
        {
            _Quality = value;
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
            _strength = value;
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
            _drive = value;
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
            _calculation = value;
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
            _performance = value;
        }
    }

    /// <summary>
    /// CustomSkillList returns the live list, so skills added through the getter change this unit
    /// directly.
    /// </summary>
    public List<int> CustomSkillList
    {
        get
        {
            return _CustomSkillList;
        }

        set
        {
            _CustomSkillList = value;
        }
    }

    public int ModifiedTime
    {
        get
        {
            return _ModifiedTime;
        }

        set
        {
            _ModifiedTime = value;
        }
    }
}
