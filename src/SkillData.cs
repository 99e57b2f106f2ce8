/*
 * Adds a single integer icon number, defaulting to 0, to the DataParent fields for a skill.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class SkillData : DataParent
{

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
}
