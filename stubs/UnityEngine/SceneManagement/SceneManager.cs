// Stand-in for UnityEngine.SceneManagement: the player runs the start scene only. The code opens
// the namespace and calls nothing in it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
