/*
 * Lists the three backpack item kinds; CONCEPT is 0, which makes it the default.
 */
namespace GlobalValues
{
    public class BACKPACKITEM_PARAMETER
    {
        public enum TYPE_ENUM
        {
            CONCEPT,
            NORMAL,
            SHOP
        }
    }
}
