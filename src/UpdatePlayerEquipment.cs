/// <summary>
/// Wires the equipment add, remove and init behaviours into the delegating base.
/// </summary>
public class UpdatePlayerEquipment : UpdateItemAbstract
{

    public UpdatePlayerEquipment()
    {
        addItem = new AddPlayerEquipment();
        removeItem = new RemovePlayerEquipment();
        initBehaviour = new InitPlayerHasEquipmentUnit();
    }
}
