/*
 * Limbs-slot equipment: the constructor picks the LIMBS slot, and equipping is left entirely to
 * the base class.
 */
using UnityEngine;
using UnityEngine.UI;


public class LimbsEquipment : EquipmentParent
{
    public LimbsEquipment() {
        eqType = GlobalValues.GAME_PARAMETER.EquipmentType_ENUM.LIMBS;
    }
    public override void Equip(PlayerData PlayerData, int itemID)
    {
        base.Equip(PlayerData,itemID);
    }
}
