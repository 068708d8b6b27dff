/*
 * Tests floor persistence at two levels. In the running game, a floor saved on focus loss and
 * reopened produces the same dump. At model level, SaveArchiveData splits items among map, storage
 * box, elevator and ambulance saves, and LoadArchiveData falls back to defaults for missing, empty
 * or partial files. Model builds a SceneModel from four ConfigBytes item rows. Item builds a
 * BaseItem with archive data, and Indexes decompresses a save and reads each entry.
 */
using System.Collections.Generic;
using System.IO;
using Game.Component;
using Game.Const;
using Game.Core;
using Game.Main.Model;
using Game.Manager;
using Game.Utils;
using SimpleJSON;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class FloorTests
    {
        private static void Back()
        {
            EngineHost.Click("UI/SceneView/BtnBack");
            // Thirty frames let the scene view close before the next step.
            EngineHost.RunFrames(30);
        }

        [Fact]
        public void FloorComesBackAsItWasLeft()
        {
            TestGame.InDataDir(dir =>
            {
                TestGame.StartOnMap(dir);
                TestGame.OpenFloor("BtnSceneC");
                // The floor opens with 13 top-level items under the item layer.
                Assert.Equal(13, EngineHost.FindPath("Map/SceneLayer/Item").transform.childCount);
                // The cup hangs on the table by its prefab node, the card machine by standing on it.
                Assert.NotNull(EngineHost.FindPath("Map/SceneLayer/Item/1011.113.table/1012.114.cup"));
                Assert.NotNull(EngineHost.FindPath("Map/SceneLayer/Item/1011.113.table/1013.104.bmachine"));
                Assert.Equal(3, EngineHost.FindPath("StorageBox/Item").transform.childCount);
                Assert.False(EngineHost.FindPath("UI/SceneView/LockMask").activeSelf);
                CameraManager camera = Singleton<CameraManager>.Instance;
                camera.SetPositionX(100);
                // Asking for x 100 leaves the camera at 33.6, so positions beyond that are
                // clamped.
                Assert.Equal(40 - 6.4f, camera.GetPosition().x, 3);
                // Moving to 25 before the dump lets the reload later show that the camera position
                // was saved too.
                camera.SetPositionX(25);
                string floor = EngineHost.Dump("Map") + EngineHost.Dump("StorageBox");

                // No save file exists until focus is lost.
                Assert.False(File.Exists(Path.Combine(dir, "map_1.sav")));
                EngineHost.Focus(false);
                Assert.True(File.Exists(Path.Combine(dir, "map_1.sav")));
                Back();
                // The dump is compared twice: once after reopening in the same session and once
                // after a full restart.
                Assert.Equal(floor, TestGame.OpenFloor("BtnSceneC"));
                TestGame.StartOnMap(dir);
                Assert.Equal(floor, TestGame.OpenFloor("BtnSceneC"));
                Assert.Equal(25, Singleton<CameraManager>.Instance.GetPosition().x, 3);

                // A damaged save is logged and the floor opens from its prefab; floor 2 is locked.
                Back();
                // Unreadable content for floor 2 must not stop the floor from opening.
                File.WriteAllText(Path.Combine(dir, "map_2.sav"), "damaged");
                TestGame.OpenFloor("BtnSceneB");
                // The first item is the prefab's ambulance, so the damaged file was not used.
                Assert.NotNull(EngineHost.FindPath("Map/SceneLayer/Item").transform.GetChild(0).GetComponent<AmbulanceItem>());
                Assert.True(EngineHost.FindPath("UI/SceneView/LockMask").activeSelf);
                // The damaged save is logged but raises no exception.
                Assert.Equal(0, EngineHost.Exceptions);
            });
        }

        private static SceneModel Model()
        {
            // The leading 4 is the row count, followed by exactly four rows.
            ConfigBytes config = new ConfigBytes().Int(4)
                .Item("cup", ItemScriptTypeConst.CUP)
                .Item("doctor", ItemScriptTypeConst.CHARACTER)
                .Item("elevator", ItemScriptTypeConst.ELEVATOR)
                .Item("ambulance", ItemScriptTypeConst.AMBULANCE);
            SceneModel model = new SceneModel();
            model.ParseItemConfig(config.ToStream());
            // A compose table with a count of 0 and no rows.
            model.ParseComposeConfig(new ConfigBytes().Int(0).ToStream());
            return model;
        }

        /// <summary>
        /// index, layer and mapId go into the archive data, and parent sets parentItem. Indexes
        /// later reads back which save each index ended up in.
        /// </summary>
        private static BaseItem Item(SceneModel model, string id, uint index, int layer, int mapId, BaseItem parent = null)
        {
            BaseItem item = new GameObject(id).AddComponent<BaseItem>();
            item.archiveData = BaseItem.CreateBasicData(model.GetItemData(id), layer, 1.5f, -2f, true);
            item.archiveData.index = index;
            item.archiveData.mapId = mapId;
            item.itemData = item.archiveData.itemData;
            item.parentItem = parent;
            return item;
        }

        private static List<int> Indexes(byte[] save)
        {
            List<int> list = new List<int>();
            // Each entry's "4" value is compared with the index given to Item, so it carries that
            // index.
            JSONArray arr = JSONNode.Parse(Compressor.UnCompress(save)).AsArray;
            for (int i = 0; i < arr.Count; i++)
                list.Add((int)arr[i]["4"]);
            return list;
        }

        [Fact]
        public void SaveSplitsTheFloorFromTheBoxAndTheVehicles()
        {
            TestGame.InDataDir(dir =>
            {
                SceneModel model = Model();
                SaveManager save = Singleton<SaveManager>.Instance;
                BaseItem doctor = Item(model, "doctor", 4, 0, 1);
                // Layer 9 (index 2) and the cup under the doctor (3) go to storage. mapId 101 (6)
                // goes to the elevator and 102 (8) to the ambulance. The rest (1, 4, 5, 7) stay on
                // map 1.
                model.SaveArchiveData(1, new List<BaseItem>
                {
                    Item(model, "cup", 1, 0, 1), Item(model, "cup", 2, 9, 0), Item(model, "cup", 3, 0, 1, doctor), doctor,
                    Item(model, "elevator", 5, 0, 1), Item(model, "cup", 6, 0, 101),
                    Item(model, "ambulance", 7, 0, 1), Item(model, "cup", 8, 0, 102)
                }, 12.5f, 1234);
                // The box and what a character holds go to the shared storage save.
                Assert.Equal(new[] { 1, 4, 5, 7 }, Indexes(save.LoadMapArchive(1)));
                Assert.Equal(new[] { 2, 3 }, Indexes(save.LoadStorageBoxArchive()));
                Assert.Equal(new[] { 6 }, Indexes(save.LoadElevatorArchive()));
                Assert.Equal(new[] { 8 }, Indexes(save.LoadAmbulanceArchive()));
                SceneModel loaded = Model();
                // The call without an id loads the shared data, and the call with 1 loads floor 1.
                loaded.LoadArchiveData();
                loaded.LoadArchiveData(1);
                // maxItemIndex and camera x come back as saved.
                Assert.Equal(1234u, loaded.maxItemIndex);
                Assert.Equal(12.5f, loaded.cameraX);
                // Four floor items and two storage items match the split above.
                Assert.Equal(4, loaded.itemArchiveData.Count);
                Assert.Equal(2, loaded.storageboxData.Count);
                Assert.True(loaded.isSBArchiveExist);
                // Saving the loaded floor keeps the scene's own items findable.
                loaded.SaveArchiveData(1, new List<BaseItem> { Item(loaded, "cup", 1, 0, 1) }, 12.5f, 1234);
                // After a second save holding only a cup, the elevator item is still found by id.
                Assert.NotNull(loaded.GetItemArchiveData("elevator"));

                // Riders stay on the floor where their vehicle is missing.
                model.SaveArchiveData(2, new List<BaseItem> { Item(model, "cup", 9, 0, 101) }, 3f, 1234);
                // The item with mapId 101 stays in map 2's save.
                Assert.Equal(new[] { 9 }, Indexes(save.LoadMapArchive(2)));
            });
        }

        [Fact]
        public void LoadFallsBackToDefaults()
        {
            TestGame.InDataDir(dir =>
            {
                SaveManager save = Singleton<SaveManager>.Instance;
                // Step 0 runs with no files. Step 1 writes empty ones. Step 2 adds basic data with
                // maxItemIndex 1500 and an entry for map 2 only.
                for (int step = 0; step < 3; step++)
                {
                    if (step == 1)
                    {
                        // Empty files.
                        save.SaveMapBasicData("");
                        save.SaveStorageBoxArchive("");
                        save.SaveMapArchive(3, "");
                    }
                    else if (step == 2)
                    {
                        save.SaveMapBasicData("{\"maxItemIndex\":1500,\"mapBasicData\":[{\"mapId\":2,\"cameraX\":8}]}");
                    }
                    SceneModel model = Model();
                    model.LoadArchiveData();
                    model.LoadArchiveData(3);
                    // Map 3 never gets a cameraX entry, so every step keeps the 30.346 default.
                    Assert.Equal(30.346f, model.cameraX);
                    Assert.Equal(step == 2 ? 1500u : 1000u, model.maxItemIndex);
                    Assert.Empty(model.itemArchiveData);
                    // The empty map_3.sav written in step 1 is still there in step 2, so only step
                    // 0 counts as an empty scene.
                    Assert.Equal(step == 0, model.isEmptyScene);
                    Assert.False(model.isSBArchiveExist);
                }
            });
        }
    }
}
