// Stand-in for UnityEngine.GUISkin: the immediate-mode GUI's look, kept as a reference only.
namespace UnityEngine
{
    public sealed class GUISkin : Object
    {
    }
}
