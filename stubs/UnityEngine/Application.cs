// Stand-in for UnityEngine: Application (paths, platform, reachability, quit, log event).
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        LinuxPlayer = 13
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        private static string s_persistentDataPath;

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(condition, stackTrace, type);
        }

        /// <summary>
        /// The folder in UNITY_DATA_PATH, else ~/.local/share/unity-game; made on first use.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                    if (string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(Path.Combine(Path.Combine(
                            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local"), "share"), "unity-game");
                    }
                    Directory.CreateDirectory(path);
                    s_persistentDataPath = path;
                }
                return s_persistentDataPath;
            }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static NetworkReachability internetReachability
        {
            // Always LAN-reachable in this stub, unlike Unity, which reports the device's current
            // network state.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        private static int s_targetFrameRate = -1;

        /// <summary>Frames a second of UnityPlayer.Run when above 0 (else 30).</summary>
        public static int targetFrameRate
        {
            get { return s_targetFrameRate; }
            set { s_targetFrameRate = value; }
        }

        public static void Quit()
        {
            UnityPlayer.QuitRequested = true;
        }
    }
}
