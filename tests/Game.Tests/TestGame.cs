using System;
using System.IO;
using System.Reflection;
using Game.Core;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Starts the game through the Player's Boot, as a fresh process would: the game's statics are
    /// cleared first, since a restart in the tests stays in one process.
    /// </summary>
    public static class TestGame
    {
        public static string NewDataDir()
        {
            return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        }

        public static void Start(string dataDir, SystemLanguage language = SystemLanguage.English,
            RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int width = 1280, int height = 720)
        {
            foreach (Type type in typeof(Client).Assembly.GetTypes())
            {
                for (Type t = type.BaseType; t != null; t = t.BaseType)
                {
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Singleton<>))
                    {
                        t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
                        break;
                    }
                }
            }
            typeof(GlobalEventSystem).GetField("eventObject", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new EventObject("GlobalEventSystem"));
            Boot.Start(dataDir, language, platform, width, height);
        }

        /// <summary>
        /// Runs body with a fresh save folder, removed afterwards.
        /// </summary>
        public static void InDataDir(Action<string> body)
        {
            string dir = NewDataDir();
            EngineHost.persistentDataPath = dir;
            try
            {
                body(dir);
            }
            finally
            {
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Starts the game and taps Start on the title, as a player does.
        /// </summary>
        public static void StartOnMap(string dataDir, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            Start(dataDir, SystemLanguage.English, platform);
            EngineHost.RunFrames(30);
            EngineHost.Click("UI/MainView/BtnStart");
            EngineHost.RunFrames(60);
        }

        /// <summary>
        /// Taps a floor button on the map (BtnSceneC is floor 1) and waits for the floor; returns
        /// what is drawn of the floor and the box.
        /// </summary>
        public static string OpenFloor(string button)
        {
            EngineHost.Click("UI/MapView/ScrollView/Area/" + button + "/Image");
            EngineHost.RunFrames(120);
            return EngineHost.Dump("Map") + EngineHost.Dump("StorageBox");
        }
    }
}
