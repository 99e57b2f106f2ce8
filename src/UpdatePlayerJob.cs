/// <summary>
/// Wires the job add, remove and init behaviours into the base.
/// </summary>
public class UpdatePlayerJob : UpdateItemAbstract {
    public UpdatePlayerJob()
    {
        addItem = new AddPlayerJob();
        removeItem = new RemovePlayerJob();
        initBehaviour = new InitPlayerHasJobUnit();
    }
}
