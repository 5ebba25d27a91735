// Stand-in for UnityEngine.Input: the player has no input device, so no button is down, nothing
// touches the screen and the mouse rests at the corner.
namespace UnityEngine
{
    /// <summary>The keys the code asks for, by the engine's codes.</summary>
    public enum KeyCode { None = 0, Escape = 27 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }

        public static bool GetMouseButton(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }

        /// <summary>The touch at index; there being none, any index is out of range.</summary>
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }
}
