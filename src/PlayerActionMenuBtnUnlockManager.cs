using UnityEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.UnityGUI;
using DG.Tweening;
using UnityEngine.UI;
using GlobalValues;
using LitJson;

/// <summary>
/// Adds no members of its own and uses only the object array it inherits.
/// </summary>
public class PlayerActionMenuBtnUnlockManager : GameObjParent
{
}
