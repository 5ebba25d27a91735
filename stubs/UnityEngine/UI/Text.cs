// Stand-in for UnityEngine.UI (the engine's own UI system, which the game does not draw with: its
// screens are NGUI). The code names only UnityEngine.UI.Text.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
    }
}
