// Stand-in for the device under Unity's Input (a phone's screen and keys; no Unity API): a caller
// gives touches and keys (mouse buttons are KeyCode.Mouse0...) for the coming frames, and the
// player's frame step turns them into what Input answers in each frame. Each frame takes at most
// one change per finger and per key, in the order given; the rest wait for the following frames.
// As on a phone (Unity's Input.simulateMouseWithTouches), touches also press mouse button 0 and
// move the mouse position.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Device
    {
        private struct Change
        {
            internal int finger;
            internal KeyCode key;
            internal bool down;
            internal Vector2 position;
        }

        private static readonly List<Change> s_Pending = new List<Change>();

        internal static readonly List<Touch> s_Touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static Vector2 s_MousePosition;

        // The finger is on the screen at the position: Began in its first frame, then Moved or Stationary, until Lift.
        public static void Touch(int finger, Vector2 position)
        {
            s_Pending.Add(new Change { finger = finger, down = true, position = position });
        }

        // The finger leaves the screen where it was: Ended.
        public static void Lift(int finger)
        {
            s_Pending.Add(new Change { finger = finger });
        }

        // The key goes down and stays held until Release.
        public static void Press(KeyCode key)
        {
            s_Pending.Add(new Change { finger = -1, key = key, down = true });
        }

        public static void Release(KeyCode key)
        {
            s_Pending.Add(new Change { finger = -1, key = key });
        }

        // Start of a frame: touches that ended leave, the others stand still unless a change moves them.
        internal static void Step()
        {
            bool touching = Touching();
            s_Down.Clear();
            s_Up.Clear();
            s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < s_Touches.Count; i++)
            {
                Touch t = s_Touches[i];
                t.phase = TouchPhase.Stationary;
                t.deltaPosition = Vector2.zero;
                s_Touches[i] = t;
            }
            HashSet<int> fingers = new HashSet<int>();
            HashSet<KeyCode> keys = new HashSet<KeyCode>();
            for (int i = 0; i < s_Pending.Count;)
            {
                Change c = s_Pending[i];
                if (c.finger >= 0 ? !fingers.Add(c.finger) : !keys.Add(c.key))
                {
                    i++;
                    continue;
                }
                s_Pending.RemoveAt(i);
                if (c.finger >= 0) ChangeTouch(c);
                else SetKey(c.key, c.down);
            }
            if (touching != Touching()) SetKey(KeyCode.Mouse0, !touching);
            if (s_Touches.Count > 0) s_MousePosition = s_Touches[0].position;
        }

        private static void ChangeTouch(Change c)
        {
            int i = s_Touches.FindIndex(t => t.fingerId == c.finger);
            if (i < 0)
            {
                if (c.down) s_Touches.Add(new Touch { fingerId = c.finger, position = c.position, phase = TouchPhase.Began });
                return;
            }
            Touch touch = s_Touches[i];
            if (c.down)
            {
                touch.deltaPosition = c.position - touch.position;
                touch.phase = touch.deltaPosition == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved;
                touch.position = c.position;
            }
            else touch.phase = TouchPhase.Ended;
            s_Touches[i] = touch;
        }

        private static bool Touching()
        {
            return s_Touches.Exists(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
        }

        private static void SetKey(KeyCode key, bool down)
        {
            if (down ? s_Held.Add(key) : s_Held.Remove(key)) (down ? s_Down : s_Up).Add(key);
        }

        internal static void Reset()
        {
            s_Pending.Clear();
            s_Touches.Clear();
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_MousePosition = Vector2.zero;
        }
    }
}
