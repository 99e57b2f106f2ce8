/// <summary>
/// A button whose press only calls GlobalFuncs.GoodEnddingFadeOutState, with no checks or state of
/// its own.
/// </summary>
public class BtnEnddingReault : BtnCtrlParent
{
    public override void OnBtn()
    {
        GlobalFuncs.GoodEnddingFadeOutState();
    }
}
