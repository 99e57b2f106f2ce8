/*
 * Describes an invention by the ID it grants, a money cost and the list of concept IDs it needs.
 * All three are stored without checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class InventionData : DataParent
{
    private int _GotID = 0;
    public int GotID
    {
        get
        {
            return _GotID;
        }

        set
        {
            _GotID = value;
        }
    }

    private int _NeedMoney = 0;
    public int NeedMoney
    {
        get
        {
            return _NeedMoney;
        }

        set
        {
            _NeedMoney = value;
        }
    }


    /// <summary>
    /// Unlike the other list fields in these classes, this one starts as null, so code that reads
    /// it before it is assigned gets null and must handle it.
    /// </summary>
    private List<int> _NeedConceptIDList = null;
    public List<int> NeedConceptIDList
    {
        get
        {
            return _NeedConceptIDList;
        }

        set
        {
            _NeedConceptIDList = value;
        }
    }

}
