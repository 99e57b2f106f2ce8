/*
 * Init step for held AVG entries; it ignores its arguments and always returns null.
 */
using UnityEngine;

public class InitPlayerHasAVGUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return null;
    }
}
