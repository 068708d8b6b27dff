/*
 * Boots the game with a chosen language, platform and screen size, each run in a fresh save
 * folder, and checks the title screen, the promotion button, localized texts, the Android
 * resolution and the loader queue. Console output is captured to read the URL that a click opens.
 * EngineHost.Exceptions is expected to be zero at the end of the longer flows.
 */
using System;
using System.IO;
using Game.Const;
using Game.Core;
using Game.Core.Loader;
using Game.Main.Event;
using Game.Manager;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartUpTests
    {
        /// <summary>
        /// The defaults give an English desktop at 1280x720, so each test overrides only what it
        /// varies.
        /// </summary>
        private static void Run(System.Action<string> body, SystemLanguage language = SystemLanguage.English,
            RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int width = 1280, int height = 720)
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.Start(dir, language, platform, width, height);
                body(dir);
            });
        }

        [Fact]
        public void TitleAnimatesAndStartLeadsToTheMap()
        {
            Run(dir =>
            {
                EngineHost.RunFrames(60);
                Transform logo = EngineHost.FindPath("UI/MainView/Logo").transform;
                Transform btnStart = EngineHost.FindPath("UI/MainView/BtnStart").transform;
                Transform btnRecommend = EngineHost.FindPath("UI/MainView/BtnRecommend").transform;
                // The dump shows the promotion button has received its 240x120 image.
                Assert.Contains("sprite=240x120", EngineHost.Dump("UI/MainView/BtnRecommend"));
                // Values read after 60 frames and again after 20 more must differ, so the logo and
                // both buttons are still animating.
                float logoX = logo.localPosition.x, scale = btnStart.localScale.x, recommendScale = btnRecommend.localScale.x;
                EngineHost.RunFrames(20);
                Assert.NotEqual(logoX, logo.localPosition.x);
                Assert.NotEqual(scale, btnStart.localScale.x);
                Assert.NotEqual(recommendScale, btnRecommend.localScale.x);

                // The promoted link comes from the promotion server's stand-in (stubs/web/).
                StringWriter output = new StringWriter();
                // The click writes its URL request to the console; the real writer is kept and put
                // back before asserting.
                TextWriter stdout = Console.Out;
                Console.SetOut(output);
                EngineHost.Click("UI/MainView/BtnRecommend");
                Console.SetOut(stdout);
                Assert.Equal("OpenURL https://www.studio.example/apps/hospital", output.ToString().Trim());

                EngineHost.Click("UI/MainView/BtnStart");
                EngineHost.RunFrames(60);
                // Start replaces the title view with the map.
                Assert.Null(EngineHost.FindPath("UI/MainView"));
                Assert.NotNull(EngineHost.FindPath("UI/MapView"));
                Assert.Equal(0, EngineHost.Exceptions);
            });
        }

        [Fact]
        public void PromotionStaysHiddenWithoutAHospitalEntry()
        {
            Run(dir =>
            {
                // Links are written under the save folder and WWW is pointed there before any
                // frame runs, so the promotion lookup sees only a farm entry.
                Directory.CreateDirectory(Path.Combine(dir, "web", "links"));
                File.WriteAllText(Path.Combine(dir, "web", "links", "main_google_play.txt"),
                    "[{\"name\": \"farm\", \"image\": \"https://www.studio.example/images/hospital.png\", \"url\": \"https://www.studio.example/apps/farm\"}]");
                WWW.baseAddress = new Uri(Path.Combine(dir, "web")).AbsoluteUri;
                EngineHost.RunFrames(60);
                Assert.False(EngineHost.FindPath("UI/MainView/BtnRecommend").activeSelf);
                Assert.Equal(0, EngineHost.Exceptions);
            });
        }

        [Fact]
        public void TextsFollowTheSystemLanguage()
        {
            Run(dir =>
            {
                EngineHost.RunFrame();
                // TEXT_2 is read after a fresh boot in each run; an unknown language falls back to
                // English.
                Assert.Equal("Kaufen", TextConst.TEXT_2);
            }, SystemLanguage.German);
            Run(dir =>
            {
                EngineHost.RunFrame();
                Assert.Equal("Acquista", TextConst.TEXT_2);
            }, SystemLanguage.Italian);
            Run(dir =>
            {
                EngineHost.RunFrame();
                Assert.Equal("Buy", TextConst.TEXT_2);
            }, SystemLanguage.Unknown);
        }

        [Fact]
        public void AndroidLowersOnlyALargeResolution()
        {
            Run(dir =>
            {
                EngineHost.RunFrames(2);
                // 2160x1080 becomes 1440x720, both sides divided by 1.5 so the aspect ratio holds;
                // the default 1280 width is left unchanged.
                Assert.Equal(1440, Screen.width);
                Assert.Equal(720, Screen.height);
            }, platform: RuntimePlatform.Android, width: 2160, height: 1080);
            Run(dir =>
            {
                EngineHost.RunFrames(2);
                Assert.Equal(1280, Screen.width);
            }, platform: RuntimePlatform.Android);
        }

        [Fact]
        public void QueuedLoadsStartWithinTheFrameBudget()
        {
            Run(dir =>
            {
                EngineHost.RunFrames(30);
                AssetBundleManager abManager = Singleton<AssetBundleManager>.Instance;
                // After 30 frames the boot loads are done and nothing is pending.
                Assert.Equal(0, abManager.loadingResNum);
                int completed = 0;
                for (int i = 0; i < 15; i++)
                {
                    // Fifteen loaders for the same bundle are queued within one frame.
                    ResourceLoader loader = new ResourceLoader("prefabs/ui/scene/mainview", "MainView", true);
                    loader.Bind(LoadEvent.LOAD_COMPLETE, evt => completed++);
                    loader.Load();
                }
                ResourceLoader destroyed = new ResourceLoader("prefabs/ui/scene/mainview", "MainView", true);
                destroyed.Bind(LoadEvent.LOAD_COMPLETE, evt => completed += 100);
                destroyed.Load();
                // Destroyed before any frame runs, so its completion must never fire; had it
                // fired, completed would be over 100.
                destroyed.Destroy();

                EngineHost.RunFrame();
                // One frame starts twelve loads; the others wait in the queue.
                Assert.Equal(12, abManager.loadingResNum);
                // The twelve loads in flight use up the whole budget of the next frame.
                EngineHost.RunFrame();
                Assert.Equal(12, abManager.loadingResNum);
                Assert.Equal(0, completed);
                EngineHost.RunFrames(10);
                // Exactly 15: every live loader completed and the destroyed one added nothing.
                Assert.Equal(15, completed);
                Assert.Equal(0, abManager.loadingResNum);
            });
        }
    }
}
