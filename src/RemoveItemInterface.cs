using UnityEngine;

//interface of removing items in database, now it is only for achievement items.
public interface RemoveItemInterface
{

    /// <summary>
    /// By ref, so implementers may swap the caller's PlayerData itself.
    /// </summary>
    void Remove(ref PlayerData playerData, int removeID);
}
