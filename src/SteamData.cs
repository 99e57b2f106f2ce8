/*
 * Pairs an APIName string with a list of condition strings, added to DataParent. Both start empty
 * rather than null and are stored without checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class SteamData : DataParent
{

    private string _APIName = "";

    private List<string> _ConditionList = new List<string>();

    public string APIName
    {
        get
        {
            return _APIName;
        }

        set
        {
            _APIName = value;
        }
    }

    public List<string> ConditionList
    {
        get
        {
            return _ConditionList;
        }

        set
        {
            _ConditionList = value;
        }
    }
}
