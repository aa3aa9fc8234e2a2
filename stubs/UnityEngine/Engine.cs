// Stand-in for the Unity engine: Application, SceneManager, Time, Input, Screen and Debug.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host then stops.
        /// </summary>
        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
        }

        /// <summary>
        /// For the host: runs one frame of that much game time.
        /// </summary>
        public static void RunFrame(float _DeltaTime)
        {
            Runtime.RunFrame(_DeltaTime);
        }
    }

    public static class Time
    {
        internal static float s_Time = 0.0f;

        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The mouse, as the host sets it before a frame.
    /// </summary>
    public static class Input
    {
        static bool s_Pressed, s_WasPressed, s_Down, s_Up;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// For the host: where the mouse is and whether its button is held.
        /// </summary>
        public static void SetMouse(Vector3 _Position, bool _Pressed)
        {
            mousePosition = _Position;
            s_Pressed = _Pressed;
        }

        internal static void BeginFrame()
        {
            s_Down = s_Pressed && !s_WasPressed;
            s_Up = !s_Pressed && s_WasPressed;
            s_WasPressed = s_Pressed;
        }

        public static bool GetMouseButtonDown(int _Button) { return _Button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int _Button) { return _Button == 0 && s_Up; }
        public static bool GetMouseButton(int _Button) { return _Button == 0 && s_Pressed; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;

        public static void SetResolution(int _Width, int _Height, bool _FullScreen)
        {
            width = _Width;
            height = _Height;
        }
    }

    /// <summary>
    /// Prints to standard output.
    /// </summary>
    public static class Debug
    {
        public static void Log(object _Message)
        {
            Console.WriteLine(_Message);
        }

        public static void LogWarning(object _Message)
        {
            Console.WriteLine("Warning: " + _Message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void LoadScene(int _BuildIndex)
        {
            Runtime.s_SceneToLoad = _BuildIndex;
        }

        /// <summary>
        /// For the host: what builds the scene of a build index.
        /// </summary>
        public static void RegisterScene(int _BuildIndex, Action _Build)
        {
            Runtime.s_Scenes[_BuildIndex] = _Build;
        }
    }
}
