// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle): nothing is drawn or clicked, so a button
// answers false.
namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;

        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    [System.Serializable]
    public class GUIStyle
    {
        public int fontSize;
    }
}
