/*
 * Tuning values for debuffs: the debuff kinds, five level bands, rates and amounts used when a
 * debuff takes effect, the turn count and scene ID linked to game over, and layout values for
 * debuff images.
 */
using Language.Lua;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GlobalValues
{
    public class DEBUFF_PARAMETER
    {
        public enum TYPE_ENUM
        {
            JOB_FAIL,
            JOB_MONEY_LOST,
            EQUIP_BUGS_DOWN,
            BUGS_DOWN,
            JOB_CLOSE
        }

        /// <summary>
        /// Five bands run from 85 down to 0, and neighboring bands share their edges. For example,
        /// 70 ends the first band and starts the second, so any code using these bands must decide
        /// which side a boundary value belongs to.
        /// </summary>
        public static List<Tuple<int, int>> LEVEL_DEBUFF = new List<Tuple<int, int>>()
        {
                                                            new Tuple<int,int>(70,85),
                                                            new Tuple<int,int>(55,70),
                                                            new Tuple<int,int>(40,55),
                                                            new Tuple<int,int>(20,40),
                                                            new Tuple<int,int>(0,20)
                                                            };


        public static float JOB_DOWN_RATE = 0.3f;

        public static float JOB_MONEY_LOST_RATE = 0.5f;

        public static float EQUIPED_DOWN_BUG_RATE = 0.3f;
        public static int EQUIPED_DOWN_BUG_MULTIPLE = 2;

        public static float JOB_DOWN_BUG_RATE = 0.3f;
        public static int JOB_DOWN_BUG = 1;

        /// <summary>
        /// The game-over scene ID 11083 also appears, as the string "11083", in
        /// AVG_PARAMETER.END_BAD_AVG_ID_ARR.
        /// </summary>
        public static int GAMEOVER_TURN = 2;
        public static int GAMEOVER_AVG_ID = 11083;

        public static Vector3 IMG_0_POS = new Vector3(-130, 10, 0);
        /// <summary>
        /// A single float step for each further image, counted from IMG_0_POS.
        /// </summary>
        public static float IMG_ADD_DISTANCE = 84;
        public static float IMG_REMOVE_DURATION = 0.5f;
    }
}
