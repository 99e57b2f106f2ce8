using UnityEngine;

/// <summary>
/// Wires the AVG add, remove and init handlers into the fields of UpdateItemAbstract.
/// </summary>
public class UpdatePlayerAVG : UpdateItemAbstract
{
    public UpdatePlayerAVG()
    {
        addItem = new AddPlayerAVG();
        removeItem = new RemovePlayerAVG();
        initBehaviour = new InitPlayerHasAVGUnit();
    }
}
