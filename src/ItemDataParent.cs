/*
 * Adds nothing to DataParent; it only lets item records such as BackpackItemData and EquipmentData
 * share one base type.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using UnityEngine.Events;
using TMPro;
using DG.Tweening;

public class ItemDataParent : DataParent
{
}
