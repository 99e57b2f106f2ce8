/*
 * Declares an empty message box class with no members or behavior.
 */
using UnityEngine;
using UnityEngine.UI;

public class MsgBoxCtrl {
}
