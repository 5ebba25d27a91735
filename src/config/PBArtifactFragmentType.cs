/*
 * Plain enum with one member at 0, which is also what default(PBArtifactFragmentType) yields.
 */
namespace config
{
    public enum PBArtifactFragmentType
    {
        _PBArtFragType_Scroll = 0
    }
}
