/// <summary>
/// Night result state: HandleEvent passes its stored controller to the inherited handle's
/// TimeAnimeResultHandle, which runs the animation result step.
/// </summary>
public class NightAnimeResultState : TimeStateParent, ITimeState
{
    StateController this_controller;

    public string stateName => "AnimeResultState_Night";

    public NightAnimeResultState(StateController controller)
    {
        this_controller = controller;
    }
    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
