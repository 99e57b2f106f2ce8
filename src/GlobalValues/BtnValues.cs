/*
 * Holds how long, in seconds, a button must be held to count as a long press.
 */
using UnityEngine;

namespace GlobalValues
{
    public class BtnValues
    {
        public static float LONG_PRESSED_SECOND = 1.0f; //認為長按的時間
    }
}
