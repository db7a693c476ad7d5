// Stand-in for the Unity engine's value types and static services (Vector, Color, Mathf, Time, Debug, Resources).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        /// <summary>
        /// Any index other than 0 or 1 gives z in this stub, whereas Unity's Vector3 indexer throws
        /// IndexOutOfRangeException for indices outside 0 to 2.
        /// </summary>
        public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
        public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }
        /// <summary>The angle in degrees between a and b (0 when either is zero).</summary>
        public static float Angle(Vector3 a, Vector3 b)
        {
            float m = a.magnitude * b.magnitude;
            return m < 1e-15f ? 0f : (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Dot(a, b) / m))) / Mathf.Deg2Rad;
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
    }

    /// <summary>Placeholder for a picture: it keeps its name and size, not its pixels.</summary>
    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Texture2D mainTexture;
    }

    /// <summary>Placeholder for a sound: it keeps its name and length, not its samples.</summary>
    public class AudioClip : Object
    {
        /// <summary>
        /// Length starts at 1 second and can be written here, whereas Unity's AudioClip.length is
        /// read-only and comes from the clip's samples.
        /// </summary>
        public float length = 1f;
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180.0);
        public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
        public static float Clamp01(float value) { return Math.Max(0f, Math.Min(1f, value)); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Time
    {
        /// <summary>
        /// Nothing advances this value per frame in this stub; it stays 0 until code in the same
        /// assembly sets it, unlike Unity, where the engine updates it every frame.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            Object asset;
            return s_Assets.TryGetValue(path, out asset) ? asset : null;
        }
    }

    /// <summary>Scenes are not written: loading one only records its name.</summary>
    public static class Application
    {
        public static string loadedLevelName { get; private set; }
        public static void LoadLevel(string name) { loadedLevelName = name; }
    }
}
