using System;
using System.Collections.Generic;
using Game.Component;
using Game.Core;
using Game.Main.View;
using Game.Manager;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The machines and people of floor 1, played with touches: ATM, alarm lamp, ambulance, card machine, baby.
    /// </summary>
    public class MachineTests
    {
        private static Scene Scene => Singleton<Scene>.Instance;
        private static BaseItem Item(string id) => Scene.GetItemById(id);
        private static int Count(string id) => Scene.GetItemsByScriptType(Item(id).itemData.scriptType).FindAll(i => i.itemData.id == id).Count;
        private static bool Shown(BaseItem item, string path) => item.transform.Find(path).gameObject.activeInHierarchy;
        private static string Sprite(BaseItem item, string path) => item.transform.Find(path).GetComponent<SpriteRenderer>().sprite?.name;
        private static Vector2 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

        private static void OnFloor1(Action<string> body, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir, platform);
                TestGame.OpenFloor("BtnSceneC");
                body(dir);
                Assert.Equal(0, EngineHost.Exceptions);
            });
        }

        // The screen point of an item's collider; with look the camera is brought over the item first.
        private static Vector2 At(BaseItem item, bool look = false)
        {
            if (look)
                Singleton<CameraManager>.Instance.SetPositionX(item.transform.position.x);
            return Screen(item.transform.Find("Coll").GetComponent<Collider2D>().bounds.center);
        }

        private static void Touch(TouchPhase phase, Vector2 pos, int frames = 1, int finger = 0)
        {
            EngineHost.Touch(phase, pos, finger);
            EngineHost.RunFrames(frames);
        }

        private static void Tap(BaseItem item)
        {
            Touch(TouchPhase.Began, At(item, true));
            Touch(TouchPhase.Ended, At(item));
        }

        private static void Drag(BaseItem item, Vector2 to)
        {
            Touch(TouchPhase.Began, At(item));
            Touch(TouchPhase.Moved, to, 3);
            Touch(TouchPhase.Ended, to, 60);
        }

        // Picks the item up and holds it at the right edge until the camera brings to() left of x 900, then moves it there.
        private static void Carry(BaseItem item, Func<Vector2> to)
        {
            Touch(TouchPhase.Began, At(item, true));
            for (int i = 0; i < 600 && to().x > 900; i++)
                Touch(TouchPhase.Moved, new Vector2(1250, 300));
            Touch(TouchPhase.Moved, to(), 3);
        }

        [Fact]
        public void AtmHandsOutItsQuotaAndARemovalFreesASlot()
        {
            OnFloor1(dir =>
            {
                BaseItem atm = Item("101");
                BabyItem baby = (BabyItem)Item("106");
                for (int i = 0; i < 4; i++)
                {
                    Tap(atm);
                    Assert.Equal(i < 3, EngineHost.Dump("GamePool").Contains("efc_explode_1"));
                    EngineHost.RunFrames(130);
                    // Cards and tops 2 (one of which was on the floor before).
                    Assert.Equal(Math.Min(i + 1, 3), Count("102") + Count("109") - 1);
                    Assert.Equal(i >= 2, Shown(atm, "Model/Empty"));
                }
                BaseItem top = Scene.GetItemsByScriptType(163).FindLast(t => t.archiveData.createParentIndex == atm.archiveData.index);
                Assert.Equal(atm.transform.position.y, top.transform.position.y, 3);
                // A handed-out top put on the baby is removed by the swap, which frees a slot.
                Func<Vector2> body = () => Screen(baby.transform.Find("Model/Body").position);
                Carry(top, body);
                Touch(TouchPhase.Ended, body(), 60);
                Assert.Equal(2, baby.GetTopsId());
                Assert.DoesNotContain(top, Scene.GetItemsByScriptType(163));
                Assert.False(Shown(atm, "Model/Empty"));
                Tap(atm);
                Assert.True(Shown(atm, "Model/Empty"));
            });
        }

        [Fact]
        public void AlarmLampAlternatesEveryPointThreeSecondsAndKeepsItsState()
        {
            OnFloor1(dir =>
            {
                BaseItem lamp = Item("103");
                Tap(lamp);
                bool red = Shown(lamp, "Model/Red");
                List<int> changes = new List<int>();
                for (int f = 1; f <= 80; f++)
                {
                    EngineHost.RunFrame();
                    Assert.NotEqual(Shown(lamp, "Model/Red"), Shown(lamp, "Model/Green"));
                    if (Shown(lamp, "Model/Red") != red)
                    {
                        red = !red;
                        changes.Add(f);
                    }
                }
                // Green first, then every 18 frames (0.3 s); the tap's own frame counts for the first.
                Assert.Equal(new[] { 17, 35, 53, 71 }, changes);
                // Open is saved (key "33") and goes on after a restart; a tap stops it on red.
                EngineHost.Focus(false);
                TestGame.StartOnMap(dir);
                TestGame.OpenFloor("BtnSceneC");
                lamp = Item("103");
                bool green = Shown(lamp, "Model/Green");
                EngineHost.RunFrames(19);
                Assert.NotEqual(green, Shown(lamp, "Model/Green"));
                Tap(lamp);
                EngineHost.RunFrames(60);
                Assert.True(Shown(lamp, "Model/Red") && !Shown(lamp, "Model/Green"));
            });
        }

        [Fact]
        public void AmbulanceDoorLampAndTheRideToFloorTwo()
        {
            OnFloor1(dir =>
            {
                BaseItem container = Item("111"), lamp = Item("112");
                Transform door = container.transform.Find("Model/Door");
                float closedX = door.localPosition.x;
                Collider2D cup = container.childItems[0].transform.Find("Coll").GetComponent<Collider2D>();
                Assert.False(cup.enabled);

                // The lamp button toggles the container's lights.
                Tap(lamp);
                EngineHost.RunFrames(7);
                Assert.Equal("ambulance_light_2", Sprite(container, "Model/Light1"));
                Tap(lamp);
                EngineHost.RunFrames(12);
                Assert.Equal("ambulance_light_1", Sprite(container, "Model/Light1"));

                // The door slides open over a second and the cup can be touched; a tap while it moves is refused.
                Tap(container);
                EngineHost.RunFrames(20);
                Assert.InRange(door.localPosition.x, closedX + 0.5f, closedX + 3f);
                Tap(container);
                EngineHost.RunFrames(40);
                Assert.Equal(closedX + 3.24f, door.localPosition.x, 3);
                Assert.True(cup.enabled);

                // Shut, the type-2 ambulance stops touch and two seconds later the game goes to floor 2, where the
                // type-1 ambulance drives in with the container, the cup and the lamp; touch is back.
                Tap(container);
                EngineHost.RunFrames(62);
                Assert.Equal(closedX, door.localPosition.x, 3);
                Assert.False(cup.enabled || EventSystem.current.enabled);
                EngineHost.RunFrames(118);
                Assert.Equal(1, Scene.GetMapId());
                EngineHost.RunFrames(62);
                Assert.Equal(2, Scene.GetMapId());
                Assert.True(EventSystem.current.enabled);
                BaseItem ambulance = Item("120");
                Assert.True(ambulance.transform.position.x > 30);
                EngineHost.RunFrames(300);
                Assert.Equal(24, ambulance.transform.position.x, 2);
                Assert.Equal(new[] { "112", "111" }, ambulance.childItems.ConvertAll(i => i.itemData.id));
                Assert.Equal("114", ambulance.childItems[1].childItems[0].itemData.id);
            });
        }

        [Fact]
        public void CardMachineShowsACardWhileOverABody()
        {
            OnFloor1(dir =>
            {
                BaseItem machine = Item("104"), adult = Item("character1"), screen = Item("105");
                Func<Vector2> body = () => Screen(adult.transform.Find("Model/Body").position);
                // Held at the right edge, the camera follows to the doctor; the screen is still in view.
                Carry(machine, body);
                Assert.InRange(At(screen).x, 60, 1220);
                // Tops 6: one of the first two cards.
                Assert.True(Shown(screen, "Model/Displayer") && !Shown(screen, "Model/Displayer/2"));
                Touch(TouchPhase.Moved, body() + new Vector2(-200, 300), 3);
                Assert.False(Shown(screen, "Model/Displayer"));
                Touch(TouchPhase.Moved, body(), 3);
                Assert.True(Shown(screen, "Model/Displayer"));
                Touch(TouchPhase.Ended, body(), 3);
                Assert.False(Shown(screen, "Model/Displayer"));
            });
        }

        [Fact]
        public void ACapLetGoOnTheBabysHeadIsPutOnAndGoesAlong()
        {
            OnFloor1(dir =>
            {
                BaseItem baby = Item("106"), cap = Item("118");
                Transform head = baby.transform.Find("Model/Body/Head");
                Drag(cap, Screen(head.position));
                Assert.Same(baby, cap.parentItem);
                Assert.Equal(head.position.y + 0.2f, cap.transform.position.y, 3);
                Drag(baby, At(baby) + new Vector2(100, 0));
                Assert.Equal(19.5f, baby.transform.position.x, 3);
                Assert.Equal(19.5f, cap.transform.position.x, 3);
            });
        }

        [Fact]
        public void BabyChangesClothesUnlessLockedLiesInTheCribAndBlinks()
        {
            OnFloor1(dir =>
            {
                BabyItem baby = (BabyItem)Item("106");
                BaseItem top2 = Item("109"), crib = Item("107");
                Vector2 babyBody = Screen(baby.transform.Find("Model/Body").position);
                // Picked up, clothes unfold; put down, they fold.
                Touch(TouchPhase.Began, At(top2));
                Assert.True(Shown(top2, "Model/Body") && !Shown(top2, "Model/Icon"));
                Touch(TouchPhase.Ended, At(top2), 30);
                Assert.False(Shown(top2, "Model/Body"));

                // Dropped on the baby they swap its tops, and the old ones drop as a new item.
                Drag(top2, babyBody);
                Assert.Equal(2, baby.GetTopsId());
                Assert.Null(Item("109"));
                Assert.Equal(2, Count("108"));
                Assert.Contains("efc_blink_1", EngineHost.Dump("GamePool"));

                // The medicine held at the mouth by a second finger cures it after a second; meanwhile it keeps its
                // tops and the clothes stay, until the medicine is taken away.
                Vector2 mouth = Screen(baby.transform.Find("Model/Body/Head/Face/Mouth").position);
                Touch(TouchPhase.Began, At(Item("117")), 1, 1);
                Touch(TouchPhase.Moved, mouth, 50, 1);
                Assert.Equal("mouth", Sprite(baby, "Model/Body/Head/Face/Mouth"));
                EngineHost.RunFrames(15);
                Assert.Equal("mouth_happy", Sprite(baby, "Model/Body/Head/Face/Mouth"));
                BaseItem top1 = Item("108");
                Drag(top1, babyBody);
                Assert.Equal(2, baby.GetTopsId());
                Assert.Same(top1, Item("108"));
                Touch(TouchPhase.Moved, mouth + new Vector2(-100, 250), 1, 1);
                Touch(TouchPhase.Ended, mouth + new Vector2(-100, 250), 60, 1);
                Drag(top1, babyBody);
                Assert.Equal(1, baby.GetTopsId());

                // Picked up it looks happy; let go over the crib it lies in it, turned 90 degrees, and blinks.
                Assert.Equal("mouth", Sprite(baby, "Model/Body/Head/Face/Mouth"));
                Touch(TouchPhase.Began, At(baby));
                Assert.Equal("mouth_happy", Sprite(baby, "Model/Body/Head/Face/Mouth"));
                Touch(TouchPhase.Moved, Screen(crib.transform.position + new Vector3(0, 1.5f)), 3);
                Touch(TouchPhase.Ended, Screen(crib.transform.position + new Vector3(0, 1.5f)), 60);
                Assert.Same(crib, baby.parentItem);
                Assert.Equal(90, baby.transform.localEulerAngles.z, 1);
                int f = 0;
                while (f++ < 400 && Sprite(baby, "Model/Body/Head/Face/Eye") != "eye_close")
                    EngineHost.RunFrame();
                Assert.True(f < 400);
            }, RuntimePlatform.Android);
        }
    }
}
