/*
 * Plain enumeration; ServerTime, being 0, is what default(PBDescTimeType) yields.
 */
namespace userconfigs
{
    public enum PBDescTimeType
    {
        ServerTime = 0,
        TimeZone = 1
    }
}
