/// <summary>
/// Before-noon result state: HandleEvent passes its stored controller to the inherited handle's
/// TimeAnimeResultHandle, the same shared result step the other slots use.
/// </summary>
public class BeforenoonAnimeResultState : TimeStateParent, ITimeState
{
    StateController this_controller;

    public string stateName => "AnimeResultState_Beforenoon";

    public BeforenoonAnimeResultState(StateController controller)
    {
        this_controller = controller;
    }
    public void HandleEvent()
    {
        handle.TimeAnimeResultHandle(this_controller);
    }
}
