/*
 * Adds an equipment entry to the player's owned list when the ID exists in the equipment catalogue
 * and is not yet owned, and mirrors the ID into a global per-type list. The new entry is built
 * through UpdatePlayerEquipment's InitUnit, so catalogue stats are copied into it. With isFirst,
 * both lists get the ID at the front instead of the end. An unknown or already owned ID changes
 * nothing and reports nothing.
 */
using UnityEngine;

public class AddPlayerEquipment : AddItemInterface
{
    public void Add(ref PlayerData playerData, int ID, bool isFirst = false, DataParent data = null)
    {
        string key = System.Enum.GetName(typeof(GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM), GlobalValues.GameObjs.SetActivePanelObjsDict_ENUM.BtnEquipOpen);
        // The flag is read only for its lookup and the value is dropped; the Dictionary indexer
        // throws KeyNotFoundException if the key is absent, so that key must exist before any add.
        _ = GlobalValues.GameValues.PlayerData.SetActiveDict[key];

        if (data == null)
        {
            data = new PlayerHasEquipItemUnit();
            data.ID = ID;
        }

        {
            EquipmentData check_equipData = (EquipmentData)GlobalFuncs.IDFindData(ID, GlobalValues.GameValues.EquipmentDataArr);
            if (check_equipData != null)
            {
                bool finded = false;
                PlayerHasEquipItemUnit current_from_PlayerHasEquipMentUnit = (PlayerHasEquipItemUnit)data;//資料來源
                // Linear scan on the data unit's ID. When data is passed in, its ID is the one
                // checked, not the ID argument.
                for (int i = 0, HasEquipmentListCount = playerData.HasEquipmentList.Count; i < HasEquipmentListCount; i++)
                {
                    if (current_from_PlayerHasEquipMentUnit.ID == playerData.HasEquipmentList[i].ID)
                    {
                        finded = true;
                        break;
                    }
                }

                if (!finded)
                {
                    UpdatePlayerEquipment updatePlayerEquipment = new UpdatePlayerEquipment();
                    PlayerHasEquipItemUnit current_create_PlayerHasEquipment = new PlayerHasEquipItemUnit();
                    current_create_PlayerHasEquipment.ID = check_equipData.ID;
                    // InitUnit gets a freshly made unit, so the level, modified time and skill
                    // list copied into the result are those of a new unit, while the stats come
                    // from the catalogue.
                    current_create_PlayerHasEquipment = (PlayerHasEquipItemUnit)updatePlayerEquipment.InitUnit(current_create_PlayerHasEquipment.ID, current_create_PlayerHasEquipment);
                    if (isFirst)
                    {
                        playerData.HasEquipmentList.Insert(0, current_create_PlayerHasEquipment);
                        // The index from CheckEquipmentType picks which per-type list gets the ID.
                        GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(current_from_PlayerHasEquipMentUnit.ID)].Insert(0, current_from_PlayerHasEquipMentUnit.ID);
                    }
                    else
                    {
                        playerData.HasEquipmentList.Add(current_create_PlayerHasEquipment);
                        GlobalValues.GameValues.HasEquipmentWithTypeList[(int)GlobalFuncs.CheckEquipmentType(current_from_PlayerHasEquipMentUnit.ID)].Add(current_from_PlayerHasEquipMentUnit.ID);
                    }
                }
            }

        }
    }
}
