namespace config
{
    public class ItemDef
    {
        public enum ITEM_TYPE
        {
            ITEM_TYPE_NONE = 0,
            ITEM_TYPE_BOX = 1,
            ITEM_TYPE_KEY = 2,
            ITEM_TYPE_GOLD = 3,
            ITEM_TYPE_MOJO = 4,
            ITEM_TYPE_SP = 5,
            ITEM_TYPE_POWER = 6,
            ITEM_TYPE_ENERGE = 7,
            ITEM_TYPE_RESET = 8,
            ITEM_TYPE_MASTER_LEVEL = 9,
            ITEM_TYPE_EXPERIENCECARD = 10
        }
    }
}
