/*
 * Adds no members of its own; it only inherits the object array from GameObjParent.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using DG.Tweening;
using UnityEngine.UI;
using GlobalValues;

public class PlayerActionMenuBtnUnlockManager : GameObjParent
{
}
