/*
 * Builds a new owned-equipment unit that merges catalogue stats with per-player state. The stats
 * are looked up by the unit's ID. Level, modified time and skills come from the given unit, or
 * from a new one that holds ID.
 */
using System.Linq;

public class InitPlayerHasEquipmentUnit : InitUnitInterface
{
	public DataParent InitUnit(int ID, DataParent data = null)
    {
        PlayerHasEquipItemUnit tempEquipmentUnit = new PlayerHasEquipItemUnit();
        if(data == null)
        {
            data = new PlayerHasEquipItemUnit();
            data.ID = ID;
        }
        // Uses data.ID, so ID is ignored when data is given. A null lookup makes the next line
        // throw.
        var equipData =(EquipmentData)GlobalFuncs.IDFindData(data.ID, GlobalValues.GameValues.EquipmentDataArr);
        tempEquipmentUnit.ID = equipData.ID;
        tempEquipmentUnit.Quality = equipData.Quality;
        tempEquipmentUnit.Strength = equipData.Strength;
        tempEquipmentUnit.Drive = equipData.Drive;
        tempEquipmentUnit.Calculation = equipData.Calculation;
        tempEquipmentUnit.Performance = equipData.Performance;
        // ToList copies the skill list, so the result does not share its list with the source
        // unit.
        tempEquipmentUnit.CustomSkillList = ((PlayerHasEquipItemUnit)data).CustomSkillList.ToList();
        tempEquipmentUnit.LV = ((PlayerHasEquipItemUnit)data).LV;
        tempEquipmentUnit.ModifiedTime = ((PlayerHasEquipItemUnit)data).ModifiedTime;

        return tempEquipmentUnit;
    }
}
