using System;
using UnityEngine;

/* [Serializable] Make it appear in the inspector */
[Serializable]
public class MsgBtn : MsgUnitParent{
    /// <summary>
    /// Stores the button kind with its script and panel values.
    /// </summary>
    public enum BtnKind{ ChangePanel = 0, Etc = 1 };

    public TextAsset onBtn_script;
    public MsgText[] text;
    public bool show_text;
    public BtnKind btn_kind;
    public ChangePanelCtrlValues change_panel_values;
}
