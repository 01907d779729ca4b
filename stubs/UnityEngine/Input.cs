// Stand-in for the Unity engine: Input, fed by the host (keys and the mouse; no touches on this
// platform), and the orthographic Camera's screen/world conversions.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Input and an orthographic Camera. The host's press, hold and release calls fill
    /// per-frame sets that EndFrame clears. Nothing fills the touch list, so touchCount stays 0.
    /// KeyCode holds only a few keys, numbered in declared order rather than by Unity's codes.
    /// </summary>
    public enum KeyCode
    {
        None, Tab, Escape, Space, Return, Alpha1, Alpha2, Alpha3, Alpha4,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> releaseNext = new HashSet<KeyCode>();
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        /// <summary>
        /// Only button 0 exists in this stub; Unity also reports buttons 1 and 2, which here always
        /// give false.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        /// <summary>The host's part: the key goes down for the next frame and up on the frame after.</summary>
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
            held.Add(key);
            releaseNext.Add(key);
        }

        /// <summary>The host's part: the key goes down for the next frame and stays held until released.</summary>
        public static void HoldKey(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            if (held.Remove(key)) up.Add(key);
        }

        /// <summary>The host's part: the left button held at a screen point.</summary>
        public static void HoldMouse(Vector2 screenPoint)
        {
            if (!mouseHeld) mouseDown = true;
            mouseHeld = true;
            mousePosition = screenPoint;
        }

        public static void ReleaseMouse()
        {
            if (mouseHeld) mouseUp = true;
            mouseHeld = false;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode key in releaseNext)
                if (held.Remove(key)) up.Add(key);
            releaseNext.Clear();
            mouseDown = false;
            mouseUp = false;
        }

        internal static void Clear()
        {
            down.Clear(); held.Clear(); up.Clear(); releaseNext.Clear(); touches.Clear();
            mouseHeld = mouseDown = mouseUp = false;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        /// <summary>
        /// Ignores the camera's rotation and the orthographic flag, treating every camera as an
        /// unrotated orthographic one, unlike Unity.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * HalfWidth, c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth / 2f + 0.5f, (p.y - c.y) / orthographicSize / 2f + 0.5f, p.z - c.z);
        }
    }
}
