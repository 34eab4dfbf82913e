// Stand-in for the Unity engine: the attributes, values and static services that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class SpaceAttribute : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        /// <summary>
        /// Has no components here; Unity's identity is the rotation (0, 0, 0, 1).
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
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

    public enum TextAnchor
    {
        UpperLeft
    }

    public enum KeyCode
    {
        A,
        D,
        Return
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        // No screen here: the label's text goes to standard output.
        public static void Label(Rect position, string text, GUIStyle style) => Console.WriteLine(text);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed here; in Unity these give the window's current size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        private static System.Random generador = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generador.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float unscaledDeltaTime;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        private static HashSet<string> teclas = new HashSet<string>();
        private static HashSet<string> teclasAntes = new HashSet<string>();

        // The keys held in this frame, as named by the player: A, D, Return, Fire1.
        internal static void Leer(string[] keys)
        {
            teclasAntes = teclas;
            teclas = new HashSet<string>(keys);
        }

        public static bool GetKey(KeyCode key) => teclas.Contains(key.ToString());

        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !teclasAntes.Contains(key.ToString());

        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && teclasAntes.Contains(key.ToString());

        /// <summary>
        /// Any name held counts as a button here; Unity maps buttons such as Fire1 to keys in its
        /// input settings and throws for an unknown name.
        /// </summary>
        public static bool GetButton(string buttonName) => teclas.Contains(buttonName);

        // Only the "Horizontal" axis exists: D gives 1, A gives -1.
        public static float GetAxis(string axisName) => (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
    }
}
