/*
 * Holds achievement data: a string list, an int list and a string-to-bool dictionary. Only the
 * dictionary starts non-null; both lists stay null until assigned.
 */
using System.Collections.Generic;

public class AchievementData : DataParent
{
    private List<string> _CGList;
    public List<string> CGList{ get{ return _CGList; } set{ _CGList = value; } }
    private List<int> _AVGList;
    public List<int> AVGList{ get{ return _AVGList; } set{ _AVGList = value; } }
    private Dictionary<string, bool> _SetActiveDict = new Dictionary<string, bool>();
    public Dictionary<string, bool> SetActiveDict { get { return _SetActiveDict; } set { _SetActiveDict = value; } }
}
