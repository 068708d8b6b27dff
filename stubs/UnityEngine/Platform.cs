// Stand-in for Unity's Time, Screen, Application, Debug and Resources, with the host's settings behind them.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// A fixed 1/60 s step scaled by timeScale, unlike Unity, where deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        internal static void Reset()
        {
            time = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    public static class Screen
    {
        internal static int w = 1280, h = 720, nw, nh;
        public static int width => w;
        public static int height => h;
        public static int sleepTimeout { get; set; }
        public static Resolution currentResolution => new Resolution { width = EngineHost.displayW, height = EngineHost.displayH, refreshRate = 60 };
        // Takes effect from the next frame, as in Unity.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            nw = width;
            nh = height;
        }
        internal static void Apply()
        {
            if (nw <= 0) return;
            w = nw;
            h = nh;
            nw = 0;
            Canvas.FitAll();
        }
    }

    public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

    public enum SystemLanguage
    {
        Chinese, Danish, Dutch, English, Finnish, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish,
        Swedish, Turkish, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static SystemLanguage systemLanguage => EngineHost.systemLanguage;
        public static RuntimePlatform platform => EngineHost.platform;
        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        public static string streamingAssetsPath => EngineHost.streamingAssetsPath;
        public static string persistentDataPath => Directory.CreateDirectory(EngineHost.persistentDataPath).FullName;
        /// <summary>
        /// Only prints the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("[Warning] " + message);
        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }

    public static class Resources
    {
        /// <summary>
        /// Unloads nothing, unlike Unity, which frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
