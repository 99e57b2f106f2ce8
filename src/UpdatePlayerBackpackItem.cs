using UnityEngine;

/// <summary>
/// Wires the backpack item add, remove and init handlers into the fields of UpdateItemAbstract.
/// </summary>
public class UpdatePlayerBackpackItem : UpdateItemAbstract
{
    public UpdatePlayerBackpackItem()
    {
        addItem = new AddPlayerBackpackItem();
        removeItem = new RemovePlayerBackpackItem();
        initBehaviour = new InitPlayerHasBackpackItemUnit();
    }
}
