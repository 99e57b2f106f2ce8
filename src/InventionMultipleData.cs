/*
 * Holds a row that pairs a development level and a quality with two float multipliers, one for
 * attributes and one for cost. Both multipliers default to 0f rather than 1f, so a record whose
 * values are never filled carries zero factors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class InventionMultipleData : DataParent
{
    private int _DevelopLV = 0;
    private int _Quality = 0;
    private float _AttrMultiple = 0f;
    private float _CostMultiple = 0f;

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

    public float AttrMultiple
    {
        get
        {
            return _AttrMultiple;
        }

        set
        {
            _AttrMultiple = value;
        }
    }

    public float CostMultiple
    {
        get
        {
            return _CostMultiple;
        }

        set
        {
            _CostMultiple = value;
        }
    }
}
