using UnityEngine;

//interface of achieving items in database, now it is only for achievement items.
public interface AddItemInterface
{

    /// <summary>
    /// playerData is by ref, so implementers may replace the caller's record.
    /// </summary>
    void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null);
}
