/*
 * Describes a shop listing: the sold item's ID, its cost, a stock count and a list of condition
 * strings. Unlike PlayerHasShopUnit.Inventory, Inventory here keeps negative values unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class ShopData : DataParent
{
    private int _SellID = 0;
    private int _Cost= 0;
    private int _Inventory = 0;
    private List<string> _ConditionList = new List<string>();

    public int SellID
    {
        get
        {
            return _SellID;
        }

        set
        {
            _SellID = value;
        }
    }

    public int Cost
    {
        get
        {
            return _Cost;
        }

        set
        {
            _Cost = value;
        }
    }
    public int Inventory
    {
        get
        {
            return _Inventory;
        }

        set
        {
            _Inventory = value;
        }
    }

    /// <summary>
    /// ConditionList starts empty and is returned live, so entries added through the getter change
    /// this listing.
    /// </summary>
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
