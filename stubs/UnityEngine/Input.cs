// Stand-in for Unity's Input: no key, mouse or touch input arrives, so nothing is ever pressed.
namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled = true;
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetKeyUp(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public enum KeyCode { None = 0, Escape = 27 }
}
