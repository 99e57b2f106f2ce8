/*
 * Component carrying one message box's settings, editable in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxMono : MyMonoBehaviour {
    public MsgBoxCtrlValues VarMsgBoxCtrlValues;
}
