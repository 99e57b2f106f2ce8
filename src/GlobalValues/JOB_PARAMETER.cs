/*
 * Tuning values for jobs. They include the rates that decide whether a job counts as a success (a
 * 0.5 floor, a per-attribute step, a skill bonus and a 0.95 cap) and the bug change on failure,
 * which is −1, so adding it lowers the count by one. They also include money rates for all-fail
 * and all-good outcomes, rank thresholds, and the colors and attribute names for the job panel.
 */
using UnityEngine;

namespace GlobalValues
{
    public class JOB_PARAMETER
    {
        /// <summary>
        /// Job判定為Success保底
        /// </summary>
        public static float RATE_JOB_CHECK_GOOD_BASE = 0.5f;
        /// <summary>
        /// Job判定為Success屬性介於0~1000
        /// </summary>
        public static float RATE_JOB_CHECK_GOOD_PASS_ATTR = 0.0025f;
        /// <summary>
        /// Job判定為Success額外Buff
        /// </summary>
        public static float RATE_JOB_CHECK_GOOD_BUFF = -0f;
        /// <summary>
        /// Job判定為Success需要該Job之技能加成
        /// </summary>
        public static float RATE_JOB_CHECK_GOOD_ALL_SKILL = 0.45f;
        /// <summary>
        /// Job判定為Success最大值
        /// </summary>
        public static float RATE_JOB_CHECK_GOOD_MAX = 0.95f;

        /// <summary>
        /// JobFail時增加Bug數量
        /// </summary>
        public static int JOB_FAIL_ADD_BUG = -1;

        /// <summary>
        /// 全失敗保底金錢
        /// </summary>
        public static float RATE_ALL_FAIL_ONCE_GET_MONEY = 0.5f;

        /// <summary>
        /// The all-good bonus rate lies between 0.1 and 0.25.
        /// </summary>
        public static float RATE_ALL_GOOD_BONUS_MIN = 0.1f;
        public static float RATE_ALL_GOOD_BONUS_MAX = 0.25f;

        /// <summary>
        /// Rank thresholds fall from 0.85 to 0.55 to 0.
        /// </summary>
        public static float RATE_RANK_1 = 0.85f;
        public static float RATE_RANK_2 = 0.55f;
        public static float RATE_RANK_3 = 0f;

        /// <summary>
        /// White, yellow, then orange (green channel 150/255 ≈ 0.59).
        /// </summary>
        public static Color[] HELP_SKILL_LEVEL_COLOR_ARR =
        {
            new Color(1, 1, 1),
            new Color(1, 1, 0),
            new Color(1, 150f / 255f, 0)
        };

        public static Color NO_HELP_SKILL_TEXT_COLOR = new Color(0, 0, 40f / 255f);

        public static Color NO_HELP_SKILL_ICON_COLOR = new Color(65f / 255f, 65f / 255f, 125f / 255f);

        /// <summary>
        /// Same order as GAME_PARAMETER.ATTR_BASE_ENUM, whose values start at 1, so DriveBase (2)
        /// is at index 1.
        /// </summary>
        public static string[] PASS_ATTRIBUTE_STR_ARR = { "Strength", "Drive", "Calculation", "Performance" };
    }
}
