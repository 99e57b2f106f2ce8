/*
 * Sets a base attribute on the global PlayerData by reflection and shifts the matching attribute
 * by the same delta. That attribute's name is the enum name without its last four characters.
 * Example: base 10 set to 15 gives delta 5, so the matching attribute goes from 30 to 35.
 */
using System.Reflection;
using GlobalValues;
using static GlobalValues.GAME_PARAMETER;

public class SetAttrBase {
	public SetAttrBase(ATTR_BASE_ENUM attrBaseType, int value) {
		var attrBaseTypeName = System.Enum.GetName(typeof(ATTR_BASE_ENUM), (int)attrBaseType);
		int previousBaseValue = (int)typeof(PlayerData).GetProperty(attrBaseTypeName).GetValue(GlobalValues.GameValues.PlayerData);
		var setValue = value - previousBaseValue;

		var name = attrBaseTypeName.Substring(0, attrBaseTypeName.Length - 4);
		var previousValue = (int)typeof(PlayerData).GetProperty(name).GetValue(GlobalValues.GameValues.PlayerData);
		typeof(PlayerData).GetProperty(name).SetValue(GlobalValues.GameValues.PlayerData, previousValue + setValue, null);
		typeof(PlayerData).GetProperty(attrBaseTypeName).SetValue(GlobalValues.GameValues.PlayerData, value, null);
	}
}
