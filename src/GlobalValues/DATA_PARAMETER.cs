/*
 * Declares an empty class with no data or members.
 */
namespace GlobalValues
{
    public class DATA_PARAMETER
    {
    }
}
