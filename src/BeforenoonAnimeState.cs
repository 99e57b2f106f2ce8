/// <summary>
/// Before-noon animation state: HandleEvent forwards its stored controller to the inherited
/// handle's TimeAnimeHandle to start the slot animation.
/// </summary>
public class BeforenoonAnimeState : TimeStateParent, ITimeState
{
    StateController this_controller;

    public string stateName => "AnimeState_Morning";

    public BeforenoonAnimeState(StateController controller)
    {
        this_controller = controller;
    }

    public void HandleEvent()
    {
        handle.TimeAnimeHandle(this_controller);
    }
}
