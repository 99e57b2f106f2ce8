/// <summary>
/// Gives each time state its own TimeStateEventFlowHandle through the protected handle.
/// </summary>
public class TimeStateParent
{
    protected TimeStateEventFlowHandle handle = new TimeStateEventFlowHandle();


}
