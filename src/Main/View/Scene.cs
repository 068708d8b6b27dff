/*
 * Builds a playable scene for one map and then runs its touch input, camera and storage-box
 * motion. Loading is a chain of completion callbacks: map, character resources, storage box (built
 * once), then item data comes from the saved archive or from placeholder children in the map and
 * box prefabs. One model loader is queued per model plus every effect prefab, and a shared
 * countdown tracks each phase before InitItems creates the BaseItem objects. Update and LateUpdate
 * do nothing until isGameStart is set at the end of that chain, and the items list, modelLoaderDic
 * and the model's archive lists are the state every phase shares.
 */
using BasicScript;
using Game.Component;
using Game.Const;
using Game.Constant;
using Game.Core;
using Game.Core.Loader;
using Game.Main.Controller;
using Game.Main.Event;
using Game.Main.Model;
using Game.Manager;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Main.View
{
    /// <summary>
    /// Shared instance reached through Singleton&lt;Scene&gt;. The constructor looks up a
    /// GameObject named "Light", so one must exist when the instance is first built, otherwise
    /// GetComponent is called on null and throws.
    /// </summary>
    public class Scene : Singleton<Scene>
    {
        private Map map;
        private StorageBox storageBox;//整个收纳盒
        private SceneModel model;
        private MapData mapData;

        private SunItem sun;
        private StarItem star;
        /// <summary>
        /// Every live BaseItem in the scene, storage box items included. GetItem, GetItemById and
        /// the other lookups scan it linearly and return the first match in insertion order.
        /// </summary>
        private List<BaseItem> items = new List<BaseItem>();
        /// <summary>
        /// Item ids already expanded by AddModelLoader in the current load. This stops the
        /// createIds, changeId and compose recursion from revisiting an id, which would otherwise
        /// loop forever on ids that refer to each other. It is emptied once every model has loaded.
        /// </summary>
        private List<string> needLoadItemIds = new List<string>();
        /// <summary>
        /// Prefab paths of effects to load into the pool after the models, kept free of duplicates
        /// by AddPreLoadResource.
        /// </summary>
        private List<string> preLoadRess = new List<string>();
        /// <summary>
        /// Countdown shared by two load phases. It first counts model loaders started in
        /// StartLoadResources, then is reset to the number of preload paths in LoadResources. Each
        /// completion handler decrements it and moves on at zero or below.
        /// </summary>
        private int needLoadResNum;
        /// <summary>
        /// Set only through CanTouch. While false, Update reads no mouse or touch input at all.
        /// </summary>
        private bool canTouch;
        /// <summary>
        /// When false, a touch can only scroll the camera: TouchDown skips the storage-box buttons
        /// and item picking and goes straight to the camera check.
        /// </summary>
        private bool canPlay;
        /// <summary>
        /// When true, TouchDownItemCheck refuses any item on the storage-box layer. It mirrors the
        /// save's unlock flag and is also passed to storageBox.IsLock.
        /// </summary>
        private bool isLock;
        /// <summary>
        /// Set when the last preload resource finishes, cleared by StopGame. Update, LateUpdate and
        /// SaveMapArchive check it first.
        /// </summary>
        private bool isGameStart;
        private SceneController clr;
        private AudioManager audioManager;
        private CameraManager cameraManager;
        private UIManager uiManager;
        private DepthManager depthManager;
        private AssetBundleManager assetManager;
        private Light light;
        private float sunPercent;
        /// <summary>
        /// One loader per model name, shared by every item id that uses that model. InitItem
        /// instantiates from loader.resource, and CreateItem and InitItem refuse any model that is
        /// not a key here, so a model must be queued during loading to be creatable later.
        /// </summary>
        private Dictionary<string, ResourceLoader> modelLoaderDic = new Dictionary<string, ResourceLoader>();
        /// <summary>
        /// Lamp index to the light amount that lamp added, so CloseLamp subtracts exactly what
        /// OpenLamp added even if the lamp's value changes in between.
        /// </summary>
        private Dictionary<uint, float> openLamps = new Dictionary<uint, float>();
        /// <summary>
        /// Running sum of every open lamp's light, added on top of the map and sun light in
        /// ResetLight.
        /// </summary>
        private float lampLight;

        #region 场景操作
        /// <summary>
        /// Which motion LateUpdateCameraMove applies each frame: none, decaying fling, constant
        /// speed, or chasing targetCameraX.
        /// </summary>
        private CameraMoveType cameraMoveType;
        /// <summary>
        /// Camera speed in world units per second. Follow recomputes it every frame from the gap to
        /// the target, drag near a screen edge sets it directly, and the fling mode decays it.
        /// </summary>
        private float cameraMoveV;//摄像机移动速度
        /// <summary>
        /// Screen-pixel x thresholds for auto-scrolling while dragging an item, read once here at
        /// 20% and 80% of the width; a 1000 px screen gives 200 and 800. They do not follow later
        /// changes of Screen.width.
        /// </summary>
        private float cameraMoveMinArea;
        private float cameraMoveMaxArea;

        /// <summary>
        /// Horizontal open/close slide of the storage box, driven through storageBox.difValX.
        /// </summary>
        private StorageBoxCameraMoveType sbCameraMoveType;
        /// <summary>
        /// Vertical scrolling of the storage box: chase the finger (Follow) or ease into a resting
        /// place after release (Elastic).
        /// </summary>
        private StorageBoxMoveType sbMoveType;
        /// <summary>
        /// difValX runs at 4 units per second between 0 (closed) and 2 (open), so a full slide
        /// takes half a second.
        /// </summary>
        private const float sbMoveSpeed = 4;
        private const float sbOpenX = 2;
        private const float sbCloseX = 0;
        private float sbMoveV;

        /// <summary>
        /// Vertical position the storage box is moving toward. It is set from finger movement while
        /// dragging and from CalBoxStaticY after release.
        /// </summary>
        private float targetSBY;

        /// <summary>
        /// Finger id that currently scrolls the storage box, -1 when none. Only one finger scrolls
        /// it at a time.
        /// </summary>
        private int clrStorageBoxTouchId = -1;
        private bool isClrStorageBoxTouchExist;

        /// <summary>
        /// One reusable event record per finger id 0 to 11, indexed directly by fingerId.
        /// TouchDown, TouchMove and TouchUp return early for ids above 11 so the index stays in
        /// range. Simulated mouse input always uses slot 0.
        /// </summary>
        private TouchEventData[] touchEvtDatas = new TouchEventData[] {
            new TouchEventData(0),
            new TouchEventData(1),
            new TouchEventData(2),
            new TouchEventData(3),
            new TouchEventData(4),
            new TouchEventData(5),
            new TouchEventData(6),
            new TouchEventData(7),
            new TouchEventData(8),
            new TouchEventData(9),
            new TouchEventData(10),
            new TouchEventData(11)
        };

        /// <summary>
        /// True between pressing the box's Open and Close buttons. While true, dragging an item to
        /// the right edge does not scroll the camera.
        /// </summary>
        private bool isSBOpen;

        /// <summary>
        /// Scratch fields reused by the input code: the last touch read in Update or
        /// ReleaseAllTouch, and the last raycast results.
        /// </summary>
        private Touch touch;
        private RaycastHit2D hit;
        private RaycastHit2D[] hits;

        /// <summary>
        /// Finger id that currently owns camera motion, -1 when none. It is set by a drag on empty
        /// space or by item drag near an edge.
        /// </summary>
        private int clrCameraTouchId = -1;
        /// <summary>
        /// Camera x that Follow mode chases. CheckTouchClrCamera resets it to the current x before
        /// any drag uses it.
        /// </summary>
        private float targetCameraX = float.MaxValue;
        private float lastX;

        private bool isClrCameraTouchExist;
        #endregion

        public Scene()
        {
            model = Singleton<SceneModel>.Instance;
            audioManager = Singleton<AudioManager>.Instance;
            cameraManager = Singleton<CameraManager>.Instance;
            uiManager = Singleton<UIManager>.Instance;
            depthManager = Singleton<DepthManager>.Instance;
            assetManager = Singleton<AssetBundleManager>.Instance;
            light = GameObject.Find("Light").GetComponent<Light>();

            // Screen.width is sampled once, so both auto-scroll thresholds keep the size the
            // screen had when the instance was built.
            cameraMoveMinArea = Screen.width * 0.2f;
            cameraMoveMaxArea = Screen.width * 0.8f;
        }

        /// <summary>
        /// Must be set before loading finishes: OnResLoadComplete calls clr.OnSceneInitComplete and
        /// SetLockMaskActive, and the lock button handler calls clr as well.
        /// </summary>
        public void SetController(SceneController controller)
        {
            clr = controller;
        }
        
        /// <summary>
        /// Entry point of the load chain. It reuses the Map object if one exists, resets all scene
        /// state through InitData before storing the new data, and binds OnMapLoadComplete before
        /// map.Init so the completion is caught. The binding is removed again in MapLoadComplete,
        /// so repeated InitMap calls do not stack handlers.
        /// </summary>
        public void InitMap(MapData data)
        {
            if (map == null)
                map = new Map();
            InitData();
            mapData = data;
            map.mapId = mapData.id;
            map.Bind(LoadEvent.LOAD_COMPLETE, OnMapLoadComplete);
            map.Init();
        }

        /// <summary>
        /// Resets per-map state. It runs at the start of every InitMap and again from ClearScene,
        /// so flags, the touch owners, the depth manager, the model data and every list start empty
        /// for the next map.
        /// </summary>
        private void InitData()
        {
            canTouch = false;
            isGameStart = false;
            canPlay = false;
            isLock = false;
            isSBOpen = false;
            sunPercent = 0;
            lampLight = 0;
            needLoadResNum = 0;

            clrCameraTouchId = -1;
            clrStorageBoxTouchId = -1;
            cameraMoveType = CameraMoveType.Static;
            sbCameraMoveType = StorageBoxCameraMoveType.Static;

            // Each previous loader is destroyed before the dictionary is cleared, so no loader
            // from the last map stays referenced once its key is gone.
            foreach (var entry in modelLoaderDic)
                entry.Value.Destroy();

            // The depth systems are cleared here and rebuilt in MapLoadComplete once the new map's
            // layers exist.
            depthManager.Clear();

            needLoadItemIds.Clear();        
            modelLoaderDic.Clear();
            model.InitData();
            preLoadRess.Clear();
            items.Clear();
            openLamps.Clear();
        }

        /// <summary>
        /// Second step of the chain. The handler is bound before LoadCharacterResources is called,
        /// so it is registered even if the completion fires during the call.
        /// </summary>
        private void OnMapLoadComplete(BaseEvent evt)
        {
            assetManager.Bind(LoadEvent.LOAD_COMPLETE, OnCharacterResLoadComplete);
            assetManager.LoadCharacterResources();
        }

        /// <summary>
        /// Unbinds first so later asset-manager completions do not rerun this step. The archive for
        /// the map id is loaded here because LoadModel reads itemArchiveData, storageboxData and
        /// the elevator and ambulance lists right after.
        /// </summary>
        private void OnCharacterResLoadComplete(BaseEvent evt)
        {
            assetManager.UnBind(LoadEvent.LOAD_COMPLETE, OnCharacterResLoadComplete);
            model.LoadArchiveData(map.mapId);

            // The storage box is built only once and survives later InitMap calls. ClearScene sets
            // it to null, which makes the next load build a fresh one and wait for its completion
            // before continuing.
            if (storageBox == null)
            {
                storageBox = new StorageBox();
                storageBox.Bind(LoadEvent.LOAD_COMPLETE, OnStorageBoxLoadComplete);
                storageBox.Init();
            }
            else
            {
                MapLoadComplete();
            }
        }

        private void OnStorageBoxLoadComplete(BaseEvent evt)
        {
            storageBox.UnBind(LoadEvent.LOAD_COMPLETE, OnStorageBoxLoadComplete);
            MapLoadComplete();
        }

        /// <summary>
        /// Runs once map, character resources and storage box all exist. The depth manager gets the
        /// scene, distant and storage-box layers here, and this has to happen before any item is
        /// created, because SetItemParent adds each item's depth system to one of these layers.
        /// </summary>
        private void MapLoadComplete()
        {
            cameraManager.SetBorder(map.sceneLayerBorder);
            cameraManager.ResetPosition();
            depthManager.Init(new DepthSystem(map.sceneLayer),
                              new DepthSystem(map.distLayer),
                              new DepthSystem(storageBox.storageBox));
            // Removes the map binding added in InitMap so a later InitMap on the same Map object
            // does not call OnMapLoadComplete twice.
            map.UnBind(LoadEvent.LOAD_COMPLETE, OnMapLoadComplete);
            // Passes the camera's world width to the box.
            storageBox.SetScreenWidth(cameraManager.wSize);

            LoadModel();
        }

        /// <summary>
        /// Queues a model loader for every item the scene will hold. If the archive has scene
        /// items, the map's placeholder children are destroyed and loaders come from saved data.
        /// Otherwise the placeholders are parsed into new archive data, with layer 0 for the scene
        /// and 1 for the distant layer. The storage box follows the same rule with layer 9.
        /// </summary>
        private void LoadModel()
        {
            if (model.itemArchiveData.Count != 0)
            {
                ClearItem(map.sceneLayerItem);
                ClearItem(map.distLayerItem);
                for (int i = 0; i < model.itemArchiveData.Count; i++)
                    AddModelLoader(model.itemArchiveData[i].itemData);
            }
            else
            {
                AddItemModelLoader(map.sceneLayerItem, 0);
                AddItemModelLoader(map.distLayerItem, 1);
            }

            if (model.isSBArchiveExist)
            {
                ClearItem(storageBox.itemTrans);
                for (int i = 0; i < model.storageboxData.Count; i++)
                    AddModelLoader(model.storageboxData[i].itemData);
            }
            else
            {
                AddItemModelLoader(storageBox.itemTrans, 9);
            }

            // One pass over the scene archive notes whether an elevator and an ambulance item
            // exist, stopping early once both are found.
            bool containE = false;
            bool containA = false;
            for (int i = 0; i < model.itemArchiveData.Count; i++)
            {
                if (!containE && model.itemArchiveData[i].itemData.scriptType == ItemScriptTypeConst.ELEVATOR)
                {
                    containE = true;
                }

                if (!containA && model.itemArchiveData[i].itemData.scriptType == ItemScriptTypeConst.AMBULANCE)
                {
                    containA = true;
                }

                if (containA && containE)
                {
                    break;
                }
            }

            // Moves storage-box entries that belong on this map into the scene list with layer 0.
            // That covers entries whose mapId is this map, or the elevator or ambulance map when
            // that vehicle is present; every other entry is marked layer 9. The loop runs backward
            // so RemoveAt does not skip the next entry. Example: box holds A (map 2) and B (map 3)
            // on map 2 with no vehicles: A moves to the scene, B stays with layer 9.
            for (int i = model.storageboxData.Count - 1; i >= 0; i--)
            {
                ItemArchiveData data = model.storageboxData[i];
                if (data.mapId == mapData.id || (containE && data.mapId == (int)MapType.ELEVATOR) || (containA && data.mapId == (int)MapType.AMBULANCE))
                {
                    data.layer = 0;
                    model.storageboxData.RemoveAt(i);
                    model.itemArchiveData.Add(data);
                }
                else
                {
                    data.layer = 9;
                }
            }

            // Contents of the elevator are only queued when an elevator item is in the scene.
            if (containE)
            {
                for (int i = 0; i < model.elevatorData.Count; i++)
                    AddModelLoader(model.elevatorData[i].itemData);
            }

            // With an ambulance present but no saved ambulance contents, the ambulance prefab is
            // loaded for its placeholder children. The method returns early so resource loading
            // starts only from OnAmulanceLoadComplete, after those children have been queued.
            if (containA)
            {
                //如果发送数据中不存在救护车和救护车收纳盒物品
                if (model.ambulanceData.Count > 0)
                {
                    for (int i = 0; i < model.ambulanceData.Count; i++)
                        AddModelLoader(model.ambulanceData[i].itemData);
                }
                else
                {
                    var loader = new ResourceLoader("prefabs/map/ambulance", "ambulance.prefab", false);
                    loader.Bind(LoadEvent.LOAD_COMPLETE, OnAmulanceLoadComplete);
                    loader.Load();
                    return;
                }
            }

            StartLoadResources();
        }

        /// <summary>
        /// Instantiates the ambulance prefab only to read its children as placeholders, using layer
        /// 10. The instance and its loader are destroyed right after, and the chain continues
        /// exactly as LoadModel would have.
        /// </summary>
        private void OnAmulanceLoadComplete(BaseEvent evt)
        {
            ResourceLoader loader = evt.sender as ResourceLoader;
            Transform trans = (UnityEngine.Object.Instantiate(loader.resource as GameObject)).transform;
            AddItemModelLoader(trans, 10);
            GameObject.Destroy(trans.gameObject);
            loader.Destroy();

            StartLoadResources();
        }

        /// <summary>
        /// Starts every queued model loader and counts it in needLoadResNum. If the dictionary is
        /// empty nothing is loaded and OnModelLoadComplete is never reached.
        /// </summary>
        private void StartLoadResources()
        {
            foreach (var entry in modelLoaderDic)
            {
                entry.Value.Load();
                needLoadResNum++;
            }
        }

        /// <summary>
        /// Turns each placeholder child of trans into archive data and queues its model. It walks
        /// the children from last to first and destroys each one afterwards. The layer picks the
        /// name format. Storage-box children are named "itemId,mapId,x,y". Layer 10 (ambulance) and
        /// all other layers use the bare item id and the child's world position.
        /// </summary>
        private void AddItemModelLoader(Transform trans, int layer)
        {
            int childCount = trans.childCount;
            for (int i = childCount - 1; i >= 0; i--)
            {
                Transform childTrans = trans.GetChild(i);
                ItemData itemData = null;
                ItemArchiveData itemArchiveData = null;
                int mapId = 0;
                // Storage-box entry: the name "character7,3,1.5,-2" gives item id character7, map
                // 3 and position (1.5, -2). The index is the id with "character" removed, so 7. An
                // id that is not "character" followed by digits makes uint.Parse throw.
                if (layer == (int)ItemLayerType.GROUND_BIG)
                {
                    string[] strs = childTrans.name.Split(',');
                    itemData = model.GetItemData(strs[0]);

                    if (itemData != null)
                    {
                        mapId = int.Parse(strs[1]);
                        itemArchiveData = BaseItem.CreateBasicData(itemData, layer, float.Parse(strs[2]), float.Parse(strs[3]), true);
                        model.storageboxData.Add(itemArchiveData);
                        itemArchiveData.index = uint.Parse(itemData.id.Replace("character", string.Empty));
                        itemArchiveData.mapId = mapId;
                    }
                }
                else if (layer == 10)
                {
                    itemData = model.GetItemData(childTrans.name);
                    if (itemData != null)
                    {
                        mapId = mapData.id;
                        itemArchiveData = BaseItem.CreateBasicData(itemData, 0, childTrans.position.x, childTrans.position.y, true);
                        itemArchiveData.index = model.GenerateItemIndex();
                        itemArchiveData.localX = childTrans.localPosition.x;
                        itemArchiveData.localY = childTrans.localPosition.y;
                        itemArchiveData.mapId = (int)MapType.AMBULANCE;
                        model.ambulanceData.Add(itemArchiveData);
                    }
                }
                else
                {
                    // Ordinary scene or distant-layer placeholder: it gets a fresh index from the
                    // model and the current map's id.
                    itemData = model.GetItemData(childTrans.name);
                    if (itemData != null)
                    {
                        mapId = mapData.id;
                        itemArchiveData = BaseItem.CreateBasicData(itemData, layer, childTrans.position.x, childTrans.position.y, true);
                        itemArchiveData.index = model.GenerateItemIndex();
                        itemArchiveData.mapId = mapId;
                        model.itemArchiveData.Add(itemArchiveData);
                    }
                }
                // An unknown id only logs an error. The placeholder is destroyed either way, and
                // its children are not walked.
                if (itemData == null)
                {
                    Debug.LogError("ID为" + childTrans.name + "的物件不存在");
                }
                else
                {
                    AddModelLoader(itemData);
                    AddChildItemModelLoader(itemArchiveData, childTrans, layer, mapId);
                }
                GameObject.Destroy(childTrans.gameObject);
            }
        }

        /// <summary>
        /// Reads nested placeholders under a parent and records how each is linked to it. A child
        /// is named "[C]id,relation,attachType"; a leading "C" marks a character. A character keeps
        /// its numeric index from its id and is only linked: it is not added to a list here, its
        /// children are not walked and no loader is queued for it. Other children get new indices,
        /// go into the list that matches the layer, and are processed depth-first.
        /// </summary>
        private void AddChildItemModelLoader(ItemArchiveData parentItem, Transform parentTrans, int layer, int mapId)
        {
            int childCount = parentTrans.childCount;
            for (int i = 0; i < childCount; i++)
            {
                Transform childTrans = parentTrans.GetChild(i);
                string[] strs = childTrans.name.Split(',');
                bool isCharacter = false;
                ItemData itemData = null;
                // Example: "Ccharacter5,front,1" gives id character5 and index 5, and it is linked
                // as a front node with attach type 1.
                if (strs[0].StartsWith("C"))
                {
                    isCharacter = true;
                    itemData = model.GetItemData(strs[0].Substring(1));
                }
                else
                {
                    itemData = model.GetItemData(strs[0]);
                }

                // Exactly three comma parts and a known id are required. Anything else logs the
                // same error as a missing id.
                if (strs.Length == 3 && itemData != null)
                {
                    ItemArchiveData archiveData = null;
                    // In the ambulance prefab a character reuses its existing archive record if
                    // one exists. That record is moved into the ambulance only when its mapId is
                    // 0. A record with any other mapId is left where it is and just linked to the
                    // parent.
                    if (layer == 10)
                    {
                        if (isCharacter)
                        {
                            archiveData = model.GetItemArchiveData(itemData.id);
                        }

                        if (archiveData == null)
                        {
                            archiveData = BaseItem.CreateBasicData(itemData, 0, childTrans.position.x, childTrans.position.y, true);
                            archiveData.localX = childTrans.localPosition.x;
                            archiveData.localY = childTrans.localPosition.y;
                            archiveData.mapId = (int)MapType.AMBULANCE;
                            archiveData.layer = 0;
                        }
                        else if (archiveData.mapId == 0)
                        {
                            archiveData.localX = childTrans.localPosition.x;
                            archiveData.localY = childTrans.localPosition.y;
                            archiveData.mapId = (int)MapType.AMBULANCE;
                            archiveData.layer = 0;
                        }
                    }
                    else
                    {
                        archiveData = BaseItem.CreateBasicData(itemData, layer, childTrans.position.x, childTrans.position.y, true);
                        archiveData.mapId = mapId;
                    }

                    if (isCharacter)
                    {
                        archiveData.index = uint.Parse(itemData.id.Replace("character", string.Empty));
                    }
                    else
                    {
                        archiveData.index = model.GenerateItemIndex();
                        if (layer == (int)ItemLayerType.GROUND_BIG)
                        {
                            model.storageboxData.Add(archiveData);
                        }
                        else if (layer == 10)
                        {
                            model.ambulanceData.Add(archiveData);
                        }
                        else
                        {
                            model.itemArchiveData.Add(archiveData);
                        }
                    }

                    // The relation word picks one of four node lists on the parent, created on
                    // first use; an unrecognised word links nothing. The third part must parse as
                    // an int, otherwise int.Parse throws.
                    if (strs[1].Equals("front"))
                    {
                        if (parentItem.frontNodes == null)
                            parentItem.frontNodes = new List<ChildNodeData>();
                        parentItem.frontNodes.Add(new ChildNodeData(archiveData.index, int.Parse(strs[2])));//绑定位置
                    }
                    else if (strs[1].Equals("ahead"))
                    {
                        if (parentItem.aheadNodes == null)
                            parentItem.aheadNodes = new List<ChildNodeData>();
                        parentItem.aheadNodes.Add(new ChildNodeData(archiveData.index, int.Parse(strs[2])));
                    }
                    else if (strs[1].Equals("behind"))
                    {
                        if (parentItem.behindNodes == null)
                            parentItem.behindNodes = new List<ChildNodeData>();
                        parentItem.behindNodes.Add(new ChildNodeData(archiveData.index, int.Parse(strs[2])));
                    }
                    else if (strs[1].Equals("back"))
                    {
                        if (parentItem.backNodes == null)
                            parentItem.backNodes = new List<ChildNodeData>();
                        parentItem.backNodes.Add(new ChildNodeData(archiveData.index, int.Parse(strs[2])));
                    }

                    // Children are walked before the model is queued, so the deepest items are
                    // queued first. Characters are skipped here.
                    if (!isCharacter)
                    {
                        AddChildItemModelLoader(archiveData, childTrans, layer, mapId);
                        AddModelLoader(itemData);
                    }
                }
                else
                {
                    Debug.LogError("ID为" + childTrans.name + "的物件不存在");
                }
            }
        }

        /// <summary>
        /// Uses DestroyImmediate, walking backward because each destroy removes the child at once
        /// and shifts the later indices. The saved archive can then rebuild the layer without
        /// placeholders left behind.
        /// </summary>
        private void ClearItem(Transform trans)
        {
            int childCount = trans.childCount;
            for (int i = childCount - 1; i >= 0; i--)
                GameObject.DestroyImmediate(trans.GetChild(i).gameObject);
        }

        /// <summary>
        /// Queues one item's model and, recursively, everything that item can turn into or produce.
        /// Callers pass either ItemData, or null with an id to look up. An id already in
        /// needLoadItemIds ends the call, which also breaks cycles. Several ids sharing one model
        /// get a single loader keyed by model name, for example path MODEL + "chair" with file
        /// "chair.prefab".
        /// </summary>
        private void AddModelLoader(ItemData data, string id = "")
        {
            if (data == null)
            {
                if (needLoadItemIds.Contains(id))
                    return;
                data = model.GetItemData(id);
                if (data == null)
                {
                    Trace.LogError("物件ID为" + id + "的物件不存在");
                    return;
                }
            }
            else
            {
                if (needLoadItemIds.Contains(data.id))
                    return;
            }
            needLoadItemIds.Add(data.id);

            if (!modelLoaderDic.ContainsKey(data.model))
            {
                string path = PathConst.MODEL + data.model;
                ResourceLoader loader = new ResourceLoader(path, data.model + ".prefab", true);
                loader.Bind(LoadEvent.LOAD_COMPLETE, OnModelLoadComplete);
                modelLoaderDic.Add(data.model, loader);
            }

            // Items this one can create, the item it can change into and the results of its
            // compose recipes are queued too. That lets CreateItem and ChangeItem find their
            // models preloaded later.
            if (data.createIds != null)
            {
                for (int i = 0; i < data.createIds.Length; i++)
                    AddModelLoader(null, data.createIds[i]);
            }

            if (!string.IsNullOrEmpty(data.changeId))
            {
                AddModelLoader(null, data.changeId);
            }

            if (!string.IsNullOrEmpty(data.effect))
            {
                AddPreLoadResource(PathConst.EFFECT + data.effect);
            }

            if (!string.IsNullOrEmpty(data.dragEfc))
            {
                AddPreLoadResource(PathConst.EFFECT + data.dragEfc);
            }

            // The compose list from the model is cached on the ItemData as a side effect, and
            // every recipe's id3 result is queued.
            List<ComposeData> composeData = model.GetComposeData(data.id);
            if (composeData != null)
            {
                data.composeData = composeData;
                for (int i = 0; i < composeData.Count; i++)
                    AddModelLoader(null, composeData[i].id3);
            }
        }

        private void AddPreLoadResource(string path)
        {
            if (!preLoadRess.Contains(path))
                preLoadRess.Add(path);
        }

        /// <summary>
        /// Counts down the model loaders. The loaders are not destroyed here, because InitItem
        /// keeps instantiating from them for as long as the scene lives. At zero the id guard list
        /// is emptied and the effect preload phase starts.
        /// </summary>
        private void OnModelLoadComplete(BaseEvent evt)
        {
            needLoadResNum--;
            if (needLoadResNum <= 0)
            {
                needLoadItemIds.Clear();
                LoadResources();
            }
        }

        /// <summary>
        /// Adds four fixed effects and loads every preload path. The list therefore holds at least
        /// four entries and the countdown never starts at zero. Each file name is the text after
        /// the last "/" plus ".prefab", so a path ending in efc_blink_1 loads efc_blink_1.prefab.
        /// </summary>
        private void LoadResources()
        {
            AddPreLoadResource(PathConst.EFFECT + "efc_water_wave");
            AddPreLoadResource(PathConst.EFFECT + "efc_water_fall");
            AddPreLoadResource(PathConst.EFFECT + "efc_explode_1");
            AddPreLoadResource(PathConst.EFFECT + "efc_blink_1");

            needLoadResNum = preLoadRess.Count;
            for (int i = 0; i < preLoadRess.Count; i++)
            {
                string path = preLoadRess[i];
                ResourceLoader loader = new ResourceLoader(path, path.Substring(path.LastIndexOf("/") + 1) + ".prefab", true);
                loader.Bind(LoadEvent.LOAD_COMPLETE, OnResLoadComplete);
                loader.Load();
            }
        }

        /// <summary>
        /// Each finished effect gets a prefab pool keyed by its path, and then its loader is
        /// destroyed. The last one completes the scene in order: camera to the saved x, create
        /// every item, clear loaded asset bundles, notify the controller, then enable Update and
        /// LateUpdate.
        /// </summary>
        private void OnResLoadComplete(BaseEvent evt)
        {
            needLoadResNum--;
            ResourceLoader loader = evt.sender as ResourceLoader;
            Singleton<GamePoolManager>.Instance.InitPrefabPool(loader.path, (loader.resource as GameObject).transform, 1, 50, 1, 10);
            loader.Destroy();
            if (needLoadResNum <= 0)
            {
                cameraManager.SetPositionX(model.cameraX); // 设置Camera位置
                InitItems();
                Singleton<AssetBundleManager>.Instance.ClearAssets(false); // 清理加载的ab包资源
                clr.OnSceneInitComplete(null);
                isGameStart = true;

                // Map 1 is always playable. Every other map is playable only when the save is
                // unlocked. The storage-box lock follows the unlock flag alone, so map 1 on a
                // locked save can be played while its box items stay untouchable.
                if (map.mapId == 1)
                {
                    canPlay = true;
                }
                else
                {
                    canPlay = Singleton<SaveManager>.Instance.IsUnlock;
                }
                clr.SetLockMaskActive(!canPlay);
                isLock = !Singleton<SaveManager>.Instance.IsUnlock;
                storageBox.IsLock(isLock);
            }
        }

        /// <summary>
        /// Lifts both the play block and the storage-box lock at runtime; the box is skipped if it
        /// does not exist yet.
        /// </summary>
        public void UnlockScene()
        {
            canPlay = true;
            isLock = false;
            if (storageBox != null)
            {
                storageBox.IsLock(false);
            }
        }

        /// <summary>
        /// Creates every item and wires them together. Order matters: all items are created first,
        /// because AttachChildNode looks children up by index. Next come state resets, lighting and
        /// vehicle contents. The box layout and the final depth sorts come last, once every parent
        /// relationship is in place.
        /// </summary>
        private void InitItems()
        {
            bool containE = false;
            bool containA = false;
            for (int i = 0; i < model.itemArchiveData.Count; i++)
            {
                ItemArchiveData data = model.itemArchiveData[i];

                if (!containE && data.itemData.scriptType == ItemScriptTypeConst.ELEVATOR)
                {
                    containE = true;
                }

                if (!containA && data.itemData.scriptType == ItemScriptTypeConst.AMBULANCE)
                {
                    containA = true;
                }
                // Scene and distant-layer items, including storage-box entries LoadModel moved
                // into this list, are created here. The third argument marks creation during game
                // initialisation.
                InitItem(data, false, true);
            }

            // What is left in storageboxData stays on layer 9 and is parented under the box.
            for (int i = 0; i < model.storageboxData.Count; i++)
                InitItem(model.storageboxData[i], false, true);

            if (containE)
            {
                for (int i = 0; i < model.elevatorData.Count; i++)
                    InitItem(model.elevatorData[i], false, true);
            }

            if (containA)
            {
                for (int i = 0; i < model.ambulanceData.Count; i++)
                    InitItem(model.ambulanceData[i], false, true);
            }

            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                AttachChildNode(item, item.archiveData.frontNodes, DepthType.Front);
                AttachChildNode(item, item.archiveData.aheadNodes, DepthType.Ahead);
                AttachChildNode(item, item.archiveData.behindNodes, DepthType.Behind);
                AttachChildNode(item, item.archiveData.backNodes, DepthType.Back);
            }

            // In an empty scene, every top-level item that has a place type is put back on its
            // platform before its state is reset.
            for (int i = 0; i < items.Count; i++)
            {
                var item = items[i];
                if (model.isEmptyScene)
                {
                    if (item.parentItem == null && item.itemData.placeType != PlaceTypeConst.NULL)
                    {
                        item.PutBackPlatform();
                    }
                }

                item.ResetState();
            }

            // Without a sun item, or with its state Close, the scene is lit at full sun. Otherwise
            // the sun contribution is zero and the night environment is set up.
            if (sun == null || sun.state == SunItem.State.Close)
            {
                ChangeSunLight(1);
            }
            else
            {
                ChangeSunLight(0);
                SetSunMoonEnviroment(false);
            }

            BaseItem elevator = GetItemByScriptType(ItemScriptTypeConst.ELEVATOR);
            BaseItem ambulance = GetItemByScriptType(ItemScriptTypeConst.AMBULANCE);
            // Items saved as belonging to the elevator or ambulance, and not already attached to
            // another item, are attached behind that vehicle. SetLocalPosition runs after
            // AttachItem because attaching reparents the item, and the saved coordinates are local
            // to the vehicle.
            if (elevator != null || ambulance != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    BaseItem item = items[i];
                    if (item != null)
                    {
                        if (elevator != null)
                        {
                            if (item.archiveData.mapId == (int)MapType.ELEVATOR && item.parentItem == null)
                            {
                                elevator.AttachItem(item, DepthType.Behind, BaseItem.AttachType.Place, false);
                                item.SetLocalPosition(item.archiveData.localX, item.archiveData.localY);
                            }
                        }
                        if (ambulance != null)
                        {
                            if (item.archiveData.mapId == (int)MapType.AMBULANCE && item.parentItem == null)
                            {
                                ambulance.AttachItem(item, DepthType.Behind, BaseItem.AttachType.Place, false);
                                item.SetLocalPosition(item.archiveData.localX, item.archiveData.localY);
                            }
                        }
                    }
                }
                storageBox.UpdateStorageBoxItemPosition(true, null);

                // A pending transfer moves the camera to the vehicle and starts its arrival
                // behaviour. The flag is cleared even when the vehicle is missing, so it never
                // carries over to a later load.
                if (model.isElevatorTransfer)
                {
                    if (elevator != null)
                    {
                        cameraManager.SetPositionX(elevator.transform.position.x);
                        ((ElevatorItem)elevator).SetState(ElevatorItem.State.Open);
                    }
                    model.isElevatorTransfer = false;
                }

                if (model.isAmbulanceTransfer)
                {
                    if (ambulance != null)
                    {
                        cameraManager.SetPositionX(ambulance.transform.position.x);
                        ((AmbulanceItem)ambulance).MoveToPoint0();
                    }
                    model.isAmbulanceTransfer = false;
                }
            }

            storageBox.InitStorageBoxItems();

            // 刷新层级
            depthManager.SortSceneLayer(true);
            depthManager.SortDistLayer(true);
            depthManager.SortStorageBoxLayer(true);
        }

        /// <summary>
        /// Attaches saved child nodes to an item. A child is attached only if it shares the
        /// parent's layer and mapId; a mismatched child is silently left unattached. An index with
        /// no live item logs a warning.
        /// </summary>
        public void AttachChildNode(BaseItem item, List<ChildNodeData> childNodes, DepthType depthType)
        {
            if (childNodes == null)
                return;
            for (int i = 0; i < childNodes.Count; i++)
            {
                BaseItem childItem = GetItem(childNodes[i].index);
                if (childItem != null)
                {
                    if (childItem.archiveData.layer == item.archiveData.layer
                        && childItem.archiveData.mapId == item.archiveData.mapId)
                    {
                        item.AttachItem(childItem, depthType, (BaseItem.AttachType)childNodes[i].attachType, true);
                    }
                }
                else
                {
                    Debug.LogWarning(item.itemData.id + "物件的子节点丢失：" + childNodes[i].index);
                }
            }
        }

        /// <summary>
        /// Turns an item into another item id by swapping ItemData on the same archive record and
        /// building it again. The new object keeps the old index, so InitItem's duplicate check
        /// removes the old object without the duplicate error. Items with children are refused, and
        /// an unknown id returns null.
        /// </summary>
        public BaseItem ChangeItem(BaseItem item, string id)
        {
            if (item.childItems.Count > 0)
            {
                Trace.LogError(item.archiveData.index + "含有子节点数据，无法改变物件");
                return null;
            }

            ItemData nextItemData = model.GetItemData(id);
            if (nextItemData != null)
            {
                ItemArchiveData archiveData = item.archiveData;
                archiveData.itemData = nextItemData;
                return InitItem(archiveData, true);
            }
            return null;
        }

        /// <summary>
        /// Spawns a new item at runtime. Its model must have been queued during loading, otherwise
        /// an error is logged and null is returned. The archive starts without an index, which
        /// InitItem then generates.
        /// </summary>
        public BaseItem CreateItem(string id, Vector2 pos, int layer = 0)
        {
            ItemData data = model.GetItemData(id);

            if (data != null)
            {
                if (modelLoaderDic.ContainsKey(data.model) == false)
                {
                    Trace.LogError("模型" + data.model + "未预加载");
                    return null;
                }

                ItemArchiveData archiveData = BaseItem.CreateBasicData(data, layer, pos.x, pos.y, false);
                return InitItem(archiveData, false);
            }
            return null;
        }

        /// <summary>
        /// Instantiates a model and attaches the BaseItem subclass chosen by scriptType. It returns
        /// null when the model has no loader. Items are named "index.id.model", so index 12 with
        /// item chair01 and model chair becomes "12.chair01.chair".
        /// </summary>
        private BaseItem InitItem(ItemArchiveData archiveData, bool isChange, bool isGameInit = false)
        {
            ItemData itemData = archiveData.itemData;
            if (!modelLoaderDic.ContainsKey(itemData.model))
            {
                Trace.LogError("不存在该模型 " + itemData.id + " " + itemData.model);
                return null;
            }

            // An index of 0 means none has been assigned yet, so a fresh one is taken from the
            // model.
            if (archiveData.index <= 0)
                archiveData.index = model.GenerateItemIndex();

            BaseItem item = null;

            ResourceLoader loader = modelLoaderDic[itemData.model];
            Transform modelTrans = (UnityEngine.Object.Instantiate(loader.resource as GameObject)).transform;
            modelTrans.name = archiveData.index + "." + itemData.id + "." + itemData.model;
            Rigidbody2D rigidbody2d = modelTrans.gameObject.GetComponent<Rigidbody2D>();
            // Draggable items need a Rigidbody2D, and one is added as Kinematic if the prefab has
            // none. Non-draggable items lose any rigidbody the prefab carried.
            if (itemData.canDrag)
            {
                if (rigidbody2d == null)
                {
                    rigidbody2d = modelTrans.gameObject.AddComponent<Rigidbody2D>();
                    rigidbody2d.bodyType = RigidbodyType2D.Kinematic;
                }
            }
            else
            {
                if (rigidbody2d != null)
                    GameObject.Destroy(rigidbody2d);
            }

            // Each scriptType constant selects one component class. The chain stops at the first
            // match, and any type not listed falls back to plain BaseItem at the end.
            if (itemData.scriptType == ItemScriptTypeConst.CHARACTER)
            {
                item = modelTrans.gameObject.AddComponent<CharacterItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CUP)
            {
                item = modelTrans.gameObject.AddComponent<CupItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.WATER_DISPENSER)
            {
                item = modelTrans.gameObject.AddComponent<WaterDispenserItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CREATE_ITEM_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<CreateItemMachineItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ATM)
            {
                item = modelTrans.gameObject.AddComponent<ATMItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.VENDING_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<VendingMachineItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.VENDING_MACHINE_BOX)
            {
                item = modelTrans.gameObject.AddComponent<VendingMachineBoxItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.DEFIBRILLATORITEM)
            {
                item = modelTrans.gameObject.AddComponent<DefibrillatorItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ROPE)
            {
                item = modelTrans.gameObject.AddComponent<RopeItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.BREATHING_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<BreathingMachineItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.QUEUING_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<QueuingMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.NUMBER_CARD)
            {
                item = modelTrans.gameObject.AddComponent<NumberCardItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CALL_NUMBER_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<CallNumberItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.HEIGHT_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<HeightMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.COPYING_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<CopyingMachineItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BEVERAGE)
            {
                item = modelTrans.gameObject.AddComponent<BeverageItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.WIND_BELL)
            {
                item = modelTrans.gameObject.AddComponent<WindBellItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.DRAG_MODEL)
            {
                item = modelTrans.gameObject.AddComponent<DragModelItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLOTHING)
            {
                item = modelTrans.gameObject.AddComponent<ClothingItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.FAN)
            {
                item = modelTrans.gameObject.AddComponent<FanItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.WASHING_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<WashingMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.ITEM_CREATOR)
            {
                item = modelTrans.gameObject.AddComponent<ItemCreatorItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.FLOWERPOT)
            {
                item = modelTrans.gameObject.AddComponent<FlowerpotItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.WATERPOT)
            {
                item = modelTrans.gameObject.AddComponent<WateringPotItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.DEFIBRILLATOR_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<DefibrillatorDisplayerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.ROTATE_ITEM)
            {
                item = modelTrans.gameObject.AddComponent<RotateItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.EYE_MACHINE_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<EyeMachineDisplayerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.EYE_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<EyeMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.EYE_MACHINE_BOX)
            {
                item = modelTrans.gameObject.AddComponent<EyeMachineBoxItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.EYE_TEST_TOOL)
            {
                item = modelTrans.gameObject.AddComponent<EyeTestToolItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.BODY_SCANNER)
            {
                item = modelTrans.gameObject.AddComponent<BodyScannerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.BODY_SCANNER_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<BodyScannerDisplayerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.TOOTH_MACHINE_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<ToothMachineDisplayerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.TOOTH_TOOL)
            {
                item = modelTrans.gameObject.AddComponent<ToothToolItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.SELECT_CREATE_ITEM)
            {
                item = modelTrans.gameObject.AddComponent<SelectCreateItemItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.NEEDLE_TUBING)
            {
                item = modelTrans.gameObject.AddComponent<NeedleTubingItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SIT_LIE_BED)
            {
                item = modelTrans.gameObject.AddComponent<SitLieBeDItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BODY_DATA_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<BodyDataItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CONTAINER)
            {
                item = modelTrans.gameObject.AddComponent<ContainerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TOOTH_BRUSH)
            {
                item = modelTrans.gameObject.AddComponent<ToothBrushItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLICK_CHANGER)
            {
                item = modelTrans.gameObject.AddComponent<ClickChangerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.PACKING_BOX)
            {
                item = modelTrans.gameObject.AddComponent<PackingBoxItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.STETHOSCOPE)
            {
                item = modelTrans.gameObject.AddComponent<StethoscopeItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.WATER_BOTTLE)
            {
                item = modelTrans.gameObject.AddComponent<WaterBottleItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.THERMOOMETER)
            {
                item = modelTrans.gameObject.AddComponent<ThermometerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.TOUCH_MOVE)
            {
                item = modelTrans.gameObject.AddComponent<TouchMoveItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BANDAGE)
            {
                item = modelTrans.gameObject.AddComponent<BandageItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.BABY)
            {
                item = modelTrans.gameObject.AddComponent<BabyItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.OXYGEN_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<OxygenMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.OPERATION_BED)
            {
                item = modelTrans.gameObject.AddComponent<OperationBedItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.OPERATION_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<OperationDisplayerItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.OPERATION_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<OperationMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CT)
            {
                item = modelTrans.gameObject.AddComponent<CTItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CT_BED)
            {
                item = modelTrans.gameObject.AddComponent<CTBedItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLOCK_A)
            {
                item = modelTrans.gameObject.AddComponent<ClockAItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLOCK_B)
            {
                item = modelTrans.gameObject.AddComponent<ClockBItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.DYNAMO)
            {
                item = modelTrans.gameObject.AddComponent<DynamoItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.ELEMENT_CREATOR)
            {
                item = modelTrans.gameObject.AddComponent<ElementCreatorItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.ELECTRIC_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<ElectricMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.MEDICINE_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<MedicineMachineItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.TEST_TUBE)
            {
                item = modelTrans.gameObject.AddComponent<TestTubeItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.MEDICINE_CONVEYOR)
            {
                item = modelTrans.gameObject.AddComponent<MedicineConveyorItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.LINK_ROPE)
            {
                item = modelTrans.gameObject.AddComponent<LinkRopeItem>();

            }
            else if (itemData.scriptType == ItemScriptTypeConst.MEDICINE_PACKER)
            {
                item = modelTrans.gameObject.AddComponent<MedicinePackerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.B_MACHINE)
            {
                item = modelTrans.gameObject.AddComponent<BMachineItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.POS)
            {
                item = modelTrans.gameObject.AddComponent<POSItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CREDIT_CARD)
            {
                item = modelTrans.gameObject.AddComponent<CreditCardItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.PUSH_PULL_CABINET)
            {
                item = modelTrans.gameObject.AddComponent<PushPullCabinetItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.PAINT_BOARD)
            {
                // PAINT_BOARD must map to PaintBoardItem, because ChangeBrush casts the board
                // found by this script type to that class.
                item = modelTrans.gameObject.AddComponent<PaintBoardItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BRUSH)
            {
                // BRUSH must map to BrushItem, because ChangeBrush casts every item of this script
                // type to it.
                item = modelTrans.gameObject.AddComponent<BrushItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BOARD_ERASER)
            {
                item = modelTrans.gameObject.AddComponent<BoardEraserItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.PAINT_BRUSH)
            {
                item = modelTrans.gameObject.AddComponent<PaintBrushItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.B_MACHINE_DISPLAYER)
            {
                item = modelTrans.gameObject.AddComponent<BMachineDisplayerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.FEEDER)
            {
                item = modelTrans.gameObject.AddComponent<FeederItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.KETTLE)
            {
                item = modelTrans.gameObject.AddComponent<KettleItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.MOUND)
            {
                item = modelTrans.gameObject.AddComponent<MoundItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.GROW_PLANT)
            {
                item = modelTrans.gameObject.AddComponent<GrowPlantItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SPRINKER)
            {
                item = modelTrans.gameObject.AddComponent<SprinklerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SHOWER_NOZZLE)
            {
                item = modelTrans.gameObject.AddComponent<ShowerNozzleItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.WATER)
            {
                item = modelTrans.gameObject.AddComponent<WaterItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLOSESTOOL)
            {
                item = modelTrans.gameObject.AddComponent<ClosestoolItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.KIDDIE_RIDE)
            {
                item = modelTrans.gameObject.AddComponent<KiddieRideItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BABY_BED)
            {
                item = modelTrans.gameObject.AddComponent<BabyBedItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SWIM_RING)
            {
                item = modelTrans.gameObject.AddComponent<SwimRingItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ELEVATOR)
            {
                // InitItems casts the ELEVATOR item to ElevatorItem, so this mapping has to stay.
                item = modelTrans.gameObject.AddComponent<ElevatorItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SWING)
            {
                item = modelTrans.gameObject.AddComponent<SwingItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.FACE_SPRAY)
            {
                item = modelTrans.gameObject.AddComponent<Face1aSprayItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TREASURE)
            {
                item = modelTrans.gameObject.AddComponent<TreasureItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TREASURE_KEY)
            {
                item = modelTrans.gameObject.AddComponent<TreasureKeyItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TREASURE_KEY_BOX)
            {
                item = modelTrans.gameObject.AddComponent<TreasureKeyBoxItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.AMBULANCE)
            {
                // InitItems casts the AMBULANCE item to AmbulanceItem, so this mapping has to
                // stay.
                item = modelTrans.gameObject.AddComponent<AmbulanceItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.AMBULANCE_CONTAINER)
            {
                item = modelTrans.gameObject.AddComponent<AmbulanceContainerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TELEPHONE_BOOTH_PHONE)
            {
                item = modelTrans.gameObject.AddComponent<TelephoneBoothPhoneItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.STRETCHER)
            {
                item = modelTrans.gameObject.AddComponent<StretcherItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.RIDE)
            {
                item = modelTrans.gameObject.AddComponent<RideItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.INFUSION_BAG)
            {
                item = modelTrans.gameObject.AddComponent<InfusionBagItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.INFUSION_BRACELET)
            {
                item = modelTrans.gameObject.AddComponent<InfusionBraceletItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.INFUSION_SUPPORT)
            {
                item = modelTrans.gameObject.AddComponent<InfusionSupportItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TV)
            {
                item = modelTrans.gameObject.AddComponent<TVItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.FAUCET)
            {
                item = modelTrans.gameObject.AddComponent<FaucetItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TRASHCAN)
            {
                item = modelTrans.gameObject.AddComponent<TrashcanItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TISSUE_BOX_B)
            {
                item = modelTrans.gameObject.AddComponent<TissueBoxBItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BABY_CLOTHING)
            {
                item = modelTrans.gameObject.AddComponent<BabyClothingItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ELEVATOR_BUTTON)
            {
                item = modelTrans.gameObject.AddComponent<ElevatorButtonItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.STETHOSCOPE_BOX)
            {
                item = modelTrans.gameObject.AddComponent<StethoscopeBoxItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLICK_ANIM_CHANGER)
            {
                item = modelTrans.gameObject.AddComponent<ClickAnimChangerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ALERTOR)
            {
                item = modelTrans.gameObject.AddComponent<AlertorItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SUITCASE)
            {
                item = modelTrans.gameObject.AddComponent<SuitcaseItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.CLICK_SHOW)
            {
                item = modelTrans.gameObject.AddComponent<ClickShowItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.THERMOOMETER_B)
            {
                item = modelTrans.gameObject.AddComponent<ThermometerBItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TRASHCAN_B)
            {
                item = modelTrans.gameObject.AddComponent<TrashcanBItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.LAMP)
            {
                item = modelTrans.gameObject.AddComponent<LampItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.FOOD)
            {
                item = modelTrans.gameObject.AddComponent<FoodItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.DOUBLE_DOOR_CABINET)
            {
                item = modelTrans.gameObject.AddComponent<DoubleDoorCabinetItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SHOES)
            {
                item = modelTrans.gameObject.AddComponent<ShoesItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.FACE_MASK)
            {
                item = modelTrans.gameObject.AddComponent<FaceMaskItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.TVB)
            {
                item = modelTrans.gameObject.AddComponent<TVBItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.SPEAKER)
            {
                item = modelTrans.gameObject.AddComponent<SpeakerItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.OPERATION_LAMP)
            {
                item = modelTrans.gameObject.AddComponent<OperationLampItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.OPERATION_ECG)
            {
                item = modelTrans.gameObject.AddComponent<OperationECGItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.ELETRIC_BRAKE)
            {
                item = modelTrans.gameObject.AddComponent<EletricBrakeItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.GEM_BOX)
            {
                item = modelTrans.gameObject.AddComponent<GemBoxItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.BREATHING_MASK)
            {
                item = modelTrans.gameObject.AddComponent<BreathingMaskItem>();
            }
            else if (itemData.scriptType == ItemScriptTypeConst.AMBULANCE_LAMP)
            {
                item = modelTrans.gameObject.AddComponent<AmbulanceLampItem>();
            }
            else
            {
                item = modelTrans.gameObject.AddComponent<BaseItem>();
            }

            // Init must run first: SetItemParent reads archiveData.layer and depthSystem, and the
            // position comes from the archive.
            item.Init(archiveData);

            SetItemParent(item);

            item.SetLocalScale(new Vector3(itemData.scale, itemData.scale, 1));
            item.SetPosition(archiveData.x, archiveData.y);


            // Two items can never share an index in the items list. An existing holder is removed
            // without its relationships, and an error is logged unless this is a ChangeItem
            // rebuild. AddItem runs after this check so the lookup cannot find the new item
            // itself.
            BaseItem prevItem = GetItem(archiveData.index);
            if (prevItem != null)
            {
                if (isChange == false)
                {
                    Debug.LogError("收纳盒出现了重复的物件" + item.archiveData.index + " " + item.itemData.id + " " + prevItem.itemData.id);
                }
                RemoveItem(prevItem, false);
            }

            AddItem(item);

            return item;

        }

        /// <summary>
        /// Moves an item between the storage box and the scene. A box item gets mapId 0 and is
        /// added to the box's own list; any other layer takes the current map's id. SetLayer comes
        /// first because SetItemParent decides from the new layer.
        /// </summary>
        public void AttachItemToLayer(BaseItem item, int layer)
        {
            if (layer == (int)ItemLayerType.GROUND_BIG)
            {
                item.SetLayer(layer, 0);
                SetItemParent(item);
                storageBox.AddItem(item);
            }
            else
            {
                item.SetLayer(layer, mapData.id);
                SetItemParent(item);
            }
        }

        /// <summary>
        /// Parents the item and registers it in the matching depth layer. Layer 1 goes to the
        /// distant layer, with the sun in front and others ahead. The box layer goes to the box in
        /// front. Every other layer, 0 included, goes to the scene layer behind.
        /// </summary>
        public void SetItemParent(BaseItem item)
        {
            // 定义DepthType顺序
            if (item.archiveData.layer == 1)
            {
                item.transform.SetParent(map.distLayerItem);
                if (item.itemData.scriptType == ItemScriptTypeConst.SUN)
                    depthManager.AddToDistLayer(item.depthSystem, DepthType.Front);
                else
                    depthManager.AddToDistLayer(item.depthSystem, DepthType.Ahead);
            }
            else if (item.archiveData.layer == (int)ItemLayerType.GROUND_BIG)
            {
                item.transform.SetParent(storageBox.itemTrans);
                depthManager.AddToStorageBoxLayer(item.depthSystem, DepthType.Front);
            }
            else
            {
                item.transform.SetParent(map.sceneLayerItem);
                depthManager.AddToSceneLayer(item.depthSystem, DepthType.Behind);
            }
        }

        /// <summary>
        /// Desktop builds turn mouse button 0 into finger 0. The button-down check comes first
        /// because GetMouseButton is also true on the press frame, and the release frame reaches
        /// the last branch because GetMouseButton is already false then. On devices, touches are
        /// read only when 1 to 11 are present; Canceled touches are not handled. Audio is updated
        /// with the camera x even when touch is off.
        /// </summary>
        public void Update()
        {
            if (!isGameStart)
                return;

            if (canTouch)
            {
                if (ClientConfig.PLATFORM == PlatformType.Standalone)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        SimulateTouch((int)TouchEvent.TouchEvt.TOUCH_DOWN, Input.mousePosition);
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        SimulateTouch((int)TouchEvent.TouchEvt.TOUCH_MOVE, Input.mousePosition);
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        SimulateTouch((int)TouchEvent.TouchEvt.TOUCH_UP, Input.mousePosition);
                    }
                }
                else
                {
                    if (Input.touchCount > 0 && Input.touchCount < 12)
                    {
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            touch = Input.GetTouch(i);
                            if (touch.phase == TouchPhase.Began)
                            {
                                TouchDown(touch);
                            }
                            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                            {
                                TouchMove(touch);
                            }
                            else if (touch.phase == TouchPhase.Ended)
                            {
                                TouchUp(touch);
                            }
                        }
                    }
                }
            }
            audioManager.UpdateAudioPlayers(cameraManager.GetPosition().x);
        }
        /// <summary>
        /// Runs after Update, so targets changed by this frame's touches are applied in the same
        /// frame: the box first, then its vertical scroll, its open/close slide, and the camera
        /// last.
        /// </summary>
        public void LateUpdate()
        {
            if (!isGameStart)
                return;

            if (storageBox != null)
                storageBox.LatedUpdate();

            //工具箱Y轴持续移动
            LateUpdateStorageBoxMove();

            //工具箱X轴开关时移动
            LateUpdateStorageBoxCameraMove();

            //主场景X轴移动
            LateUpdateCameraMove();
        }

        /// <summary>
        /// Vertical motion of the box. In Follow, speed is the gap divided by 0.03 s: a 0.6 gap
        /// gives 20 units/s, which at a 0.0167 s frame moves about 0.33. A step that overshoots
        /// snaps to the target and stops. Elastic eases with Lerp at deltaTime*5, about 8% of the
        /// gap per 60 fps frame, and snaps once the gap is 0.005 or less.
        /// </summary>
        private void LateUpdateStorageBoxMove()
        {
            if (sbMoveType != StorageBoxMoveType.Static)
            {
                if (sbMoveType == StorageBoxMoveType.Follow)
                {
                    if (storageBox.GetBoxY() > targetSBY)
                    {
                        sbMoveV = -Mathf.Abs(storageBox.GetBoxY() - targetSBY) / 0.03f;
                    }
                    else if (storageBox.GetBoxY() < targetSBY)
                    {
                        sbMoveV = Mathf.Abs(storageBox.GetBoxY() - targetSBY) / 0.03f;
                    }
                    else
                    {
                        sbMoveV = 0;
                    }
                    storageBox.SetBoxY(storageBox.GetBoxY() + sbMoveV * Time.deltaTime);
                    if (sbMoveV > 0)
                    {
                        if (storageBox.GetBoxY() > targetSBY)
                        {
                            storageBox.SetBoxY(targetSBY);
                            sbMoveType = StorageBoxMoveType.Static;
                        }
                    }
                    else if (sbMoveV < 0)
                    {
                        if (storageBox.GetBoxY() < targetSBY)
                        {
                            storageBox.SetBoxY(targetSBY);
                            sbMoveType = StorageBoxMoveType.Static;
                        }
                    }

                    if (sbMoveV == 0 || storageBox.GetBoxY() == targetSBY)
                    {
                        sbMoveType = StorageBoxMoveType.Static;
                    }
                }
                else if (sbMoveType == StorageBoxMoveType.Elastic)
                {
                    if (Mathf.Abs(storageBox.GetBoxY() - targetSBY) > 0.005f)
                    {
                        storageBox.SetBoxY(Mathf.Lerp(storageBox.GetBoxY(), targetSBY, Time.deltaTime * 5));
                    }
                    else
                    {
                        storageBox.SetBoxY(targetSBY);
                        sbMoveType = StorageBoxMoveType.Static;
                    }
                }
            }
        }

        /// <summary>
        /// Slides the box open (difValX rising to 2) or closed (falling to 0) at sbMoveSpeed. The
        /// floor collider is enabled only once fully open, and the floor is hidden only once fully
        /// closed. The box's x is re-pinned to the camera on every moving frame.
        /// </summary>
        private void LateUpdateStorageBoxCameraMove()
        {
            if (sbCameraMoveType != StorageBoxCameraMoveType.Static)
            {
                if (sbCameraMoveType == StorageBoxCameraMoveType.MoveLeft)
                {
                    storageBox.difValX += sbMoveSpeed * Time.deltaTime;
                    if (storageBox.difValX >= sbOpenX)
                    {
                        storageBox.difValX = sbOpenX;
                        sbCameraMoveType = StorageBoxCameraMoveType.Static;

                        storageBox.SetFloorColliderEnabled(true);
                    }
                }
                else if (sbCameraMoveType == StorageBoxCameraMoveType.MoveRight)
                {
                    storageBox.difValX -= sbMoveSpeed * Time.deltaTime;
                    if (storageBox.difValX <= sbCloseX)
                    {
                        storageBox.difValX = sbCloseX;
                        sbCameraMoveType = StorageBoxCameraMoveType.Static;

                        storageBox.SetFloorVisible(false);
                    }
                }
                storageBox.SetPositionX(cameraManager.cameraTrans.position.x);
            }
        }

        /// <summary>
        /// Applies the current camera mode. Follow uses the same gap/0.03 speed and overshoot snap
        /// as the box, with the target already bounded by CalculateX. The fling mode shrinks speed
        /// by deltaTime*2 each frame, also drops it by 1 toward zero once below 14, and stops below
        /// 2; 30 at a 0.0167 s frame becomes about 29. Uniform moves at a constant speed set by
        /// edge dragging.
        /// </summary>
        private void LateUpdateCameraMove()
        {
            if (cameraMoveType != CameraMoveType.Static)
            {
                if (cameraMoveType == CameraMoveType.Follow)
                {
                    if (cameraManager.GetPosition().x > targetCameraX)
                    {
                        cameraMoveV = -Mathf.Abs(cameraManager.GetPosition().x - targetCameraX) / 0.03f;
                    }
                    else if (cameraManager.GetPosition().x < targetCameraX)
                    {
                        cameraMoveV = Mathf.Abs(cameraManager.GetPosition().x - targetCameraX) / 0.03f;
                    }
                    else
                    {
                        cameraMoveV = 0;
                    }
                    cameraManager.SetPositionX(cameraManager.GetPosition().x + cameraMoveV * Time.deltaTime);
                    if (cameraMoveV > 0)
                    {
                        if (cameraManager.GetPosition().x > targetCameraX)
                        {
                            cameraManager.SetPositionX(targetCameraX);
                            cameraMoveType = CameraMoveType.Static;
                        }
                    }
                    else if (cameraMoveV < 0)
                    {
                        if (cameraManager.GetPosition().x < targetCameraX)
                        {
                            cameraManager.SetPositionX(targetCameraX);
                            cameraMoveType = CameraMoveType.Static;
                        }
                    }
                    else if (cameraMoveV == 0 || cameraManager.GetPosition().x == targetCameraX)
                    {
                        cameraMoveType = CameraMoveType.Static;
                    }
                }
                else if (cameraMoveType == CameraMoveType.Interia)
                {
                    cameraMoveV = cameraMoveV - cameraMoveV * Time.deltaTime * 2;
                    if (Mathf.Abs(cameraMoveV) < 14)
                    {
                        if (Mathf.Abs(cameraMoveV) < 2)
                        {
                            cameraMoveV = 0;
                            cameraMoveType = CameraMoveType.Static;
                            return;
                        }
                        else
                        {
                            //大于0往左边移动，小于0 往右边
                            cameraMoveV -= cameraMoveV > 0 ? 1 : -1;
                        }
                    }
                    cameraManager.SetPositionX(cameraManager.GetPosition().x + cameraMoveV * Time.deltaTime);
                }
                else if (cameraMoveType == CameraMoveType.Uniform)
                {
                    cameraManager.SetPositionX(cameraManager.GetPosition().x + cameraMoveV * Time.deltaTime);
                }
            }
        }

        /// <summary>
        /// Lets non-touch input drive the same path as a real finger. The type is a
        /// TouchEvent.TouchEvt value cast to int; any other value is ignored.
        /// </summary>
        public void SimulateTouch(int type, Vector2 position)
        {
            if (type == (int)TouchEvent.TouchEvt.TOUCH_DOWN)
            {
                TouchDown(NewTouch(TouchPhase.Began, position));
            }
            else if (type == (int)TouchEvent.TouchEvt.TOUCH_MOVE)
            {
                TouchMove(NewTouch(TouchPhase.Moved, position));
            }
            else if (type == (int)TouchEvent.TouchEvt.TOUCH_UP)
            {
                TouchUp(NewTouch(TouchPhase.Ended, position));
            }
        }

        /// <summary>
        /// Builds a synthetic Touch with finger id 0, so all mouse input shares touch slot 0. The z
        /// of the position is dropped.
        /// </summary>
        private Touch NewTouch(TouchPhase phase, Vector3 pos)
        {
            Touch t = new Touch();
            t.fingerId = 0;
            t.phase = phase;
            t.position = pos;
            return t;
        }

        /// <summary>
        /// Begins a touch. When the camera or box owner is set, it first checks Input.touches,
        /// excluding this finger, for the owning finger and clears any owner that is no longer
        /// held. On desktop Input.touches is empty, so a held owner is cleared on each press. The
        /// finger's record is then reset with its UI hit, world position and screen position.
        /// </summary>
        private void TouchDown(Touch touch)
        {
            if (touch.fingerId > 11)
                return;

            if (clrCameraTouchId >= 0 || clrStorageBoxTouchId >= 0)
            {
                isClrCameraTouchExist = false;
                isClrStorageBoxTouchExist = false;
                for (int i = 0; i < Input.touches.Length; i++)
                {
                    if (Input.touches[i].fingerId != touch.fingerId)
                    {
                        if (Input.touches[i].fingerId == clrCameraTouchId)
                        {
                            isClrCameraTouchExist = true;
                        }

                        if (Input.touches[i].fingerId == clrStorageBoxTouchId)
                        {
                            isClrStorageBoxTouchExist = true;
                        }
                    }
                }

                if (!isClrCameraTouchExist)
                {
                    clrCameraTouchId = -1;
                }

                if (!isClrStorageBoxTouchExist)
                {
                    clrStorageBoxTouchId = -1;
                }
            }

            TouchEventData touchEvtData = touchEvtDatas[touch.fingerId];
            touchEvtData.Init(uiManager.IsPointerOverUI(touch.position));
            touchEvtData.curPos = cameraManager.camera.ScreenToWorldPoint(touch.position);
            touchEvtData.lastTouchPos = touch.position;

            // A touch that starts on UI is ignored for the rest of its life. Otherwise, box
            // buttons take priority, and only when none was hit does item picking run.
            if (canPlay)
            {
                if (touchEvtData.isClickUI)
                    return;

                // ======工具检测======
                if (TouchDownStorageBoxCheck(touch, touchEvtData)) return;

                // ======物件检测======
                TouchDownItemCheck(touch, touchEvtData);
            }
            else
            {
                CheckTouchClrCamera(touchEvtData);
            }
        }

        /// <summary>
        /// Point test at the touch: a raycast with zero direction hits whatever collider contains
        /// the point, limited by the layer mask. Close, Open and BtnLock are the box's buttons; a
        /// hit on one returns true and ends TouchDown. Otherwise a second mask detects the box
        /// area, which only sets inSBArea and still returns false, so item picking runs next.
        /// </summary>
        private bool TouchDownStorageBoxCheck(Touch touch, TouchEventData touchEvtData)
        {
            hit = Physics2D.Raycast(touchEvtData.curPos, Vector2.zero, 15, 16384);
            if (hit.collider != null)
            {
                if (hit.collider.gameObject.name.Equals("Close"))
                {
                    touchEvtData.isClickSBBtn = true;
                    sbCameraMoveType = StorageBoxCameraMoveType.MoveRight;
                    storageBox.SetFloorColliderEnabled(false);
                    storageBox.IsOpen(false);
                    isSBOpen = false;
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);
                    return true;
                }
                else if (hit.collider.gameObject.name.Equals("Open"))
                {
                    touchEvtData.isClickSBBtn = true;
                    sbCameraMoveType = StorageBoxCameraMoveType.MoveLeft;
                    storageBox.SetFloorVisible(true);
                    storageBox.IsOpen(true);
                    isSBOpen = true;
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);
                    return true;
                }
                if (hit.collider.gameObject.name.Equals("BtnLock"))
                {
                    touchEvtData.isClickSBBtn = true;
                    Singleton<AudioManager>.Instance.PlaySound("sound_btn_1", 0);
                    clr.OCPurchaseView(true, true);
                    return true;
                }
            }

            hit = Physics2D.Raycast(touchEvtData.curPos, Vector2.zero, 15, 8192);
            if (hit.collider != null)
            {
                touchEvtData.inSBArea = true;
                return false;
            }

            return false;
        }

        /// <summary>
        /// Picks the item under the touch from every hit on the item mask; each collider's parent
        /// is expected to carry the BaseItem. The first hit that accepts touch wins, except that
        /// non-character box items are passed over. If none accepts touch, the first one that
        /// refused still receives the touch.
        /// </summary>
        private void TouchDownItemCheck(Touch touch, TouchEventData touchEvtData)
        {
            hits = Physics2D.RaycastAll(touchEvtData.curPos, Vector2.zero, 15, 512);
            BaseItem toucheItem = null;
            List<BaseItem> noTouchItems = new List<BaseItem>();
            for (int i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                if (hit.collider != null)
                {
                    toucheItem = hit.collider.transform.parent.GetComponent<BaseItem>();
                    if (toucheItem.CanTouch())
                    {
                        if (toucheItem.archiveData.layer == (int)ItemLayerType.GROUND_BIG
                            && toucheItem.itemData.scriptType != ItemScriptTypeConst.CHARACTER)
                        {
                            toucheItem = null;
                            continue;
                        }
                        break;
                    }
                    else
                    {
                        noTouchItems.Add(toucheItem);
                        toucheItem = null;
                    }
                }
            }

            if (toucheItem == null)
            {
                for (int i = 0; i < noTouchItems.Count; i++)
                {
                    if (noTouchItems[i] != null)
                    {
                        toucheItem = noTouchItems[i];
                        break;
                    }
                }
            }

            noTouchItems.Clear();

            // Box and scene stay exclusive. A non-character box item is never picked, and a touch
            // starting inside the box area cannot pick a scene item. While the box is locked, no
            // box item is picked.
            if (toucheItem != null)
            {
                // 处理收纳盒与场景层级物件的互斥交互
                if ((toucheItem.archiveData.layer == (int)ItemLayerType.GROUND_BIG && toucheItem.itemData.scriptType != ItemScriptTypeConst.CHARACTER)
                    || (touchEvtData.inSBArea && toucheItem.archiveData.layer != (int)ItemLayerType.GROUND_BIG))
                {
                    toucheItem = null;
                }

                if (toucheItem != null)
                {
                    if (isLock && toucheItem.archiveData.layer == (int)ItemLayerType.GROUND_BIG)
                    {
                        toucheItem = null;
                    }
                    else
                    {
                        toucheItem.TouchDown(touchEvtData);
                        touchEvtData.selectItem = toucheItem;
                    }
                }
            }

            // A touch inside the box area takes over box scrolling if no other finger has it,
            // starting from the box's current y. A touch anywhere else may take the camera
            // instead.
            if (touchEvtData.inSBArea)
            {
                if (clrStorageBoxTouchId < 0 || clrStorageBoxTouchId == touchEvtData.fingerId)
                {
                    clrStorageBoxTouchId = touch.fingerId;
                    targetSBY = storageBox.GetBoxY();
                }
            }
            else
            {
                CheckTouchClrCamera(touchEvtData);
            }
        }

        /// <summary>
        /// Grants camera dragging when CheckTouchCanClrCamera allows it and no other finger owns
        /// the camera. The target starts at the current x, so Follow does not jump before the first
        /// move.
        /// </summary>
        private void CheckTouchClrCamera(TouchEventData touchEvtData)
        {
            if (CheckTouchCanClrCamera(touchEvtData))
            {
                if (clrCameraTouchId < 0 || clrCameraTouchId == touchEvtData.fingerId)
                {
                    touchEvtData.canClrCameraMove = true;
                    clrCameraTouchId = touch.fingerId;
                    targetCameraX = cameraManager.GetPosition().x;
                    cameraMoveType = CameraMoveType.Follow;
                }
            }
            else
            {
                touchEvtData.canClrCameraMove = false;
            }
        }

        /// <summary>
        /// Refreshes the finger's world position. The screen position in lastTouchPos is updated
        /// only by the steps that consume the delta. When play is blocked, only the item and camera
        /// step runs, without box scrolling.
        /// </summary>
        private void TouchMove(Touch touch)
        {
            if (touch.fingerId > 11)
                return;

            TouchEventData touchEvtData = touchEvtDatas[touch.fingerId];
            // 所有触屏对应的摄像机坐标点
            touchEvtData.curPos = cameraManager.camera.ScreenToWorldPoint(touch.position);

            if (canPlay)
            {
                if (touchEvtData.isClickUI)
                    return;

                // ======工具做触摸移动检测======
                TouchMoveStorageBoxCheck(touch, touchEvtData);

                // ======物件做触摸移动检测======
                TouchMoveItemCheck(touch, touchEvtData);
            }
            else
            {
                TouchMoveItemCheck(touch, touchEvtData);
            }
        }

        /// <summary>
        /// Only the finger that owns box scrolling moves it. The screen delta in y is scaled by
        /// world units per pixel, so a 50 px move at 0.01 adds 0.5 before CalBoxMoveY adjusts it.
        /// </summary>
        private void TouchMoveStorageBoxCheck(Touch touch, TouchEventData touchEventData)
        {
            if (clrStorageBoxTouchId == touch.fingerId)
            {
                targetSBY = storageBox.CalBoxMoveY(targetSBY + (touch.position.y - touchEventData.lastTouchPos.y) * cameraManager.pixelWSize);
                sbMoveType = StorageBoxMoveType.Follow;
                touchEventData.lastTouchPos = touch.position;
            }
        }

        /// <summary>
        /// Handles a dragged item and camera dragging. An item picked inside the box leaves it once
        /// the finger is outside the box area or over the collider named Floor. It is then moved to
        /// scene layer 0, dropped from the box's list and box scrolling is released.
        /// </summary>
        private void TouchMoveItemCheck(Touch touch, TouchEventData touchEvtData)
        {
            if (touchEvtData.selectItem != null)
            {
                if (touchEvtData.inSBArea)
                {
                    hit = Physics2D.Raycast(touchEvtData.curPos, Vector2.zero, 15, 8192);
                    if (hit.collider == null || (hit.collider.transform.name.Equals("Floor")))
                    {
                        touchEvtData.inSBArea = false;
                        AttachItemToLayer(touchEvtData.selectItem, 0);
                        storageBox.RemoveItem(touchEvtData.selectItem, true);
                        ReleaseClrStorageBoxTouch(touch.fingerId);
                    }
                }
                else
                {
                    // Dragging a draggable item near an edge scrolls the camera at constant speed.
                    // On a 1000 px screen, x=100 gives (100-200)/25 = -4 units/s to the left. The
                    // right edge uses the distance from the right side, so x=950 gives (200-50)/25
                    // = 6, and it is off while the box is open. Between the edges camera control
                    // is released and motion stops.
                    touchEvtData.selectItem.TouchMove(touchEvtData);

                    if (touchEvtData.selectItem.itemData.canDrag)
                    {
                        if (clrCameraTouchId < 0 || clrCameraTouchId == touch.fingerId)
                        {
                            //如果超出左边界最接近左边界
                            if (touch.position.x <= cameraMoveMinArea)
                            {
                                cameraMoveV = (touch.position.x - cameraMoveMinArea) / 25;//越接近0最后速度越大
                                UniformMoveCamera(touch.fingerId);
                            }
                            else
                            {
                                // 箱子开启时，不活络场景！
                                if (isSBOpen == false && touch.position.x >= cameraMoveMaxArea)
                                {
                                    cameraMoveV = (cameraMoveMinArea - (Screen.width - touch.position.x)) / 25;//越接近0最后速度越大
                                    UniformMoveCamera(touch.fingerId);
                                }
                                else
                                {
                                    clrCameraTouchId = -1;
                                    cameraMoveType = CameraMoveType.Static;
                                }
                            }
                        }
                    }
                }
            }

            #region 移动检测
            // Dragging right moves the camera left: the x delta is scaled to world units,
            // subtracted from the target and bounded by CalculateX.
            if (touchEvtData.canClrCameraMove == true)
            {
                targetCameraX = cameraManager.CalculateX(targetCameraX - (touch.position.x - touchEvtData.lastTouchPos.x)
                    * cameraManager.pixelWSize);
                cameraMoveType = CameraMoveType.Follow;
                touchEvtData.lastTouchPos = touch.position;
            }
            #endregion
        }

        private void UniformMoveCamera(int fingerId)
        {
            clrCameraTouchId = fingerId;
            cameraMoveType = CameraMoveType.Uniform;
        }

        /// <summary>
        /// The camera may follow a finger only if the touch is outside the box and not on a box
        /// button. On top of that, either no item is selected, or the selected item is neither
        /// draggable nor marked lockCamera.
        /// </summary>
        private bool CheckTouchCanClrCamera(TouchEventData touchEventData)
        {
            if (touchEventData.inSBArea == false && touchEventData.isClickSBBtn == false)
            {
                if (touchEventData.selectItem == null)
                    return true;

                ItemData itemData = touchEventData.selectItem.itemData;
                if (itemData.canDrag == false && itemData.lockCamera == false)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Ends a touch. A touch that began on UI is ignored when play is allowed; otherwise box
        /// scrolling is released before the item and camera release.
        /// </summary>
        private void TouchUp(Touch touch)
        {
            if (touch.fingerId > 11)
                return;

            TouchEventData touchEvtData = touchEvtDatas[touch.fingerId];

            touchEvtData.curPos = cameraManager.camera.ScreenToWorldPoint(touch.position);

            if (canPlay)
            {
                if (touchEvtData.isClickUI)
                    return;

                // ======箱子======
                TouchUpStorageBoxCheck(touch, touchEvtData);

                // ======物件======
                TouchUpItemCheck(touch, touchEvtData);
            }
            else
            {
                TouchUpItemCheck(touch, touchEvtData);
            }
        }

        private void TouchUpStorageBoxCheck(Touch touch, TouchEventData touchEventData)
        {
            ReleaseClrStorageBoxTouch(touch.fingerId);
        }

        /// <summary>
        /// Releases box scrolling if this finger owned it. The target is then replaced by a resting
        /// y from CalBoxStaticY and eased there in Elastic mode.
        /// </summary>
        private void ReleaseClrStorageBoxTouch(int figureId)
        {
            if (clrStorageBoxTouchId == figureId)
            {
                clrStorageBoxTouchId = -1;
                targetSBY = storageBox.CalBoxStaticY(targetSBY);

                sbMoveType = StorageBoxMoveType.Elastic;
            }
        }

        /// <summary>
        /// Releases the camera if this finger owned it. For a drag, the speed left by the last
        /// Follow frame decides: above 15 (a gap over 0.45 units) becomes a fling, otherwise a
        /// final Follow applies the last delta. Edge-scroll ownership stops the camera.
        /// </summary>
        private void TouchUpItemCheck(Touch touch, TouchEventData touchEvtData)
        {
            #region Camera处理
            if (clrCameraTouchId == touchEvtData.fingerId)
            {
                clrCameraTouchId = -1;

                if (touchEvtData.canClrCameraMove)
                {
                    if (Mathf.Abs(cameraMoveV) > 15)
                    {
                        cameraMoveType = CameraMoveType.Interia;
                    }
                    else
                    {
                        targetCameraX = cameraManager.CalculateX(targetCameraX - (touch.position.x - touchEvtData.lastTouchPos.x) * cameraManager.pixelWSize);
                        cameraMoveType = CameraMoveType.Follow;
                    }
                }
                else
                {
                    cameraMoveType = CameraMoveType.Static;
                }
            }
            #endregion

            // A non-draggable item released over itself also gets TouchUpOnSameItem, before the
            // general TouchUp. An item on a layer other than the box's, when the touch is still
            // marked in the box area, is dropped from the box's list. The finger's selection is
            // cleared either way.
            if (touchEvtData.selectItem != null)
            {
                if (!touchEvtData.selectItem.itemData.canDrag)
                {
                    hit = Physics2D.Raycast(touchEvtData.curPos, Vector2.zero, 15, 512);
                    if (hit.collider != null)
                    {
                        BaseItem toucheItem = hit.collider.transform.parent.GetComponent<BaseItem>();
                        if (toucheItem == touchEvtData.selectItem)
                        {
                            toucheItem.TouchUpOnSameItem(touchEvtData);
                        }
                    }
                }

                touchEvtData.selectItem.TouchUp(touchEvtData);
                if (touchEvtData.inSBArea && touchEvtData.selectItem.archiveData.layer != (int)ItemLayerType.GROUND_BIG)
                {
                    storageBox.RemoveItem(touchEvtData.selectItem, true);
                }
                touchEvtData.selectItem = null;
            }
        }

        /// <summary>
        /// The brush with this id is raised and the rest go to Default. The paint board takes the
        /// chosen brush's colour, or a default Color32 if no brush matches.
        /// </summary>
        public void ChangeBrush(string id)
        {
            List<BaseItem> brushes = GetItemsByScriptType(ItemScriptTypeConst.BRUSH);
            Color32 paintColor = new Color32();
            for (var i = 0; i < brushes.Count; i++)
            {
                BrushItem brush = (BrushItem)brushes[i];
                if (brush.archiveData.itemData.id.Equals(id))
                {
                    brush.SetState(BrushItem.State.Up);
                    paintColor = brush.paintColor;
                }
                else
                {
                    brush.SetState(BrushItem.State.Default);
                }
            }
            var board = GetItemByScriptType(ItemScriptTypeConst.PAINT_BOARD);

            if (board != null)
            {
                ((PaintBoardItem)board).paintColor = paintColor;
            }
        }

        /// <summary>
        /// Stores the sun fraction and relights the scene; a value of 1 or more also hides the
        /// stars.
        /// </summary>
        public void ChangeSunLight(float percent)
        {
            sunPercent = percent;
            ResetLight();
            if (percent >= 1)
            {
                if (star != null)
                    star.SetStarVisible(false);
            }
        }

        /// <summary>
        /// Opening the same lamp index twice has no effect, so its light is never counted twice.
        /// </summary>
        public void OpenLamp(uint index, float val)
        {
            if (!openLamps.ContainsKey(index))
            {
                openLamps.Add(index, val);
                ChangeLight(val);
            }
        }

        public void CloseLamp(uint index)
        {
            if (openLamps.ContainsKey(index))
            {
                // Subtracts the amount stored when the lamp opened, then forgets the lamp; an
                // unknown index is ignored.
                ChangeLight(-openLamps[index]);
                openLamps.Remove(index);
            }
        }

        public void ChangeLight(float val)
        {
            lampLight += val;
            ResetLight();
        }

        /// <summary>
        /// Intensity is basic light plus sun light times the sun fraction plus all lamp light. With
        /// basic 0.3, sun 0.7, fraction 0.5 and lamps 0.2 the result is 0.3 + 0.35 + 0.2 = 0.85.
        /// </summary>
        public void ResetLight()
        {
            light.intensity = mapData.basicLight + mapData.sunLight * sunPercent + lampLight;
        }

        public void ChangeSunState(bool isSun)
        {
            SetSunMoonEnviroment(isSun);
        }

        /// <summary>
        /// Only the night case acts, showing freshly initialised stars. Stars are hidden through
        /// ChangeSunLight instead.
        /// </summary>
        private void SetSunMoonEnviroment(bool isSun)
        {
            if (!isSun)
            {
                if (star != null)
                {
                    star.InitStars();
                    star.SetStarVisible(true);
                }
            }
        }

        /// <summary>
        /// Keeps the box under the camera and passes the camera's fraction to the map to update its
        /// layer positions.
        /// </summary>
        public void OnCameraChange(float percent)
        {
            if (storageBox != null)
            {
                storageBox.SetPositionX(cameraManager.cameraTrans.position.x);
            }

            if (map != null)
            {
                map.UpdateLayerPosition(percent);
            }
        }

        public void StopGame()
        {
            isGameStart = false;
        }

        /// <summary>
        /// Returns 0 when no map exists, for example after ClearScene.
        /// </summary>
        public int GetMapId()
        {
            if (map != null)
            {
                return map.mapId;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Sends TouchUp for every current touch whatever its phase, so owned camera, box and item
        /// interactions end. Mouse input is not covered.
        /// </summary>
        public void ReleaseAllTouch()
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                touch = Input.GetTouch(i);
                TouchUp(touch);
            }
        }

        /// <summary>
        /// Saves nothing before loading has finished or when the scene holds no items, so a
        /// half-built or empty scene is not written over the archive.
        /// </summary>
        public void SaveMapArchive()
        {
            if (isGameStart && items.Count > 0)
            {
                model.SaveArchiveData(map.mapId, items, cameraManager.GetPosition().x, model.maxItemIndex);
            }
        }

        public BaseItem GetItem(uint index)
        {
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.archiveData.index == index)
                {
                    return item;
                }
            }

            return null;
        }

        public BaseItem GetItemById(string itemId)
        {
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.itemData.id.Equals(itemId))
                {
                    return item;
                }
            }

            return null;
        }

        /// <summary>
        /// Matches on the configured layer in itemData, not the current layer in archiveData.
        /// </summary>
        public BaseItem GetItemByIdAndLayer(string itemId, int layer)
        {
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.itemData.id.Equals(itemId) && item.itemData.layer == layer)
                {
                    return item;
                }
            }

            return null;
        }

        public List<BaseItem> GetItemByType(int type)
        {
            List<BaseItem> list = new List<BaseItem>();
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.itemData.type == type)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        public BaseItem GetItemByScriptType(int type)
        {
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.itemData.scriptType == type)
                {
                    return item;
                }
            }

            return null;
        }

        public List<BaseItem> GetItemsByScriptType(int type)
        {
            List<BaseItem> list = new List<BaseItem>();
            for (int i = 0; i < items.Count; i++)
            {
                BaseItem item = items[i];
                if (item.itemData.scriptType == type)
                {
                    list.Add(item);
                }
            }

            return list;
        }

        public void AddItem(BaseItem item)
        {
            items.Add(item);
        }

        public bool RemoveItemByIndex(uint index, bool removeRelationship)
        {
            BaseItem item = GetItem(index);
            return RemoveItem(item, removeRelationship);
        }

        /// <summary>
        /// Removes an item and destroys its object; it returns false only for null. With
        /// removeRelationship, the item's attached children are removed recursively. Links to the
        /// item that created it and to items it created are undone, but created items stay in the
        /// scene. A link whose other side is missing is reported to the model with its index.
        /// </summary>
        public bool RemoveItem(BaseItem item, bool removeRelationship)
        {
            if (item != null)
            {
                if (removeRelationship)
                {
                    for (int i = 0; i < item.childItems.Count; i++)
                    {
                        RemoveItem(item.childItems[i], removeRelationship);
                    }
                    if (item.archiveData.createParentIndex > 0)
                    {
                        BaseItem parentItem = GetItem(item.archiveData.createParentIndex);
                        if (parentItem != null)
                        {
                            parentItem.RemoveCreateItem(item);
                        }
                        else
                        {
                            model.CheckRedundantData(map.mapId, item.archiveData.createParentIndex, RedundantData.DataType.CreateIndex, item.archiveData.index);
                        }
                    }
                    for (int i = 0; i < item.archiveData.createIndexs.Count; i++)
                    {
                        BaseItem childItem = GetItem(item.archiveData.createIndexs[i]);
                        if (childItem != null)
                        {
                            item.RemoveCreateItem(childItem);
                        }
                        else
                        {
                            model.CheckRedundantData(map.mapId, item.archiveData.createIndexs[i], RedundantData.DataType.CreateParentIndex, item.archiveData.index);
                        }
                    }
                }
                items.Remove(item);
                item.DestroySelf();
                return true;
            }
            return false;
        }

        public void CanTouch(bool val)
        {
            canTouch = val;
        }

        /// <summary>
        /// Tears the scene down: audio, every item object, the map and the box. Map and box are set
        /// to null, so the next InitMap builds new ones and waits for the box again. The state
        /// reset and the prefab pool clear come last.
        /// </summary>
        public void ClearScene()
        {
            audioManager.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null)
                    GameObject.Destroy(items[i].gameObject);
            }
            items.Clear();
            if (map != null)
            {
                map.ClearMap();
                map = null;
            }

            if (storageBox != null)
            {
                storageBox.Clear();
                storageBox = null;
            }

            InitData();

            Singleton<GamePoolManager>.Instance.ClearPerfabPool();
        }

        /// <summary>
        /// Camera motion modes applied by LateUpdateCameraMove.
        /// </summary>
        public enum CameraMoveType
        {
            Static,
            Interia,
            Uniform,
            Follow
        }

        /// <summary>
        /// Direction of the box's open/close slide; MoveLeft opens it and MoveRight closes it.
        /// </summary>
        public enum StorageBoxCameraMoveType
        {
            Static,
            MoveRight,
            MoveLeft
        }

        /// <summary>
        /// Vertical box scroll modes: chase the finger or ease to the resting position.
        /// </summary>
        public enum StorageBoxMoveType
        {
            Static,
            Follow,
            Elastic
        }
    }
}
