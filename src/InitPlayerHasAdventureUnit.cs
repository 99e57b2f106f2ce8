/*
 * Init step for held adventures; it ignores its arguments and always returns null.
 */
using UnityEngine;

public class InitPlayerHasAdventureUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return null;
    }
}
