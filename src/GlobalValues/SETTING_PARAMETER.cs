/*
 * Defaults and option tables for player settings. These cover the supported language codes,
 * talk-speed and auto-wait ranges, per-language speed factors, default volumes and frame alpha,
 * the default resolution index, the keys used to read setting values, and the resolution list.
 */
using System;
using System.Collections.Generic;
using Language.Lua;

namespace GlobalValues
{
    public class SETTING_PARAMETER
    {
        public static string[] LanguageTypeArr =
        {
            "Default",
            "zh-CN",
            "en"
        };

        public static float[] DEFAULT_TALK_SPEED_RANGE_ARR = { 2, 30, 60 };

        /// <summary>
        /// Built from LanguageTypeArr at static initialization, so that array must stay declared
        /// above this one. The keys "Default" and "zh-CN" map to 4 and "en" maps to 1; reading any
        /// other code with the indexer throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, float> MODIFIED_TALK_SPEED_ARR = new Dictionary<string, float>()
        {
                                                        {LanguageTypeArr[0],4f},
                                                        {LanguageTypeArr[1],4f},
                                                        {LanguageTypeArr[2],1f}
                                                        };
        /// <summary>
        /// Descends 4, 2, 0, the opposite direction of DEFAULT_TALK_SPEED_RANGE_ARR.
        /// </summary>
        public static float[] AUTO_WAIT_SPEED_RANGE_ARR = { 4, 2, 0 };
        public static float DEFAULT_AUTO_WAIT_SPEED = 0.5f;

        public static float DEFAULT_TALK_SPEED = 0.5f;

        public static float DEFAULT_TALK_FRAME_ALPHA = 1f;

        public static float DEFAULT_VOLUME_ALL = 1;
        public static float DEFAULT_VOLUME_BGM = 1;
        public static float DEFAULT_VOLUME_SOUND = 1;

        /// <summary>
        /// Index 0 of ResolutionList, which is 1920 × 1080.
        /// </summary>
        public static int DEFAULT_RESOLUTION_INDEX = 0;
        public enum GET_VALUE_ENUM
        {
            TALK_SPEED,
            TALK_FRAME_ALPHA,
            VOLUME_ALL,
            VOLUME_BGM,
            VOLUME_SOUND,
            LANGUAGE,
            RESOLUTION_INDEX,
            TALK_CPS,
            PASS_TIME,
            PASS_MONEY,
            AUTO_WAIT_SPEED
        }

        /// <summary>
        /// Each pair is width then height, listed from largest to smallest.
        /// </summary>
        public static List<Tuple<int, int>> ResolutionList = new List<Tuple<int, int>>()
        {
                                                            {new Tuple<int, int>(1920, 1080) },
                                                            {new Tuple<int, int>(1600, 900) },
                                                            {new Tuple<int, int>(1280, 720) },
                                                            {new Tuple<int, int>(800, 600) }
                                                            };
    }
}
