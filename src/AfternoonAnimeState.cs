/// <summary>
/// Afternoon animation state: HandleEvent forwards its stored controller to the inherited handle's
/// TimeAnimeHandle to start that slot's animation.
/// </summary>
public class AfternoonAnimeState : TimeStateParent, ITimeState
{
    StateController this_controller;

    public string stateName => "AnimeState_Afternoon";

    public AfternoonAnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
