/*
 * Tests the map screen. The scroll view starts centred and stops at a limit after a long drag. The
 * back button returns to the title, and the reset button deletes saves only when held long enough.
 * OnMap runs each body with the game started on the map in a fresh data directory and then
 * requires that no exceptions were logged.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MapViewTests
    {
        private const string Reset = "UI/MapView/BtnReset";

        private static void OnMap(System.Action<string> body)
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir);
                body(dir);
                Assert.Equal(0, EngineHost.Exceptions);
            });
        }

        [Fact]
        public void MapStopsAtItsScrollLimitAndGoesBackToTheTitle()
        {
            OnMap(dir =>
            {
                ScrollRect scroll = EngineHost.FindPath("UI/MapView/ScrollView").GetComponent<ScrollRect>();
                Assert.Equal(0.5f, scroll.horizontalNormalizedPosition, 3);
                EngineHost.Drag("UI/MapView/ScrollView", 20000);
                EngineHost.RunFrames(120);
                // After a 20000 drag and 120 frames to settle, the position rests at -0.05 * 1280
                // / 720, about -0.0889, just past the left end.
                Assert.Equal(-0.05f * 1280 / 720, scroll.horizontalNormalizedPosition, 3);
                EngineHost.Click("UI/MapView/BtnBack");
                EngineHost.RunFrames(30);
                // Back removes the map view and brings up the main view.
                Assert.Null(EngineHost.FindPath("UI/MapView"));
                Assert.NotNull(EngineHost.FindPath("UI/MainView"));
            });
        }

        [Fact]
        public void ResetHoldClearsTheSavesOnlyWhenHeldLongEnough()
        {
            OnMap(dir =>
            {
                string save = Path.Combine(dir, "map_1.sav");
                Directory.CreateDirectory(dir);
                // An empty map_1.sav serves only as a marker of whether reset has cleared the
                // saves.
                File.WriteAllText(save, "");
                EngineHost.Pointer(Reset, EventTriggerType.PointerDown);
                EngineHost.RunFrames(30);
                EngineHost.Pointer(Reset, EventTriggerType.PointerUp);
                EngineHost.RunFrames(60);
                // A 30-frame hold, followed by 60 more frames, leaves the file in place.
                Assert.True(File.Exists(save));

                EngineHost.Pointer(Reset, EventTriggerType.PointerDown);
                EngineHost.RunFrames(90);
                EngineHost.Pointer(Reset, EventTriggerType.PointerUp);
                // After a 90-frame hold, the file is gone immediately on release, with no extra
                // frames run.
                Assert.False(File.Exists(save));
                // The mask is shown after the reset.
                Assert.True(EngineHost.FindPath("UI/MapView/Mask").activeSelf);
            });
        }
    }
}
