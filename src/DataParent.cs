/*
 * Base class for every record type here, giving each one an integer ID, a name string, a
 * description string and a note. The strings start empty rather than null, so readers can use them
 * without a null check unless something assigns null. No setter validates its value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class DataParent
{
    private int _id = 0;
    private string _lang_name = "";
    private string _lang_description = "";
    private string _note = "";

    public string Lang_Name
    {
        get
        {
            return _lang_name;
        }

        set
        {
            _lang_name = value;
        }
    }

    public int ID
    {
        get
        {
            return _id;
        }

        set
        {
            _id = value;
        }
    }

    public string Lang_Description
    {
        get
        {
            return _lang_description;
        }

        set
        {
            _lang_description = value;
        }
    }


    public string Note
    {
        get
        {
            return _note;
        }

        set
        {
            _note = value;
        }
    }
}
