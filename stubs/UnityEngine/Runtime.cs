// Stand-in for Unity's static services (time, input, screen, log, application paths) and the
// attributes that the scripts carry.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    // The host sets the pointer's state between frames; down and up last one frame.
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }

        // Not Unity's API: the host presses or releases a button.
        public static void SetMouseButton(int button, bool pressed)
        {
            down[button] = pressed && !held[button];
            up[button] = !pressed && held[button];
            held[button] = pressed;
        }

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            mouseScrollDelta = Vector2.zero;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        // A folder of the system's temp folder.
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "Program")).FullName; }
        }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class DisallowMultipleComponent : Attribute { }

    public class ExecuteInEditMode : Attribute { }

    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped, so AddComponent adds no required component, unlike Unity, which
        /// adds it.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
