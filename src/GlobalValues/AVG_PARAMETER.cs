/*
 * Fixed rules and constants for AVG story scenes. Four arrays keyed by story type give per-type
 * flags: uniqueness, whether the type can open in TIME_STATE_AVG, whether it shows a main-menu
 * tip, and which pre-scene animation it uses. Then come the TYPE_ENUM those arrays are keyed by,
 * playback constants, specific scene IDs, ending ID lists, speaker colors and the numeric codes
 * for scene conditions and results. Each array holds one entry per TYPE_ENUM member in declaration
 * order, so adding or reordering a member means editing every array at the same position.
 */
using UnityEngine;

namespace GlobalValues
{
    public class AVG_PARAMETER
    {
        /// <summary>
        /// Entry i belongs to the TYPE_ENUM member whose value is i, as the inline labels show.
        /// BRANCH is 2, so TYPE_IS_UNIQUE[2] gives false. The array has eight entries for eight
        /// members, and any index outside 0–7 throws.
        /// </summary>
        public static bool[] TYPE_IS_UNIQUE =
        {
                                        true, //NOT_CHECK(0)
                                        true, //MAIN(1)
                                        false,//BRANCH(2)
                                        true, //SPECIAL(3)
                                        true, //PLAYER_ACTION_IS_UNIQUE(4)
                                        false,//PLAYER_ACTION_NOT_UNIQUE(5)
                                        false, //NORMAL(6)
                                        false, //NORMAL2(7)
                                            };

        /// <summary>
        /// Unlike TYPE_IS_UNIQUE, both PLAYER_ACTION members are false here, while NORMAL and
        /// NORMAL2 are true.
        /// </summary>
        public static bool[] TYPE_COULD_OPEN_IN_TIME_STATE_AVG =
        {
                                        false,//NOT_CHECK
                                        true, //MAIN
                                        true, //BRANCH
                                        true, //SPECIAL
                                        false,//PLAYER_ACTION_IS_UNIQUE
                                        false,//PLAYER_ACTION_NOT_UNIQUE
                                        true, //NORMAL
                                        true, //NORMAL2
                                             };

        /// <summary>
        /// NOT_CHECK and both NORMAL entries are false, so only members 1–5 give true.
        /// </summary>
        public static bool[] TYPE_COULD_SHOW_TIP_IN_MAIN_MENU =
        {
                                        false,//NOT_CHECK
                                        true, //MAIN(main)
                                        true, //BRANCH(branch)
                                        true, //SPECIAL(special)
                                        true, //PLAYER_ACTION_IS_UNIQUE(job)
                                        true, //PLAYER_ACTION_NOT_UNIQUE(invention)
                                        false,//NORMAL(normal)
                                        false,//NORMAL2
                                             };

        public enum BEFORE_AVG_ANIME_TYPE_ENUM
        {
            NOTHING,
            NORMAL,
            SPECIAL
        }
        /// <summary>
        /// Only MAIN maps to SPECIAL. NOT_CHECK, BRANCH and NORMAL2 map to NOTHING, and the other
        /// types map to NORMAL.
        /// </summary>
        public static BEFORE_AVG_ANIME_TYPE_ENUM[] TYPE_USE_BEFORE_AVG =
        {
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING, //NOT_CHECK
                                        BEFORE_AVG_ANIME_TYPE_ENUM.SPECIAL, //MAIN
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING, //BRANCH
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL, //SPECIAL
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL, //PLAYER_ACTION_IS_UNIQUE
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL, //PLAYER_ACTION_NOT_UNIQUE
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NORMAL, //NORMAL
                                        BEFORE_AVG_ANIME_TYPE_ENUM.NOTHING //NORMAL2
                                        };
        /// <summary>
        /// Members take the values 0–7 in declaration order. The four arrays above depend on each
        /// member's position, not its name.
        /// </summary>
        public enum TYPE_ENUM
        {
            /// <summary>
            /// 不要使用。用於不檢查(詢問該不該出現劇情時)。
            /// </summary>
            NOT_CHECK,
            /// <summary>
            /// 須依照劇情導向，無選項。
            /// </summary>
            MAIN,
            /// <summary>
            /// 只有分歧點，有選項。
            /// </summary>
            BRANCH,
            /// <summary>
            /// 與地點頭像有關係劇情。
            /// </summary>
            SPECIAL,
            /// <summary>
            /// 是ActionTime裡的動作。
            /// </summary>
            PLAYER_ACTION_IS_UNIQUE,
            /// <summary>
            /// 是ActionTime裡的動作。
            /// </summary>
            PLAYER_ACTION_NOT_UNIQUE,
            /// <summary>
            /// 使用於Branch的後續未完成branch劇情
            /// </summary>
            NORMAL,
            /// <summary>
            /// 使用於通常劇情
            /// </summary>
            NORMAL2
        }

        public static float AVG_FAST_FORWARD = 2f;

        public static int AVG_LOG_MAX = 100;

        public static float AVG_FASTFORWARD_WAIT_Time = 0.3f;

        /// <summary>Ch2Weapon avgID</summary>
        public static int WEAPON_AVG_ID = 20417;

        /// <summary>偶像同步AVG ID</summary>
        public static int IDOL_SYNCH_AVG_ID = 20907;
        /// <summary>偶像人氣 ID</summary>
        public static int IDOL_POPULARITY_AVG_ID = 20903;

        /// <summary>
        /// Each assessment pairs an ID array with a day number: ASSEMENT_DAY_1 (8) goes with one
        /// ID, and ASSEMENT_DAY_2 (21) goes with three.
        /// </summary>
        public static int[] ASSEMENT_DAY_1_AVG_ID_ARR = { 10005 };
        public static int ASSEMENT_DAY_1 = 8;

        public static int[] ASSEMENT_DAY_2_AVG_ID_ARR = { 10011, 10012, 10013 };
        public static int ASSEMENT_DAY_2 = 21;

        public static int[] ASSEMENT_DAY_3_AVG_ID_ARR = { 10014 };

        /// <summary>
        /// Ending IDs are stored as strings, unlike the int IDs above, so a match must compare text
        /// such as "11083" rather than the number.
        /// </summary>
        public static string[] END_BAD_AVG_ID_ARR = { "11083", "20413", "20712", "21021", "99999", "99990" };

        public static string[] END_GOOD_AVG_ID_ARR = { "20416", "20715", "21022" };

        public static Color NO_TALK_ROLE_COLOR = new Color(0.5f, 0.5f, 0.5f);
        /// <summary>
        /// Each channel is a 0–255 value scaled to 0–1 (210/255 ≈ 0.824, 233/255 ≈ 0.914, 243/255 ≈
        /// 0.953). The trailing * 1 leaves the value unchanged, and the three-argument Color sets
        /// alpha to 1.
        /// </summary>
        public static Color DIGITAL_ROLE_MATERIAL_COLOR = new Color((210f / 255f) * 1, (233f / 255f) * 1, (243f / 255f) * 1);
        public static string[] DIGITAL_MATERIAL_NAME_ARR = { "Verity_FX", "Verity_FX2", "Aino_FX" };

        #region AVG_Condition
        /// <summary>
        /// Numbering starts at 1, so 0, the default of an unset field of this type, has no member.
        /// The explicit values keep each code fixed if members are reordered.
        /// </summary>
        public enum CONDITION_TYPE_ENUM
        {
            PLAYER_ACTION = 1,
            HAD_AVG = 2,
            EQUIP = 3,
            ATTR = 4,
            WEEK = 5,
            JOB_GOOD_TIME = 6,
            HAS_SKILL = 7,
            HAS_BACKPACK_ITEM = 8,
            COUNTDOWN_AVG = 9
        }

        /// <summary>
        /// Strength to Performance use the same codes, 1–4, as GAME_PARAMETER.ATTR_BASE_ENUM. Codes
        /// 5–9 add further members.
        /// </summary>
        public enum CONDITION_ATTR_TYPE_ENUM
        {
            Strength = 1,
            Drive = 2,
            Calculation = 3,
            Performance = 4,
            Popularity = 5,
            MasterLove = 6,
            Assessment = 7,
            AllBasicAttr = 8,
            Bugs = 9,
        }
        #endregion

        #region AVG_Result
        /// <summary>
        /// Codes run 1–13 with no gaps. As with the condition codes, 0 has no member.
        /// </summary>
        public enum RESULT_TYPE_ENUM
        {
            JOB_OPEN = 1,
            GET_BACKPACK_ITEM = 2,
            GET_EQUIPMENT = 3,
            ADVENTURE_OPEN = 4,
            ADD_ATTR_BASE = 5,
            ADD_POPULARITY = 6,
            GET_CONCEPT = 7,
            ADD_ASSESSMENT = 8,
            ADD_MONEY = 9,
            ADD_BUG = 10,
            START_COUNTDOWN_AVG = 11,
            REMOVE_BACKPACK_ITEM = 12,
            ADD_MASTERLOVE = 13
        }

        /// <summary>
        /// Codes 1–4 match the four base attributes of GAME_PARAMETER.ATTR_BASE_ENUM; ALL (5) has
        /// no counterpart there.
        /// </summary>
        public enum RESULT_ATTR_TYPE_ENUM
        {
            StrengthBase = 1,
            DriveBase = 2,
            CalculationBase = 3,
            PerformanceBase = 4,
            ALL = 5
        }
        #endregion
    }
}
