// Stand-in for the Unity engine: immediate GUI that draws nothing and keeps each text in Engine.drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GUISkin : Object
    {
    }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 800 by 600 in this stub, unlike Unity, where these give the size of the current
        /// window.
        /// </summary>
        public static int width => 800;

        public static int height => 600;
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void Box(Rect position, Texture image)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style = null) => Engine.drawn.Add(text);

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect)
        {
        }

        public static void EndArea()
        {
        }

        public static void Box(Texture image)
        {
        }

        public static void Box(string text, GUIStyle style) => Engine.drawn.Add(text);

        /// <summary>True in the frame after the host clicked the button with this text.</summary>
        public static bool Button(string text)
        {
            Engine.drawn.Add(text);
            return text == Engine.clicked;
        }
    }
}
