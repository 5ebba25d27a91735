/*
 * Four data kinds numbered 0 to 3, with DT_VIEW_USER_INSTANCE as the default zero.
 */
namespace view.pb
{
    public enum DataType
    {
        DT_VIEW_USER_INSTANCE = 0,
        DT_VIEW_USER_FORMATION = 1,
        DT_VIEW_ALLIANCE_SIMPLE = 2,
        DT_VIEW_ALLIANCE_INSTANCE_REWARD = 3
    }
}
