// Stand-in for UnityEngine.Input and KeyCode (Unity engine): mouse button 0 (= the one touch) and keys,
// as the host sets them for each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        J = 106,
        P = 112,
    }

    public sealed class Input
    {
        static bool s_held;
        static bool s_downThisFrame;
        static bool s_upThisFrame;
        static bool s_releasePending;
        static Vector2 s_position;
        static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

        // Screen pixels, origin bottom-left, z = 0.
        public static Vector3 mousePosition { get { return s_position; } }

        // One while the pointer is held, and in the frame it is released.
        public static int touchCount { get { return s_held || s_upThisFrame ? 1 : 0; } }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && s_held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_downThisFrame;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && s_upThisFrame;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_keysDown.Contains(key);
        }

        // The host's pointer: a press shows GetMouseButtonDown in the next frame, a release
        // GetMouseButtonUp; a release before any frame saw the press waits one frame.
        internal static void SetPointer(bool down, Vector2 screenPos)
        {
            s_position = screenPos;
            if (down)
            {
                s_releasePending = false;
                if (!s_held)
                {
                    s_held = true;
                    s_downThisFrame = true;
                }
            }
            else if (s_held)
            {
                if (s_downThisFrame)
                {
                    s_releasePending = true;
                }
                else
                {
                    s_held = false;
                    s_upThisFrame = true;
                }
            }
        }

        // Down for exactly the next frame.
        internal static void PressKey(KeyCode k)
        {
            s_keysDown.Add(k);
        }

        // Nothing held or pressed: a new run of the host.
        internal static void Reset()
        {
            s_held = false;
            s_downThisFrame = false;
            s_upThisFrame = false;
            s_releasePending = false;
            s_keysDown.Clear();
        }

        // Called by the host after each frame.
        internal static void EndFrame()
        {
            s_downThisFrame = false;
            s_upThisFrame = false;
            s_keysDown.Clear();
            if (s_releasePending)
            {
                s_releasePending = false;
                s_held = false;
                s_upThisFrame = true;
            }
        }
    }
}
