using UnityEngine;

/// <summary>
/// Wires the adventure add, remove and init handlers into the fields of UpdateItemAbstract.
/// </summary>
public class UpdatePlayerAdventure : UpdateItemAbstract
{
    public UpdatePlayerAdventure()
    {
        addItem = new AddPlayerAdventure();
        removeItem = new RemovePlayerAdventure();
        initBehaviour = new InitPlayerHasAdventureUnit();
    }
}
