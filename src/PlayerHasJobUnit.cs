/*
 * Tracks a job the player holds with a single GoodTime counter added to DataParent, stored without
 * checks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class PlayerHasJobUnit : DataParent
{
    private int _GoodTime = 0;
    public int GoodTime
    {
        get
        {
            return _GoodTime;
        }

        set
        {
            _GoodTime = value;
        }
    }
}
