/*
 * Static tables for the time-of-day state machine: two slot kind codes, slot groups and the class
 * names of each state kind.
 */
using UnityEngine;

namespace GlobalValues {
    public class TimeStateValues {
        public static int CHECK_AVG_TIME_STATE = 0;
        public static int ACTION_TIME_STATE = 1;
        /// <summary>
        /// The two arrays hold 1 to 7 once each; the three AVG names line up with positions 1, 4
        /// and 7 of the seven time-state names, and the four anime names with 2, 3, 5 and 6.
        /// </summary>
        public static int[] CHECK_AVG_TIME_STATE_ARR = { 1, 4, 7 };
        public static int[] ACTION_TIME_STATE_ARR = { 2, 3, 5, 6 };

        /// <summary>
        /// Seven names, one per slot; a position p from the arrays above matches entry p - 1 here,
        /// e.g. 4 gives "LinnerTimeState".
        /// </summary>
        public static string[] TIME_STATE_CLASS_NAME_ARR = {
            "MorningTimeState",
            "BeforenoonTimeState",
            "AfternoonTimeState",
            "LinnerTimeState",
            "DuskTimeState",
            "NightTimeState",
            "MidnightTimeState"
        };

        public static string[] TIME_STATE_AVG_CLASS_NAME_ARR = {
            "MorningAVGState",
            "LinnerAVGState",
            "MidnightAVGState"
        };

        public static string[] TIME_STATE_ANIME_CLASS_NAME_ARR = {
            "BeforenoonAnimeState",
            "AfternoonAnimeState",
            "DuskAnimeState",
            "NightAnimeState"
        };

        public static string[] TIME_STATE_ANIME_RESULT_CLASS_NAME_ARR = {
            "BeforenoonAnimeResultState",
            "AfternoonAnimeResultState",
            "DuskAnimeResultState",
            "NightAnimeResultState"
        };

        public static string[] TIME_STATE_END_AVG_CLASS_NAME_ARR = {
            "BeforenoonTimeEndAVGState",
            "AfternoonTimeEndAVGState",
            "DuskTimeEndAVGState",
            "NightTimeEndAVGState"
        };

        /// <summary>
        /// Display names in the same seven-slot order as TIME_STATE_CLASS_NAME_ARR.
        /// </summary>
        public static string[] TIME_SATE_NAME_ARR = { "早上", "午前", "下午", "下午茶", "黃昏", "夜晚", "深夜" };
  
    }
}
