using Game.Component;
using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using Game.Manager;
using Store;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Playing on floor 1 with touches (the mouse on the desktop, fingers on Android): drag, drop,
    /// the storage box and the camera.
    /// </summary>
    public class PlayTests
    {
        private static BaseItem Item(string id) => Singleton<Scene>.Instance.GetItemById(id);
        private static float CamX => Singleton<CameraManager>.Instance.GetPosition().x;
        private static Vector2 P(float x, float y) => new Vector2(x, y);

        // The screen point dy above the item's pivot.
        private static Vector2 At(BaseItem item, float dy = 0.2f) =>
            Camera.main.WorldToScreenPoint(item.transform.position + new Vector3(0, dy, 0));

        // One finger through the points, a frame each, held for wait frames, then lifted.
        private static void Gesture(int wait, params Vector2[] points)
        {
            for (int i = 0; i < points.Length; i++)
            {
                EngineHost.Touch(i == 0 ? TouchPhase.Began : TouchPhase.Moved, points[i]);
                EngineHost.RunFrame();
            }
            EngineHost.RunFrames(wait);
            EngineHost.Touch(TouchPhase.Ended, points[points.Length - 1]);
            EngineHost.RunFrame();
        }

        private static void Drag(params Vector2[] points)
        {
            Gesture(20, points);
            EngineHost.RunFrames(40);
        }

        private static void Unlocked(string dir, System.Action body)
        {
            AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, true);
            try
            {
                TestGame.StartOnMap(dir);
                TestGame.OpenFloor("BtnSceneC");
                body();
            }
            finally
            {
                AppStore.SetOwned(PurchasingManager.UNLOCK_ALL, false);
            }
        }

        [Fact]
        public void PlayOnFloor1()
        {
            TestGame.InDataDir(dir => Unlocked(dir, () =>
            {
                // The sky dragged moves the camera with the finger; a touch begun on the HUD does not.
                float x = CamX;
                Drag(P(300, 650), P(500, 650), P(700, 650));
                Assert.Equal(x - 4, CamX, 2);
                Drag(P(70, 650), P(600, 650));
                Assert.Equal(x - 4, CamX, 2);

                // The cup let go in the air falls to the ground; put on the table it goes along with it.
                BaseItem table = Item("113"), cup = Item("114");
                Drag(At(cup), P(600, 500));
                Assert.Null(cup.parentItem);
                Assert.Equal(-2.6f, cup.transform.position.y, 3);
                Drag(At(cup), At(table, 1.2f));
                Assert.Same(table, cup.parentItem);
                Assert.Equal(-1.6f, cup.transform.position.y, 3);
                Vector3 gap = cup.transform.position - table.transform.position;
                Drag(At(table), At(table) + P(200, 0));
                Assert.Equal(15f, table.transform.position.x, 2);
                Assert.Equal(gap.x, (cup.transform.position - table.transform.position).x, 3);

                // The doctor sits on the bench.
                Drag(P(900, 650), P(500, 650), P(100, 650));
                BaseItem doctor = Item("character1"), bench = Item("116");
                Drag(At(doctor, 0.5f), At(bench, 0.5f));
                Assert.Same(bench, doctor.parentItem);
                Assert.Equal(bench.GetSitPoint().position.y, doctor.transform.position.y, 3);

                // The box opens; a child taken out lands on the floor, the doctor goes in, the box closes.
                Gesture(0, P(1240, 360));
                EngineHost.RunFrames(40);
                BaseItem kid = Item("character2");
                Drag(At(kid, 0.3f), P(900, 300), P(800, 400));
                Assert.Equal(0, kid.archiveData.layer);
                Assert.Equal(-2.6f, kid.transform.position.y, 3);
                Drag(At(doctor, 0.5f), P(1180, 300));
                Assert.Equal(9, doctor.archiveData.layer);
                Gesture(0, P(1040, 360));
                EngineHost.RunFrames(40);
                Assert.True(EngineHost.FindPath("StorageBox/Open").activeSelf);

                // Both stay where they were put after leaving the floor.
                EngineHost.Click("UI/SceneView/BtnBack");
                EngineHost.RunFrames(30);
                TestGame.OpenFloor("BtnSceneC");
                Assert.Equal(9, Item("character1").archiveData.layer);
                Assert.Equal(-1.6f, Item("character1").transform.localPosition.y, 3);
                Assert.Equal(0, Item("character2").archiveData.layer);

                // After a quick swipe the camera glides on.
                Gesture(0, P(300, 650), P(340, 650), P(380, 650), P(420, 650), P(460, 650));
                x = CamX;
                EngineHost.RunFrames(20);
                Assert.True(CamX < x - 1);
                Assert.Equal(0, EngineHost.Exceptions);
            }));
        }

        [Fact]
        public void BoxScrollsTakesOnlyCharactersAndHandsOverAtItsFloor()
        {
            TestGame.InDataDir(dir => Unlocked(dir, () =>
            {
                Gesture(0, P(1240, 360));
                EngineHost.RunFrames(40);
                // The column follows a finger past its end, then springs back.
                Transform column = EngineHost.FindPath("StorageBox/Item").transform;
                EngineHost.Touch(TouchPhase.Began, P(1180, 150));
                EngineHost.RunFrame();
                EngineHost.Touch(TouchPhase.Moved, P(1180, 50));
                EngineHost.RunFrames(20);
                Assert.Equal(-1f, column.localPosition.y, 2);
                EngineHost.Touch(TouchPhase.Ended, P(1180, 50));
                EngineHost.RunFrames(90);
                Assert.Equal(0f, column.localPosition.y, 2);

                // A child dragged down onto the box's floor is handed to the floor there.
                BaseItem kid = Item("character2");
                Gesture(0, At(kid, 0.3f), P(1180, 30));
                Assert.Equal(0, kid.archiveData.layer);
                Assert.Same(EngineHost.FindPath("Map/SceneLayer/Item").transform, kid.transform.parent);

                // Clothes let go over the box stay on the floor.
                BaseItem clothes = Item("108");
                Drag(At(clothes), P(1180, 300));
                Assert.Equal(0, clothes.archiveData.layer);
                Assert.Equal(-2.6f, clothes.transform.position.y, 3);

                // With all children out, the box stays empty when the floor opens again.
                Drag(At(Item("character3"), 0.3f), P(900, 300), P(700, 400));
                Drag(At(Item("character4"), 0.3f), P(900, 300), P(600, 400));
                EngineHost.Click("UI/SceneView/BtnBack");
                EngineHost.RunFrames(30);
                TestGame.OpenFloor("BtnSceneC");
                Assert.Equal(0, Item("character2").archiveData.layer);
                Assert.Equal(0, Item("character4").archiveData.layer);
            }));
        }

        [Fact]
        public void AFrameOfTwelveFingersIsIgnoredOnAndroid()
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir, RuntimePlatform.Android);
                TestGame.OpenFloor("BtnSceneC");
                BaseItem clothes = Item("108");
                for (int n = 12; n >= 11; n--)
                {
                    Vector3 from = clothes.transform.position;
                    Vector2 at = At(clothes);
                    for (int f = 0; f < n; f++)
                        EngineHost.Touch(TouchPhase.Began, f == 0 ? at : P(200 + 80 * f, 500), f);
                    EngineHost.RunFrame();
                    EngineHost.Touch(TouchPhase.Moved, at + P(-100, 0));
                    EngineHost.RunFrame();
                    Assert.Equal(n < 12, clothes.transform.position.x < from.x - 0.5f);
                    for (int f = 0; f < n; f++)
                        EngineHost.Touch(TouchPhase.Ended, f == 0 ? at + P(-100, 0) : P(200 + 80 * f, 500), f);
                    EngineHost.RunFrames(40);
                }
            });
        }

        private class Probe : BaseItem
        {
            public PlacePointData Check(float x, BaseItem on, bool center = false) =>
                CheckPlatform(new Vector3(x, 3, 0), 10, on.GetPlatform(), true, center);
        }

        // An item with a main collider of width w (layer 9) and, if platform, a platform 2 wide at height 1.
        private static Probe NewItem(int placeType, float w, bool platform = false)
        {
            GameObject go = new GameObject("item");
            for (int i = 0; i < (platform ? 2 : 1); i++)
            {
                GameObject child = new GameObject(i == 0 ? "Coll" : "Platform");
                child.layer = 9 + i;
                child.transform.SetParent(go.transform);
                BoxCollider2D box = child.AddComponent<BoxCollider2D>();
                box.size = i == 0 ? new Vector2(w, 0.5f) : new Vector2(2f, 0.2f);
                box.offset = new Vector2(0, i);
            }
            Probe item = go.AddComponent<Probe>();
            ItemData data = new ItemData { id = "item", placeType = placeType };
            if (platform)
            {
                data.canPlaceTypes = new[] { 1 };
                data.placeAmount = 2;
            }
            item.Init(BaseItem.CreateBasicData(data, 0, 0, 0, true));
            return item;
        }

        private static Probe PutOn(BaseItem table, float x, float w)
        {
            Probe item = NewItem(1, w);
            item.transform.position = new Vector3(x, 1, 0);
            Assert.True(table.AttachItem(item, DepthType.Ahead, BaseItem.AttachType.Place, true));
            return item;
        }

        [Fact]
        public void AnItemTakesItsPlaceTypesUpToItsAmount()
        {
            Probe table = NewItem(0, 2, true), cup = NewItem(1, 0.4f), doll = NewItem(1024, 0.4f);
            Assert.True(table.CanAttatchItem());
            Assert.False(cup.CanAttatchItem());
            Assert.False(table.CanPlaceItem(doll));
            Assert.True(table.CanPlaceItem(cup));
            PutOn(table, 0.5f, 0.4f);
            Assert.True(table.CanPlaceItem(cup));
            Assert.True(table.AttachItem(cup, DepthType.Ahead, BaseItem.AttachType.Place, true));
            Assert.Same(table, cup.parentItem);
            // An item on it does not count against itself; nothing hangs on what it carries.
            Assert.True(table.CanPlaceItem(cup));
            Assert.False(table.CanPlaceItem(NewItem(1, 0.4f)));
            Assert.False(cup.AttachItem(table, DepthType.Ahead, BaseItem.AttachType.Place, true));
        }

        [Fact]
        public void PlatformCheckFindsTheNearestFreePoint()
        {
            Probe table = NewItem(0, 2, true), cup = NewItem(1, 0.4f);
            PlacePointData point = cup.Check(0.3f, table);
            Assert.True(point.result);
            Assert.Equal(1f, point.position.y, 3);
            Assert.True(Mathf.Abs(point.position.x - 0.3f) < 0.1f);
            Assert.Equal(0f, cup.Check(0.3f, table, true).position.x, 3);
            // Beside one already there, within the platform's ends.
            PutOn(table, 0.3f, 0.4f);
            Assert.Equal(0.8f, cup.Check(0.3f, table).position.x, 3);
            PutOn(table, -0.2f, 2f);
            Assert.False(cup.Check(0.3f, table).result);
            table.GetPlatform().enabled = false;
            Assert.False(cup.Check(-0.8f, table).result);
        }
    }
}
