/*
 * Button handler that runs a ChangePanelCtrl built from inspector values on each press.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangePanelMonoCtrl : BtnCtrlParent
{
    public ChangePanelCtrlValues values;
    private ChangePanelCtrl ctrl_class;
    
    private void Awake()
    {
        ctrl_class = new ChangePanelCtrl(values);
    }

    public override void OnBtn()
    {
        ctrl_class.changePanel();
    }

    public override void addListener(object[] ht)
    {
        base.addListener(ht);
        // ctrl_class holds the same values object, so these replacements take effect on the next
        // press; a wrongly typed element becomes null.
        ctrl_class.values.want_data = ht[0] as List<bool>;
        ctrl_class.values.panel_dis = ht[1] as List<GameObject>;
        ctrl_class.values.panel_act = ht[2] as List<GameObject>;

    }
    public override void sendSetLongPress()
    {
        setLongPress(false);
    }
}
