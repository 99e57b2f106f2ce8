/*
 * Init step for held concepts; it returns the given data unchanged, including null.
 */
using UnityEngine;

public class InitPlayerHasConceptUnit : InitUnitInterface
{
    public DataParent InitUnit(int ID, DataParent data = null)
    {
        return data;
    }
}
