/*
 * Constants for Aino talk: two AINOTALK types numbered from 1, an auto-close time of 4, and the
 * first talk ID, 1001.
 */
namespace GlobalValues
{
    public class ROBOTACTION_PARAMETER
    {
        public enum AINOTALK_TYPE_ENUM
        {
            ActionTimeEnd = 1,
            PlayerClick = 2
        }

        public static float AUTO_CLOSE_TIME = 4;

        public static int FIRST_AINOTALK_ID = 1001;

    }
}
