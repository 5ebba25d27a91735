/*
 * Task states with fixed numbers 0 to 3; StateNew is the default zero value.
 */
namespace view
{
    public enum TaskStatus
    {
        StateNew = 0,
        StateFinish = 1,
        StateGet = 2,
        StateEnd = 3
    }
}
