/*
 * Holds references to a message box's buttons and message text, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MsgBoxGetButton : MyMonoBehaviour {
    public Button[] BtnArr;
    public TextMeshProUGUI MessageText;
}
