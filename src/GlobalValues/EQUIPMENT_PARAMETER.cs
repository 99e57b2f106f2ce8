/*
 * Constants for equipment: the action-time cost, a bug-reduction range, body IDs handled
 * specially, assessment values for finished inventions, and the limbs type digit. That digit is
 * computed at static initialization from LIMBS's enum value (HEAD 0, BODY 1, LIMBS 2), which gives
 * "2", so reordering EquipmentType_ENUM changes the string.
 */
using Language.Lua;
using System;
using System.Collections.Generic;

namespace GlobalValues
{
    public class EQUIPMENT_PARAMETER
    {
        public static int EQUIPMENT_COST_ACTION_TIME = 1;
        /// <summary>
        /// Item1 is 1 and Item2 is 4; whether 4 is included depends on the code that reads the
        /// range.
        /// </summary>
        public static Tuple<int, int> EQUIPED_DOWN_BUGS_RANGE = new Tuple<int, int>(1, 4);

        public static List<int> SPECIAL_BODY_LIST = new List<int>()
        {
                                                    11018,
                                                    11024,
                                                    11025,
                                                    11026,
                                                    11027,
                                                    11029,
                                                    };
        /// <summary>
        /// Five ascending values, starting at 0.
        /// </summary>
        public static int[] INVENTION_FINISH_ASSESSMENT = new int[] { 0, 5, 10, 20, 50 };
        /// <summary>
        /// The second digit of an equipment ID gives its type; "2" is limbs.
        /// </summary>
        public static string STRING_FOR_EQUIPMENTTYPE_CENTENS_VAL_OF_LIMBS = ((int)GAME_PARAMETER.EquipmentType_ENUM.LIMBS).ToString();
    }
}
