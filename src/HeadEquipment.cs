using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Head slot. Equip is inherited unchanged; Equip2 does nothing.
/// </summary>
public class HeadEquipment : EquipmentParent
{
    public HeadEquipment()
    {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.HEAD;
    }

    public void Equip2(PlayerData PlayerData, int itemID)
    {
    }
}
