// Stand-in for UnityEngine: Screen, SystemInfo, Time, Input and Event (a fixed 1080x1920 screen, keys pressed by UnityPlayer.PressKey).
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum DeviceType
    {
        Desktop = 3
    }

    public enum TouchScreenKeyboardType
    {
        NumberPad = 4
    }

    public static class SystemInfo
    {
        private static string s_id;

        /// <summary>
        /// A stable id of this machine: SHA-1 of /etc/machine-id (or of the host name).
        /// </summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_id == null)
                {
                    string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    using (SHA1 sha = SHA1.Create())
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(seed))) sb.Append(b.ToString("x2"));
                        s_id = sb.ToString();
                    }
                }
                return s_id;
            }
        }

        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }

        private static float s_timeScale = 1f;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Mouse0 = 323
    }

    /// <summary>
    /// No device: a key is "down" for the one frame after UnityPlayer.PressKey; nothing else is ever pressed.
    /// </summary>
    public static class Input
    {
        private static readonly object s_lock = new object();
        private static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> s_down = new HashSet<KeyCode>();

        internal static void Press(KeyCode key)
        {
            lock (s_lock) s_pressed.Add(key);
        }

        /// <summary>At the start of a frame: the keys pressed since the last frame are down during this one.</summary>
        internal static void NextFrame()
        {
            lock (s_lock)
            {
                s_down = new HashSet<KeyCode>(s_pressed);
                s_pressed.Clear();
            }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
    }

    public enum EventType
    {
        MouseDown = 0,
        MouseDrag = 3,
        Layout = 8
    }

    /// <summary>
    /// The GUI event; current is a Layout event during OnGUI and null outside it.
    /// </summary>
    public sealed class Event
    {
        public static Event current { get; internal set; }

        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
    }
}
