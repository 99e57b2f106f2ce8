/*
 * Game-wide constants and enums: save slot count, timing values, the turn limit, scoring tables
 * for endings, achievement kind codes, new-game-plus inheritance values, and the enums for base
 * attributes, player actions, item data, text tables and equipment types.
 */
using Language.Lua;
using static GlobalValues.SETTING_PARAMETER;
namespace GlobalValues
{
    public class GAME_PARAMETER
    {
        #region Game About
        /// <summary>
        /// 玩家錢上限
        /// </summary>
        public static int PLAYER_MONEY_MAX = int.MaxValue - 1;
        #endregion

        /// <summary>
        /// GameValues.SaveFileJSONNodeArr is sized with its own literal 100, not with this
        /// constant, so changing one does not change the other.
        /// </summary>
        public const int SAVE_FILE_MAX = 100;

        public static float WAIT_CLICK = 1f;

        public static float MAIN_TEXT_SHOW_TIME = 4f;

        public static int ATTR_MOVE_SLIDER_VALUE_MAX = 1500;

        public static string BGM_START_MENU = "TestBGM";

        public static int OPEN_ASSESSMENT_DAY = 5;

        public static int TURNS_MAX = 92;

        /// <summary>
        /// Both turn arrays have five entries: the levels fall from 80 to 0 while the grades rise
        /// from 400 to 3000.
        /// </summary>
        public static int[] ENDDING_RESULT_TURN_GRADE_LEVEL_ARR = { 80, 70, 60, 50, 0 };

        public static int[] ENDDING_RESULT_TURN_GRADE_ARR =  { 400, 1100, 1800, 2500, 3000 };

        /// <summary>
        /// Six branch IDs and six grades, so the two arrays have equal length.
        /// </summary>
        public static int[] AVG_BRANCH_FINISHED_ID_ARR = { 11169, 11104, 11049, 11111, 11097, 11137 };

        public static int[] AVG_BRANCH_FINISHED_GRADE_ARR = { 100, 300, 700, 1300, 2100, 3000 };

        /// <summary>
        /// The attribute levels rise from 0 to 8500 over five entries, matching the five attribute
        /// grades. The level-grade array has four entries.
        /// </summary>
        public static int[] ENDDING_RESULT_ATTR_GRADE_LEVEL_ARR = { 0, 6000, 7000, 7500, 8500 };

        public static int[] ENDDING_RESULT_ATTR_GRADE_ARR = { 200, 1200, 2000, 2600, 3000 };

        public static int[] ENDDING_RESULT_LEVEL_GRADE_ARR = { 0, 9999, 14000, 17000 };

        public static string STEAM_ACHIEVEMENT_KIND_AVG = "1";

        public static string STEAM_ACHIEVEMENT_KIND_SCORE = "2";

        #region setDisableStuff

        public static string STARTMENU_MEMBER_AVG_ID = "10000000";
        #endregion setDisableStuff

        #region NewGamePlus
        /// <summary>
        /// A fraction: 0.2 means 20%.
        /// </summary>
        public static float HERIT_MONEY_PERCENT = 0.2f;
        public static int[] HERIT_EQUIPMENT_ARR = { 11030 };
        #endregion

        #region ATTR_BASE
        /// <summary>
        /// 基礎屬性列表
        /// </summary>
        public enum ATTR_BASE_ENUM
        {
            /// <summary>
            /// Values start at 1, so 0 is not a member. JOB_PARAMETER.PASS_ATTRIBUTE_STR_ARR lists
            /// the same names in this order, at index value − 1.
            /// </summary>
            StrengthBase = 1,
            DriveBase = 2,
            CalculationBase = 3,
            PerformanceBase = 4
        }
        #endregion

        #region Action State
        #region PlayerAction
        /// <summary>
        /// 玩家動作列表
        /// </summary>
        public enum PlayerAction_ENUM
        {
            /// <summary>
            /// NOTHING is 0, the value GameValues.PlayerActionNow starts with.
            /// </summary>
            NOTHING,
            JOB,
            INVENTION,
            EQUIPEMNT,
            ADVENTURE,
            SHOP
        }
        #endregion
        #endregion

        #region ItemData
        /// <summary>
        /// 道具類型ENUM
        /// </summary>
        public enum ItemDataType_ENUM
        {
            EQUIPMENT_DATAS,
            BACKPACKITEM
        }
        #endregion

        #region TextTable
        /// <summary>
        /// 裝備文字表名稱
        /// </summary>
        public const string EQUIP_TABLE_NAME = "EquipmentInfo";

        /// <summary>
        /// 文字表名稱列表
        /// </summary>
        public enum TEXT_TABLE_RES
        {
            /// <summary>
            /// UIText is 0. The member name EquipmentInfo is the same text as EQUIP_TABLE_NAME, so
            /// either one can name that table.
            /// </summary>
            UIText,
            ResultMessage,
            JobInfo,
            EquipmentInfo,
            SkillInfo,
            BackpackItemInfo,
            QuestInfo,
            AdventureInfo
        }
        #endregion

        #region EquipmentType
        /// <summary>
        /// 裝備類型ENUM
        /// </summary>
        public enum EquipmentType_ENUM
        {
            /// <summary>
            /// HEAD is 0, BODY 1 and LIMBS 2. This order produces EQUIPMENT_PARAMETER's limbs
            /// string and matches the order of GameValues.EquipmentsClassList.
            /// </summary>
            HEAD,
            BODY,
            LIMBS
        }
        #endregion

    }
}
