/*
 * Two invention constants: an action-time cost of 2 and at most 3 chosen concepts.
 */
namespace GlobalValues
{
    public class INVENTION_PARAMETER
    {
        public static int INVENTION_COST_ACTION_TIME = 2;
        public static int CHOSEN_CONCEPT_MAX = 3;

    }
}
