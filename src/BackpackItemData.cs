/*
 * Describes a backpack item as an ItemDataParent with a type, an icon number and five stat
 * amounts. Every property stores and returns its field with no range check, and all of them start
 * at zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using System;
using DG.Tweening;

public class BackpackItemData : ItemDataParent
{
    private int _Type = 0;
    public int Type
    {
        get
        {
            return _Type;
        }

        set
        {
            _Type = value;
        }
    }

    private int _Icon = 0;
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
    /// <summary>
    /// The stat properties carry a Set_ prefix, unlike the same stats on EquipmentData and
    /// PlayerData, so code that copies values between these classes has to pair the names up by
    /// hand.
    /// </summary>
    private int _Strength = 0;
    public int Set_Strength
    {
        get
        {
            return _Strength;
        }

        set
        {
            _Strength = value;
        }
    }


    private int _Drive = 0;
    public int Set_Drive
    {
        get
        {
            return _Drive;
        }

        set
        {
            _Drive = value;
        }
    }


    private int _Calculation = 0;
    public int Set_Calculation
    {
        get
        {
            return _Calculation;
        }

        set
        {
            _Calculation = value;
        }
    }


    private int _Performance = 0;
    public int Set_Performance
    {
        get
        {
            return _Performance;
        }

        set
        {
            _Performance = value;
        }
    }

    /// <summary>
    /// Set_Bugs is stored as given here; the 0 to 100 clamp exists only in PlayerData.Bugs.
    /// </summary>
    private int _Bugs = 0;
    public int Set_Bugs
    {
        get
        {
            return _Bugs;
        }

        set
        {
            _Bugs = value;
        }
    }
}
