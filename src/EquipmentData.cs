/*
 * Defines an equipment template as an item with a quality, four stat values and a list of skill
 * IDs. All properties store their values unchanged. The stat names match PlayerData and
 * PlayerHasEquipItemUnit rather than BackpackItemData's Set_ names.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class EquipmentData : ItemDataParent
{
    private int _Quality = 0;
    private int _strength = 0;
    private int _drive = 0;
    private int _calculation = 0;
    private int _performance = 0;
    /// <summary>
    /// SkillList returns this live list, so callers that add to it change the record directly. The
    /// setter stores the given list itself rather than a copy.
    /// </summary>
    private List<int> _skillList = new List<int>();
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

    public List<int> SkillList
    {
        get
        {
            return _skillList;
        }

        set
        {
            _skillList = value;
        }
    }
}
