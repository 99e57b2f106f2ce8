/// <summary>
/// Sets the inherited player action to a new JobExecute when this component wakes.
/// </summary>
public class BtnJobExecute : BtnPlayerActionExecute {
    private void Awake() {
        playerActionExecute = new JobExecute();
    }
}
