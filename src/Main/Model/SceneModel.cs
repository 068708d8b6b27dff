/*
 * Holds scene data in one shared instance: configs read from binary streams (compose recipes, item
 * definitions, a fixed table of six maps) and saved item state per map, plus storage box,
 * elevator, ambulance and map-basic archives. LoadArchiveData() fills mapsData and the shared
 * lists from SaveManager. LoadArchiveData(mapId) then points itemArchiveData at one map's list and
 * picks its camera X. SaveArchiveData writes live items back by archive and re-parses what it
 * wrote, so memory matches disk. Item configs must be parsed before any archive, since every
 * archive entry is resolved against itemConfig.
 */
using Game.Component;
using Game.Const;
using Game.Constant;
using Game.Core;
using Game.Manager;
using Game.Utils;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Game.Main.Model
{
    public class SceneModel : Singleton<SceneModel>
    {
        private const string MAP_ID = "mapId";
        private const string MAP_BASIC_DATA = "mapBasicData";
        private const string CAMERA_X = "cameraX";
        private const string MAX_ITEM_INDEX = "maxItemIndex";
        /// <summary>
        /// Lowest item index ever issued. The loader and GenerateItemIndex both raise maxItemIndex
        /// to this floor, so issued indexes start at 1001.
        /// </summary>
        private const uint MIN_INDEX = 1000;

        public ComposeData[] composeConfig;
        public ItemData[] itemConfig;
        public MapData[] mapConfig;

        /// <summary>
        /// Map id to the camera X saved for that map. It is written in full, with every map, on
        /// each save.
        /// </summary>
        public Dictionary<int, float> mapBasicData = new Dictionary<int, float>();
        /// <summary>
        /// Map id to that map's parsed item archives. A map with no save file has no key, which
        /// LoadArchiveData(mapId) reports as an empty scene.
        /// </summary>
        public Dictionary<int, List<ItemArchiveData>> mapsData = new Dictionary<int, List<ItemArchiveData>>();
        //当前场景物件数据
        public List<ItemArchiveData> itemArchiveData = new List<ItemArchiveData>();
        /// <summary>
        /// Items kept outside any single map: big ground items, bags and items held by a character.
        /// Rebuilt from the saved JSON on each save.
        /// </summary>
        public List<ItemArchiveData> storageboxData = new List<ItemArchiveData>();
        public List<ItemArchiveData> elevatorData = new List<ItemArchiveData>();
        /// <summary>
        /// Elevator and ambulance contents. Each is only rewritten when an elevator or ambulance
        /// item is in the scene being saved.
        /// </summary>
        public List<ItemArchiveData> ambulanceData = new List<ItemArchiveData>();
        public bool isEmptyScene;
        public bool isSBArchiveExist;

        /// <summary>
        /// Last issued item index. It is persisted in the map-basic archive and raised by
        /// GenerateItemIndex.
        /// </summary>
        public uint maxItemIndex;
        public float cameraX;
        /// <summary>
        /// Maps whose stored items were edited by CheckRedundantData and still need rewriting.
        /// SaveArchiveData writes them, and LoadArchiveData(mapId) forgets them.
        /// </summary>
        public List<int> needUpdateMapIds = new List<int>();

        public bool isElevatorTransfer;
        public bool isAmbulanceTransfer;

        public float mapViewScrollX = int.MinValue;

        /// <summary>
        /// Only the map table is built here. Compose and item configs stay null until their Parse
        /// methods run, and lookups on them before then throw.
        /// </summary>
        public SceneModel()
        {
            InitMapConfig();
        }

        /// <summary>
        /// Clear empties the list in place. After LoadArchiveData(mapId) that list is the same
        /// object stored in mapsData for the map, so that entry empties too.
        /// </summary>
        public void InitData()
        {
            isEmptyScene = true;
            isSBArchiveExist = false;
            itemArchiveData.Clear();
            needUpdateMapIds.Clear();
        }

        /// <summary>
        /// Fixed table of six maps. LoadArchiveData() loads one archive per entry, and
        /// LoadArchiveData(mapId) falls back to an entry's camera X.
        /// </summary>
        public void InitMapConfig()
        {
            mapConfig = new MapData[6];
            mapConfig[0] = new MapData(1, 0, 0, 19.6f);
            mapConfig[1] = new MapData(2, 0, 0, 25.179f);
            mapConfig[2] = new MapData(3, 0, 0, 30.346f);
            mapConfig[3] = new MapData(4, 0, 0, 12.6f);
            mapConfig[4] = new MapData(5, 0, 0, 34.75f);
            mapConfig[5] = new MapData(6, 0, 0, 20.9f);
        }

        /// <summary>
        /// The stream holds an Int32 count and then three strings per record, read in exactly this
        /// order. A count of 0 gives an empty array.
        /// </summary>
        public void ParseComposeConfig(MemoryStream ms)
        {
            int count = ParseUtil.ReadInt32(ms);
            composeConfig = new ComposeData[count];
            for (int i = 0; i < count; i++)
            {
                ComposeData data = new ComposeData();
                data.id1 = ParseUtil.ReadString(ms);
                data.id2 = ParseUtil.ReadString(ms);
                data.id3 = ParseUtil.ReadString(ms);

                composeConfig[i] = data;
            }
        }

        /// <summary>
        /// Matches on the first or second id only, never the third. Returns null, not an empty
        /// list, when nothing matches.
        /// </summary>
        public List<ComposeData> GetComposeData(string id)
        {
            List<ComposeData> list = null;
            for (int i = 0; i < composeConfig.Length; i++)
            {
                if (composeConfig[i].id1.Equals(id) || composeConfig[i].id2.Equals(id))
                {
                    if (list == null)
                        list = new List<ComposeData>();
                    list.Add(composeConfig[i]);
                }
            }

            return list;
        }

        /// <summary>
        /// Every read advances the stream, so this order is the binary record layout. Adding,
        /// removing or reordering one read shifts every later field and every later record.
        /// </summary>
        public void ParseItemConfig(MemoryStream ms)
        {
            int count = ParseUtil.ReadInt32(ms);
            itemConfig = new ItemData[count];
            for (int i = 0; i < count; i++)
            {
                ItemData data = new ItemData();
                data.id = ParseUtil.ReadString(ms);
                data.type = ParseUtil.ReadByte(ms);
                data.layer = ParseUtil.ReadByte(ms);
                data.name = ParseUtil.ReadString(ms);
                data.model = ParseUtil.ReadString(ms);
                data.scale = ParseUtil.ReadFloat32(ms);

                //特殊行为参数
                data.scriptType = ParseUtil.ReadByte(ms);
                data.canEat = ParseUtil.ReadBool(ms);
                data.canSit = ParseUtil.ReadBool(ms);
                data.sitType = ParseUtil.ReadByte(ms);
                data.lieType = ParseUtil.ReadByte(ms);
                data.placeType = ParseUtil.ReadInt32(ms);
                data.placeAttachType = ParseUtil.ReadInt32(ms);
                data.placeSortType = ParseUtil.ReadInt32(ms);
                data.canPlaceTypes = ParseUtil.ReadInt32Array(ms);
                data.placeAmount = ParseUtil.ReadInt32(ms);
                data.checkDirType = ParseUtil.ReadByte(ms);
                data.canDrag = ParseUtil.ReadBool(ms);
                data.dragX = ParseUtil.ReadFloat32(ms);
                data.dragY = ParseUtil.ReadFloat32(ms);
                data.dragAngle = ParseUtil.ReadInt32(ms);
                data.dragEfc = ParseUtil.ReadString(ms);
                data.dragSound = ParseUtil.ReadStringArray(ms);
                data.effect = ParseUtil.ReadString(ms);
                data.clickSound = ParseUtil.ReadStringArray(ms);
                data.quicklyClickSound = ParseUtil.ReadStringArray(ms);

                data.canHold = ParseUtil.ReadBool(ms);
                data.holdX = ParseUtil.ReadFloat32(ms);
                data.holdY = ParseUtil.ReadFloat32(ms);
                data.holdAngle = ParseUtil.ReadInt32(ms);
                data.holdFlip = ParseUtil.ReadBool(ms);
                data.canPutHead = ParseUtil.ReadBool(ms);
                data.putHeadX = ParseUtil.ReadFloat32(ms);
                data.putHeadY = ParseUtil.ReadFloat32(ms);
                data.putHeadAngle = ParseUtil.ReadInt32(ms);
                data.hideHair = ParseUtil.ReadBool(ms);
                data.hideTops = ParseUtil.ReadBool(ms);
                data.hidePants = ParseUtil.ReadBool(ms);
                data.hideShoes = ParseUtil.ReadBool(ms);
                data.canPutFace = ParseUtil.ReadBool(ms);
                data.putFaceX = ParseUtil.ReadFloat32(ms);
                data.putFaceY = ParseUtil.ReadFloat32(ms);
                data.putFaceAngle = ParseUtil.ReadInt32(ms);
                data.canPutBody = ParseUtil.ReadBool(ms);
                data.putBodyX = ParseUtil.ReadFloat32(ms);
                data.putBodyY = ParseUtil.ReadFloat32(ms);
                data.putBodyAngle = ParseUtil.ReadInt32(ms);
                data.canPutHand = ParseUtil.ReadBool(ms);
                data.putHandX = ParseUtil.ReadFloat32(ms);
                data.putHandY = ParseUtil.ReadFloat32(ms);
                data.putHandAngle = ParseUtil.ReadInt32(ms);
                data.putHandFlip = ParseUtil.ReadBool(ms);
                data.canPutLeg = ParseUtil.ReadBool(ms);
                data.putLegX = ParseUtil.ReadFloat32(ms);
                data.putLegY = ParseUtil.ReadFloat32(ms);
                data.putLegAngle = ParseUtil.ReadInt32(ms);
                data.canDestroy = ParseUtil.ReadBool(ms);
                data.headId = ParseUtil.ReadInt32(ms);
                data.hairId = ParseUtil.ReadInt32(ms);
                data.bodyId = ParseUtil.ReadInt32(ms);
                data.topsId = ParseUtil.ReadInt32(ms);
                data.topsIconId = ParseUtil.ReadInt32(ms);
                data.pantsId = ParseUtil.ReadInt32(ms);
                data.shoesId = ParseUtil.ReadInt32(ms);
                data.browId = ParseUtil.ReadInt32(ms);
                data.eyeId = ParseUtil.ReadInt32(ms);
                data.noseId = ParseUtil.ReadInt32(ms);
                data.mouthId = ParseUtil.ReadInt32(ms);
                data.featureId = ParseUtil.ReadInt32(ms);
                data.normalAngle = ParseUtil.ReadInt32(ms);
                data.parentAngleTyes = ParseUtil.ReadInt32Array(ms);
                data.parentAngles = ParseUtil.ReadInt32Array(ms);

                // C# evaluates arguments left to right, so the three bytes are taken as R, G and B
                // in stream order. Alpha is always 255.
                data.hairColor = new Color32(ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), 255);
                data.bodyColor = new Color32(ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), 255);
                data.color = new Color32(ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), ParseUtil.ReadByte(ms), 255);

                data.scriptParams = ParseUtil.ReadString(ms);
                data.createIds = ParseUtil.ReadStringArray(ms);
                data.createAmount = ParseUtil.ReadInt32(ms);
                data.changeId = ParseUtil.ReadString(ms);
                data.tyreId = ParseUtil.ReadByte(ms);
                data.state = ParseUtil.ReadInt32(ms);
                data.canFlip = ParseUtil.ReadBool(ms);
                data.canBurn = ParseUtil.ReadBool(ms);
                data.forceStand = ParseUtil.ReadBool(ms);
                data.collForceFront = ParseUtil.ReadBool(ms);
                data.floatType = ParseUtil.ReadByte(ms);
                data.floatWaterHeight = ParseUtil.ReadFloat32(ms);
                data.dontPutOtherScene = ParseUtil.ReadBool(ms);
                data.canTouch = ParseUtil.ReadBool(ms);
                data.lockCamera = ParseUtil.ReadBool(ms);
                data.isPoison = ParseUtil.ReadBool(ms);
                data.holdType = ParseUtil.ReadByte(ms);

                itemConfig[i] = data;
            }
        }

        /// <summary>
        /// Linear scan returning the first definition whose id equals the given one, or null.
        /// </summary>
        public ItemData GetItemData(string id)
        {
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.id.Equals(id))
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Only tyre-script items are searched. An id that matches no tyre gives null.
        /// </summary>
        public ItemData GetItemDataByTyreId(int id)
        {
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.scriptType == ItemScriptTypeConst.TYRE && data.tyreId == id)
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Id 0 is rejected up front, so items whose topsId is 0 are never returned here.
        /// </summary>
        public ItemData GetClothingDataByTopsId(int id)
        {
            if (id == 0)
                return null;
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.scriptType == ItemScriptTypeConst.CLOTHING && data.topsId == id)
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Same as the clothing lookup, but limited to baby-clothing items.
        /// </summary>
        public ItemData GetBabyClothingDataByTopsId(int id)
        {
            if (id == 0)
                return null;
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.scriptType == ItemScriptTypeConst.BABY_CLOTHING && data.topsId == id)
                {
                    return data;
                }
            }

            return null;
        }

        public ItemData GetItemDataByPantsId(int id)
        {
            if (id == 0)
                return null;
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.scriptType == ItemScriptTypeConst.CLOTHING && data.pantsId == id)
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike the tops and pants lookups, id 0 is not short-circuited, so a shoes item with
        /// shoesId 0 can match.
        /// </summary>
        public ItemData GetItemDataByShoesId(int id)
        {
            for (int i = 0; i < itemConfig.Length; i++)
            {
                ItemData data = itemConfig[i];
                if (data.scriptType == ItemScriptTypeConst.SHOES && data.shoesId == id)
                {
                    return data;
                }
            }

            return null;
        }


        /// <summary>
        /// 检查冗余数据，删除，并把相关地方引用置空
        /// </summary>
        public void CheckRedundantData(int mapId, uint index, RedundantData.DataType type, uint relateIndex)
        {
            // Looks in every map except mapId for the first item with this index. It unlinks
            // relateIndex from that item, or clears its createParentIndex, according to type. It
            // then queues that map for rewriting and stops at the first hit.
            foreach (KeyValuePair<int, List<ItemArchiveData>> kvp in mapsData)
            {
                if (mapId != kvp.Key)
                {
                    List<ItemArchiveData> list = kvp.Value;

                    if (list != null)
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            ItemArchiveData data = list[i];
                            if (data.index == index)
                            {
                                if (type == RedundantData.DataType.CreateIndex)
                                    data.createIndexs.Remove(relateIndex);
                                else if (type == RedundantData.DataType.CreateParentIndex)
                                    data.createParentIndex = 0;

                                if (!needUpdateMapIds.Contains(kvp.Key))
                                    needUpdateMapIds.Add(kvp.Key);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存存档数据
        /// </summary>
        public void SaveArchiveData(int mapId, List<BaseItem> items, float cameraX, uint maxItemIndex)
        {
            // First pass validates the whole list before anything is written. One null item or
            // destroyed transform aborts the save and reloads the shared archives from disk, so
            // they match the last good save.
            bool hasElevator = false;
            bool hasAmbulance = false;
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item != null)
                {
                    if (item.transform == null)
                    {
                        Debug.LogError(item.itemData.id + " 对象丢失");
                        LoadOtherArchiveData();
                        return;
                    }

                    if (!hasElevator && item.itemData.scriptType == ItemScriptTypeConst.ELEVATOR)
                    {
                        hasElevator = true;
                    }

                    if (!hasAmbulance && item.itemData.scriptType == ItemScriptTypeConst.AMBULANCE)
                    {
                        hasAmbulance = true;
                    }
                    // Runs on every valid item before packing, so its result is in place when
                    // PackData runs in the second pass.
                    item.CheckCanPutOtherScene();
                }
                else
                {
                    Debug.LogError("地图" + mapId + "对象丢失，前一个物件序号为：" + (i - 1));
                    LoadOtherArchiveData();
                    return;
                }
            }

            JSONArray jsonArr = new JSONArray();
            JSONArray sbJsonArr = new JSONArray();
            JSONArray elevatorJsonArr = new JSONArray();
            JSONArray abJsonArr = new JSONArray();
            // Each item goes to the first archive whose test it passes. A big-ground item on the
            // elevator map therefore lands in the storage box. Elevator and ambulance items are
            // only split off when such a vehicle is in this scene; otherwise they stay with the
            // map.
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                JSONObject jsonObj = new JSONObject();
                item.PackData(jsonObj);

                if (item.archiveData.layer == (int)ItemLayerType.GROUND_BIG || item.itemData.scriptType == (int)ItemScriptType.BAG || item.ParentIsCharacter())
                {
                    sbJsonArr.Add(jsonObj);
                }
                else if (hasElevator && item.archiveData.mapId == (int)MapType.ELEVATOR)
                {
                    elevatorJsonArr.Add(jsonObj);
                }
                else if (hasAmbulance && item.archiveData.mapId == (int)MapType.AMBULANCE)
                {
                    abJsonArr.Add(jsonObj);
                }
                else
                {
                    jsonArr.Add(jsonObj);
                }
            }

            // With no map items nothing at all is saved, including the storage box, elevator,
            // ambulance and basic data.
            if (jsonArr.Count < 1)
            {
                Debug.LogError("ArchiveData is Error");
                return;
            }

            string jsonStr = jsonArr.ToString();
            Singleton<SaveManager>.Instance.SaveMapArchive(mapId, jsonStr);

            string sbJsonStr = sbJsonArr.ToString();
            Singleton<SaveManager>.Instance.SaveStorageBoxArchive(sbJsonStr);
            if (hasElevator)
            {
                string elevatorStr = elevatorJsonArr.ToString();
                Singleton<SaveManager>.Instance.SaveElevatorArchive(elevatorStr);
                elevatorData.Clear();
                // Re-parsed from the exact string just saved, so the in-memory list matches the
                // file.
                ParseItemArchiveData(elevatorStr, elevatorData);
            }
            if (hasAmbulance)
            {
                string abStr = abJsonArr.ToString();
                Singleton<SaveManager>.Instance.SaveAmbulanceArchive(abStr);
                ambulanceData.Clear();
                ParseItemArchiveData(abStr, ambulanceData);
            }

            List<ItemArchiveData> list = new List<ItemArchiveData>();
            // The map's list is rebuilt from the saved JSON, not from the live items, so it holds
            // only what the archive holds.
            ParseItemArchiveData(jsonStr, list);
            if (mapsData.ContainsKey(mapId))
            {
                // The old list is replaced, not cleared: itemArchiveData may still hold it.
                mapsData[mapId] = list;
            }
            else
            {
                mapsData.Add(mapId, list);
            }

            // The storage box list is rebuilt only from a non-empty string.
            if (!string.IsNullOrEmpty(sbJsonStr))
            {
                storageboxData.Clear();
                ParseItemArchiveData(sbJsonStr, storageboxData);
            }


            //检查需要保存的地图数据里面是否还有引用到已经消失的物件，有就删除
            for (int i = 0; i < needUpdateMapIds.Count; i++)
            {
                // The current map is skipped because it was just written. Only maps already in
                // mapsData can be repacked from memory.
                int updateId = needUpdateMapIds[i];
                if (updateId != mapId && mapsData.ContainsKey(updateId))
                {
                    JSONArray jsonArr1 = new JSONArray();
                    List<ItemArchiveData> itemArchiveDatas = mapsData[updateId];
                    for (int j = 0; j < itemArchiveDatas.Count; j++)
                    {
                        JSONObject jsonObj = new JSONObject();
                        itemArchiveDatas[j].PackData(jsonObj);
                        jsonArr1.Add(jsonObj);
                    }
                    Singleton<SaveManager>.Instance.SaveMapArchive(updateId, jsonArr1.ToString());
                }
            }

            JSONObject mapBasicJson = new JSONObject();
            // Holds the highest index issued so far. On load it is raised to MIN_INDEX if lower.
            mapBasicJson[MAX_ITEM_INDEX] = maxItemIndex;
            JSONArray mapCameraJsonArr = new JSONArray();
            // The array is attached before it is filled. The node itself is stored, so entries
            // added below appear in the saved text.
            mapBasicJson[MAP_BASIC_DATA] = mapCameraJsonArr;
            if (!mapBasicData.ContainsKey(mapId))
            {
                mapBasicData.Add(mapId, cameraX);
            }
            else
            {
                mapBasicData[mapId] = cameraX;
            }

            // All known maps are written, not just this one. For example, after saving map 2 with
            // camera X 5 while map 1 holds 3, the array has both entries.
            foreach (KeyValuePair<int, float> kvp in mapBasicData)
            {
                JSONObject cameraObj = new JSONObject();
                cameraObj[MAP_ID] = kvp.Key;
                cameraObj[CAMERA_X] = kvp.Value;
                mapCameraJsonArr.Add(cameraObj);
            }
            Singleton<SaveManager>.Instance.SaveMapBasicData(mapBasicJson.ToString());
        }

        /// <summary>
        /// 加载存档数据
        /// </summary>
        public void LoadArchiveData()
        {
            // Maps without an archive file get no key, so they read as empty scenes later.
            mapsData.Clear();
            byte[] bytes;
            for (int i = 0; i < mapConfig.Length; i++)
            {
                MapData mapData = mapConfig[i];
                bytes = Singleton<SaveManager>.Instance.LoadMapArchive(mapData.id);
                if (bytes != null)
                {
                    mapsData.Add(mapData.id, ParseItemArchiveData(bytes));
                }
            }
            // The shared archives and map-basic data are loaded after the per-map archives.
            LoadOtherArchiveData();
        }

        /// <summary>
        /// Each shared archive is replaced by a fresh list when its file exists, or cleared in
        /// place when it does not.
        /// </summary>
        private void LoadOtherArchiveData()
        {
            byte[] bytes = Singleton<SaveManager>.Instance.LoadStorageBoxArchive();
            if (bytes != null)
            {
                storageboxData = ParseItemArchiveData(bytes);
            }
            else
            {
                storageboxData.Clear();
            }
            bytes = Singleton<SaveManager>.Instance.LoadElevatorArchive();
            if (bytes != null)
            {
                elevatorData = ParseItemArchiveData(bytes);
            }
            else
            {
                elevatorData.Clear();
            }
            bytes = Singleton<SaveManager>.Instance.LoadAmbulanceArchive();
            if (bytes != null)
            {
                ambulanceData = ParseItemArchiveData(bytes);
            }
            else
            {
                ambulanceData.Clear();
            }

            bytes = Singleton<SaveManager>.Instance.LoadMapBasicData();
            mapBasicData.Clear();
            if (bytes != null)
            {
                // maxItemIndex is set from the file only when the decompressed text is non-empty.
                // If a file exists but decompresses to nothing, the previous value stays, before
                // the floor below.
                string basicData = Compressor.UnCompress(bytes);
                if (!string.IsNullOrEmpty(basicData))
                {
                    JSONObject mapBasicJson = JSONNode.Parse(basicData).AsObject;
                    // uint.Parse throws when the key is missing or not a number.
                    maxItemIndex = uint.Parse(mapBasicJson[MAX_ITEM_INDEX]);
                    JSONArray mapJsonArray = mapBasicJson[MAP_BASIC_DATA] as JSONArray;
                    for (int i = 0; i < mapJsonArray.Count; i++)
                    {
                        JSONObject mapCameraJson = mapJsonArray[i] as JSONObject;
                        mapBasicData.Add((int)mapCameraJson[MAP_ID], (float)mapCameraJson[CAMERA_X]);
                    }
                }
            }
            else
            {
                maxItemIndex = 0;
            }

            // Example: no basic file sets 0, which is raised to 1000, so the next
            // GenerateItemIndex returns 1001.
            if (maxItemIndex < MIN_INDEX)
            {
                maxItemIndex = MIN_INDEX;
            }
        }

        //解析场景json数据
        private List<ItemArchiveData> ParseItemArchiveData(byte[] bytes)
        {
            // The compressed bytes are decompressed, and the JSON text is parsed into a new list.
            string data = Compressor.UnCompress(bytes);
            List<ItemArchiveData> list = new List<ItemArchiveData>();
            ParseItemArchiveData(data, list);

            return list;
        }

        /// <summary>
        /// 重置存档数据
        /// </summary>
        public void ResetArchiveData()
        {
            // Clears every in-memory archive and the files through SaveManager. Indexes restart so
            // the next issued index is 1001.
            itemArchiveData.Clear();
            mapsData.Clear();
            storageboxData.Clear();
            ambulanceData.Clear();
            elevatorData.Clear();
            maxItemIndex = MIN_INDEX;
            mapBasicData.Clear();
            Singleton<SaveManager>.Instance.ClearArchive();
        }

        /// <summary>
        /// 加载场景存档数据
        /// </summary>
        public void LoadArchiveData(int mapId)
        {
            if (mapsData.ContainsKey(mapId))
            {
                // itemArchiveData becomes the very list in mapsData, not a copy, so changes to one
                // show in the other.
                itemArchiveData = mapsData[mapId];
                isEmptyScene = false;
            }
            else
            {
                isEmptyScene = true;
            }
            // An emptied box is saved too ("[]"), so the save file, not the count, tells.
            if (storageboxData.Count > 0 || !string.IsNullOrEmpty(Compressor.UnCompress(Singleton<SaveManager>.Instance.LoadStorageBoxArchive())))
            {
                isSBArchiveExist = true;
            }
            else
            {
                isSBArchiveExist = false;
            }
            // Saved camera X wins. Otherwise the default of the mapConfig entry with this id is
            // used, and 0 if no entry matches.
            if (mapBasicData.ContainsKey(mapId))
            {
                cameraX = mapBasicData[mapId];
            }
            else
            {
                cameraX = 0;
                for (int i = 0; i < mapConfig.Length; i++)
                {
                    MapData mapData = mapConfig[i];
                    if (mapData.id == mapId)
                    {
                        cameraX = mapData.cameraX;
                        break;
                    }
                }
            }
            // Queued rewrites from a previous scene are dropped when a new scene is entered.
            needUpdateMapIds.Clear();
        }

        //解析场景json数据
        private void ParseItemArchiveData(string data, List<ItemArchiveData> list)
        {
            try
            {
                // Key "1" of each object is the item config id.
                JSONArray jArr = JSONNode.Parse(data).AsArray;
                ItemData itemData;
                for (int i = 0; i < jArr.Count; i++)
                {
                    JSONObject jObj = jArr[i].AsObject;
                    itemData = GetItemData(jObj["1"]);
                    if (itemData != null)
                    {
                        // Unknown ids are logged and skipped, so the list can be shorter than the
                        // array.
                        list.Add(BaseItem.UnpackData(jObj, itemData));
                    }
                    else
                    {
                        Debug.LogError("ID：" + jObj["1"] + "的物件不存在！");
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception stops parsing. Items added before the failure stay in the list.
                Debug.LogError("存档数据异常：" + e + "  ->  " + data);
            }
        }

        /// <summary>
        /// 获取场景物件存档数据
        /// </summary>
        public ItemArchiveData GetItemArchiveData(string id)
        {
            // Searches by config id, not by index: first the current scene, then the storage box.
            // Returns the first match or null.
            for (int i = 0; i < itemArchiveData.Count; i++)
            {
                ItemArchiveData data = itemArchiveData[i];
                if (data.itemData.id.Equals(id))
                {
                    return data;
                }
            }

            for (int i = 0; i < storageboxData.Count; i++)
            {
                ItemArchiveData data = storageboxData[i];
                if (data.itemData.id.Equals(id))
                {
                    return data;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: 1000 gives 1001. uint.MaxValue wraps back to 1000 instead of overflowing to 0,
        /// and any value below 1000 jumps to 1000.
        /// </summary>
        public uint GenerateItemIndex()
        {
            if (maxItemIndex == uint.MaxValue || maxItemIndex < MIN_INDEX)
                maxItemIndex = MIN_INDEX;
            else
                maxItemIndex++;
            return maxItemIndex;
        }
    }
}
