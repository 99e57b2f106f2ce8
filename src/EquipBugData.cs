/*
 * Holds a Min and Max pair and an integer list named FileNameList, added to DataParent. Nothing
 * checks that Min is not above Max. The list starts empty, and the setter replaces it with
 * whatever list it is given.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class EquipBugData : DataParent
{
    private int _Min = 0;
    public int Min
    {
        get
        {
            return _Min;
        }

        set
        {
            _Min = value;
        }
    }

    private int _Max = 0;
    public int Max
    {
        get
        {
            return _Max;
        }

        set
        {
            _Max = value;
        }
    }

    private List<int> _FileNameList = new List<int>();
    public List<int> FileNameList
    {
        get
        {
            return _FileNameList;
        }

        set
        {
            _FileNameList = value;
        }
    }
}
