/*
 * Body-slot equipment: the constructor picks the BODY slot, and equipping is left entirely to the
 * base class.
 */
using UnityEngine;
using UnityEngine.UI;


public class BodyEquipment : EquipmentParent
{
    public BodyEquipment() {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.BODY;
    }
    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData,itemID);
    }
}
