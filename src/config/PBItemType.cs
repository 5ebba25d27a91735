/*
 * Gives the integer item code 17 a name; no other values are declared.
 */
namespace config
{
    public enum PBItemType
    {
        ITEM_TYPE_GODFRAGMENT = 17
    }
}
