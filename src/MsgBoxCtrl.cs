using UnityEngine;
using UnityEngine.UI;
using Tool;

/// <summary>
/// This class has no members.
/// </summary>
public class MsgBoxCtrl {
}
