/// <summary>
/// Wires the concept add, remove and init behaviours into the delegating base.
/// </summary>
public class UpdatePlayerConcept : UpdateItemAbstract
{

    public UpdatePlayerConcept()
    {
        addItem = new AddPlayerConcept();
        removeItem = new RemovePlayerConcept();
        initBehaviour = new InitPlayerHasConceptUnit();
    }
}
