/*
 * Holds one entry of the AVG table: two ints, two strings and two string lists. DataManager's
 * loader fills them by matching JSON keys to these exact property names, and any key it does not
 * find leaves that property's initial value in place.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class AVGData : DataParent
{
    public int TipIcon
    {
        get { return _TipIcon; }
        set { _TipIcon = value; }
    }

    private int _TipIcon;

    public int Type
    {
        get { return _Type; }
        set { _Type = value; }
    }

    private int _Type;

    public string Turn
    {
        get { return _Turn; }
        set { _Turn = value; }
    }
    private string _Turn = "";

    public string TimeState
    {
        get { return _TimeState; }
        set { _TimeState = value; }
    }
    private string _TimeState = "";

    /// <summary>
    /// At load a List&lt;string&gt; accepts either a JSON array or one '&amp;'-joined string, so
    /// "a&amp;b" becomes two entries.
    /// </summary>
    public List<string> ResultList
    {
        get { return _ResultList; }
        set { _ResultList = value; }
    }
    private List<string> _ResultList = new List<string>();

    public List<string> ConditionList
    {
        get { return _ConditionList; }
        set { _ConditionList = value; }
    }
    private List<string> _ConditionList = new List<string>();





}
