/*
 * Init step for held backpack items; it ignores its arguments and always returns null.
 */
using UnityEngine;

public class InitPlayerHasBackpackItemUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return null;
    }
}
