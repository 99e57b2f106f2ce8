/*
 * Holds one entry of the AinoTalk table. TimeNow starts at "0" and Type at 1, and each keeps that
 * value when the JSON lacks its key.
 */
using System;
using UnityEngine;
public class AinoTalkData : DataParent
{

    public string TimeNow
    {
        get { return _TimeNow; }
        set { _TimeNow = value; }
    }
    private string _TimeNow = "0";

    public int Type
    {
        get { return _Type; }
        set { _Type = value; }
    }
    private int _Type = 1;

    public bool IsPlayOneTime
    {
        get { return _IsPlayOneTime; }
        set { _IsPlayOneTime = value; }
    }
    private bool _IsPlayOneTime;

    /// <summary>
    /// The loader matches JSON keys to the property names AVGCondition and SkipAVGCondition, not to
    /// the backing fields _Condition and _SkipCondition.
    /// </summary>
    public string AVGCondition
    {
        get { return _Condition; }
        set { _Condition = value; }
    }
    private string _Condition;

    public string SkipAVGCondition
    {
        get { return _SkipCondition; }
        set { _SkipCondition = value; }
    }
    private string _SkipCondition;



}
