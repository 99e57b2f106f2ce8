/*
 * Holds a list of integer IDs, filled from its JSON table by DataManager's reflective loader.
 */
using System.Collections.Generic;
using UnityEngine;
public class AVGCloseData : DataParent
{

    public List<int> CloseIDList
    {
        get { return _CloseIDList; }
        set { _CloseIDList = value; }
    }
    private List<int> _CloseIDList = new List<int>();




}
