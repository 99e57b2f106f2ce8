/*
 * Holds one lookup table that gives each position a tip-icon effect. Code reads ICON_EFFECT by
 * index and gets one of the four TIP_ICON_EFFECT_KIND_ENUM values.
 */
using UnityEngine;

namespace GlobalValues
{
    public class ADVENTURE_PARAMETER
    {
        /// <summary>
        /// NONE is member 0, so it is also the default value of this enum.
        /// </summary>
        public enum TIP_ICON_EFFECT_KIND_ENUM
        {
            NONE,
            IMPORTANT,
            H,
            IDOLE
        }

        /// <summary>
        /// Twenty entries, at positions 0 to 19: NONE at 0–4 and 7–10, IMPORTANT at 5, 12, 14, 17
        /// and 19, H at 6, 13, 15 and 18, IDOLE at 11 and 16. Reading index 20 or higher throws
        /// IndexOutOfRangeException, so a new position needs a new entry here.
        /// </summary>
        public static TIP_ICON_EFFECT_KIND_ENUM[] ICON_EFFECT = {
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT,
                                        TIP_ICON_EFFECT_KIND_ENUM.H,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.NONE,
                                        TIP_ICON_EFFECT_KIND_ENUM.IDOLE,
                                        TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT,
                                        TIP_ICON_EFFECT_KIND_ENUM.H,
                                        TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT,
                                        TIP_ICON_EFFECT_KIND_ENUM.H,
                                        TIP_ICON_EFFECT_KIND_ENUM.IDOLE,
                                        TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT,
                                        TIP_ICON_EFFECT_KIND_ENUM.H,
                                        TIP_ICON_EFFECT_KIND_ENUM.IMPORTANT
                                        };
    }


}
