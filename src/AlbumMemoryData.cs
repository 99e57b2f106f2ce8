/*
 * Holds one album entry: an AVG ID and a file name added to the shared DataParent fields. Both are
 * stored unchanged, and the name starts empty rather than null.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class AlbumMemoryData : DataParent
{
    private int _AVGID = 0;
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


    private string _FileName = "";
    public string FileName
    {
        get
        {
            return _FileName;
        }

        set
        {
            _FileName = value;
        }
    }
}
