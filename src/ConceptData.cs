/*
 * Records a concept as three integers, Head, Body and Limbs, added to the DataParent fields. Each
 * is a plain field with no validation, and each defaults to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class ConceptData : DataParent
{
    private int _Head = 0;
    public int Head
    {
        get
        {
            return _Head;
        }

        set
        {
            _Head = value;
        }
    }

    private int _Body = 0;
    public int Body
    {
        get
        {
            return _Body;
        }

        set
        {
            _Body = value;
        }
    }

    private int _Limbs = 0;
    public int Limbs
    {
        get
        {
            return _Limbs;
        }

        set
        {
            _Limbs = value;
        }
    }

}
