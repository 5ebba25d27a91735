// Stand-in for UnityEngine.EventSystems, the input events of the engine's own UI system. The code
// opens the namespace and calls nothing in it; the stand-in has no event system running.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
    }
}
