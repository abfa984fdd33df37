// Stand-in for the Unity engine: Time (advanced only by Engine.Frame) and Input (keys and clicks the host gives).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * timeScale;
            time += deltaTime;
            unscaledTime += step;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += step;
            frameCount++;
        }
        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = timeSinceLevelLoad = realtimeSinceStartup = 0f;
            timeScale = 1f; frameCount = 0;
        }
    }

    public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        internal static Vector3? pendingClick;
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// No touch ever arrives, so touchCount stays 0.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Same as GetKeyDown here: true only for the frame the key was given, where Unity keeps it
        /// true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        /// <summary>
        /// Likewise true only in the click's frame, and only for button 0.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        internal static void NextFrame()
        {
            up.Clear(); up.UnionWith(down);
            down.Clear(); down.UnionWith(pendingKeys); pendingKeys.Clear();
            mouseUp = mouseDown;
            mouseDown = pendingClick.HasValue;
            if (mouseDown) mousePosition = pendingClick.Value;
            pendingClick = null;
        }
        internal static void Reset()
        {
            pendingKeys.Clear(); down.Clear(); up.Clear();
            pendingClick = null; mouseDown = mouseUp = false; mousePosition = Vector3.zero;
        }
    }
}
