/*
 * Describes a quest by an AVG ID plus type, colour and icon numbers. All are plain integers with
 * no validation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using System;
using DG.Tweening;

public class QuestData : DataParent
{
    private int _AVGID = 0;
    private int _Type = 0;
    private int _Color = 0;
    private int _Icon = 0;

    public int AVGID
    {
        get
        {
            return _AVGID;
        }

        set
        {
            _AVGID = value;
        }
    }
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

    /// <summary>
    /// This int property named Color hides UnityEngine.Color inside the class, so code here that
    /// needs the Unity type has to qualify it.
    /// </summary>
    public int Color
    {
        get
        {
            return _Color;
        }

        set
        {
            _Color = value;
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
}
