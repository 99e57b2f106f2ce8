/*
 * Delegates init, add and remove calls to three behaviour objects. Each subclass assigns them in
 * its constructor. Any behaviour left unset makes its call throw.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class UpdateItemAbstract {
    public InitUnitInterface initBehaviour;
    public AddItemInterface addItem;
    public RemoveItemInterface removeItem;

	public UpdateItemAbstract() {

	}

    public DataParent InitUnit(int ID, DataParent referenceData = null)
    {
        return initBehaviour.InitUnit(ID, referenceData);
    }

    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        addItem.Add(ref playerData, ID, isFirst, data);
    }

    public void Remove(ref PlayerData playerData, int removeID)
    {
        removeItem.Remove(ref playerData, removeID);
    }
}
