// Stand-in for the Unity engine's Input: the host feeds key releases and one finger, and each frame
// moves the finger's phase on as a phone would (Began or Moved, then Stationary; Ended, then gone).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        public static bool multiTouchEnabled;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static Touch? finger;

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        public static int touchCount => finger.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => finger.Value;

        /// <summary>The key counts as released in the next frame.</summary>
        public static void KeyUp(KeyCode key) => keysUp.Add(key);

        public static void FingerDown(float x, float y) => finger = new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) };

        public static void FingerMove(float x, float y)
        {
            if (finger.HasValue) finger = new Touch { phase = TouchPhase.Moved, position = new Vector2(x, y) };
        }

        public static void FingerUp()
        {
            if (finger.HasValue) finger = new Touch { phase = TouchPhase.Ended, position = finger.Value.position };
        }

        internal static void EndFrame()
        {
            keysUp.Clear();
            if (finger?.phase == TouchPhase.Ended) finger = null;
            else if (finger.HasValue) finger = new Touch { phase = TouchPhase.Stationary, position = finger.Value.position };
        }

        internal static void Clear()
        {
            keysUp.Clear();
            finger = null;
        }
    }
}
