/*
 * Holds one constant, a maximum of 10000 for message text.
 */
namespace GlobalValues
{
    public class PROTOTYPE_PARAMETER
    {
        /// <summary>
        /// 短消息
        /// </summary>
        public const int MSG_TEXT_MAX = 10000;
    }
}
