/*
 * Shared basic values: opaque white and black colors, plus two general enums, one for four
 * directions and one for plus or minus.
 */
using UnityEngine;
using static GlobalValues.AVG_PARAMETER;

namespace GlobalValues
{
    public class GeneralValues
    {
        #region Color
        public static Color WHITE_COLOR = new Color(1, 1, 1, 1);
        public static Color BLACK_COLOR = new Color(0, 0, 0, 1);
        #endregion

        #region General Enums
        /// <summary>
        /// 通用的方向
        /// </summary>
        public enum Direct_ENUM
        {
            up,
            down,
            left,
            right
        }
        /// <summary>
        /// 通用的加減
        /// </summary>
        public enum ValueSet_ENUM
        {
            PLUS,
            MINUS
        }
        #endregion

    }
}
