/// <summary>
/// Afternoon result state: HandleEvent passes its stored controller to the inherited handle's
/// TimeAnimeResultHandle, which runs the animation result step.
/// </summary>
public class AfternoonAnimeResultState : TimeStateParent, ITimeState
{
    StateController this_controller;

    public string stateName => "AnimeResultState_Afternoon";

    public AfternoonAnimeResultState(StateController controller)
    {
        this_controller = controller;
    }
    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
