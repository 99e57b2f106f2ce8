/*
 * Quest constants: placeholder text for missing data, and NOT_COUNT_COLOR, which holds 6.
 */
namespace GlobalValues
{
    public class QUEST_PARAMETER
    {
        public static string NO_DATA_STR = "?????";

        //這代表是真人
        public static int[] NOT_COUNT_COLOR = { 6 };
    }
}
