/*
 * Holds one adventure table entry. NeedActionTime starts at 1 and keeps that value when the JSON
 * omits the key.
 */
using UnityEngine;
public class AdventureData : DataParent
{

    public int NeedActionTime
    {
        get { return _NeedActionTime; }
        set { _NeedActionTime = value; }
    }
    private int _NeedActionTime = 1;

    public int OpenWeek
    {
        get { return _OpenWeek; }
        set { _OpenWeek = value; }
    }
    private int _OpenWeek;







}
