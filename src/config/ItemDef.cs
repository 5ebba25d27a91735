/*
 * Groups item kind codes in a plain enum with explicit values; it is not a protobuf contract.
 */
namespace config
{
    public class ItemDef
    {
        public enum ITEM_TYPE
        {
            /// <summary>
            /// The numbers are explicit and skip 7, 9 to 13, 15 to 19 and 21. Members can be
            /// reordered freely, but each value must stay as it is.
            /// </summary>
            ITEM_TYPE_NONE = 0,
            ITEM_TYPE_SP = 1,
            ITEM_TYPE_POWER = 2,
            ITEM_TYPE_GOLD = 3,
            ITEM_TYPE_MOJO = 4,
            ITEM_TYPE_KEY = 5,
            ITEM_TYPE_BOX = 6,
            ITEM_TYPE_EXPERIENCECARD = 8,
            ITEM_TYPE_ENERGE = 14,
            ITEM_TYPE_RESET = 20,
            ITEM_TYPE_MASTER_LEVEL = 22
        }
    }
}
