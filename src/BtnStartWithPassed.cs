//二週目攜帶設定
public class BtnStartWithPassed : BtnCtrlParent
{
    public bool IsInherit = true;
    public override void OnBtn()
    {
        // Copies this button's inspector flag into the global inherit setting.
        GlobalValues.GameValues.IsInherit = IsInherit;
    }
}
