/*
 * Holds a list of file names, filled from its JSON table by DataManager's reflective loader.
 */
using System.Collections.Generic;
using UnityEngine;

public class AVGRoleIDWithFileData : DataParent
{

    public List<string> FileNameList
    {
        get { return _FileNameList; }
        set { _FileNameList = value; }
    }
    private List<string> _FileNameList = new List<string>();



}
