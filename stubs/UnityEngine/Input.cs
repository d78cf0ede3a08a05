// Stand-in for UnityEngine's Input, Touch and TouchPhase: one finger and an accelerometer set by Host.
using System;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static bool touching;
        internal static Touch touch;

        public static int touchCount => touching ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (!touching || index != 0) throw new ArgumentException("Index out of bounds.");
            return touch;
        }
        public static Vector3 acceleration { get; internal set; } = new Vector3(0f, 0f, -1f);
        /// <summary>
        /// Mouse, keys and axes always read as idle or zero here, unlike Unity.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKey(string name) => false;
        public static float GetAxis(string axisName) => 0f;
    }
}
