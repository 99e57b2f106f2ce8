/*
 * Records a shop entry held by the player, with an inventory count added to DataParent.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class PlayerHasShopUnit : DataParent
{
    private int _Inventory = 0;
    public int Inventory
    {
        get
        {
            return _Inventory;
        }

        set
        {
            // Zero or negative inventory is stored as 0, so setting −3 leaves the count at 0.
            if(value <= 0)
            {
                _Inventory = 0;
            }
            else
            {
                _Inventory = value;
            }
        }
    }
}
