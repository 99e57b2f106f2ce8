/*
 * Adds nothing to MouseClickEventUpdate; instances behave exactly like their base class.
 */
using UnityEngine;
using static GlobalValues.GAME_PARAMETER;

public class AVGSettingMouseClickEventUpdate : MouseClickEventUpdate
{

}
