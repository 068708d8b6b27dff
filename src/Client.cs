/*
 * Boots the game from a Unity MonoBehaviour. Awake publishes the static Instance. Start then sets
 * the resolution, starts BuglyAgent, applies sleep and frame-rate settings, caches the manager
 * singletons and loads the language text. Startup continues through events: when asset bundle
 * loading completes, config init starts, and when config parsing completes, the SceneController is
 * created. Until that controller exists, Update, LateUpdate and focus handling skip all scene
 * work. Each Update also runs a periodic garbage collection and starts queued ResourceLoaders in
 * batches, capped by a platform limit minus what the asset bundle manager already has loading.
 */
using Game.Core;
using Game.Manager;
using Game.Main.Controller;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Loader;
using BasicScript;
using Game.Main.Event;
using System;

public class Client : MonoBehaviour
{
    private AssetBundleManager abManager;
    private AudioManager audioManager;
    private UIManager uiManager;
    private EffectManager effectManager;
    private ConfigManager configManager;
    private CameraManager cameraManager;
    private GamePoolManager prefabPoolManager;
    private PurchasingManager purchasingManager;
    private SaveManager saveManager;
    private DepthManager depthManager;

    //场景接口
    private SceneController sceneClr;

    /// <summary>
    /// Loaders waiting to start. Each Update calls BeginLoad on some of them, sets their slots to
    /// null, then removes the nulls.
    /// </summary>
    private List<ResourceLoader> loaders = new List<ResourceLoader>();

    /// <summary>
    /// Set in Awake, so it is assigned before the Start of any object in the loaded scene runs.
    /// </summary>
    public static Client Instance = null;

    public Client()
    {
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        InitResolution();
        InitBugly();
        Screen.sleepTimeout = 300;
        Application.targetFrameRate = 60;

        //管理类的初始化
        audioManager = AudioManager.Instance;
        uiManager = UIManager.Instance;
        effectManager = EffectManager.Instance;
        abManager = AssetBundleManager.Instance;
        cameraManager = CameraManager.Instance;
        saveManager = SaveManager.Instance;
        prefabPoolManager = GamePoolManager.Instance;
        depthManager = DepthManager.Instance;
        purchasingManager = PurchasingManager.Instance;

        //文本初始化
        Game.Const.TextConst.InitLanguage();

        // Bound before Init, so a completion event raised during Init itself is still handled.
        abManager.Bind(LoadEvent.LOAD_COMPLETE, OnABManagerInit);
        abManager.Init();
    }

    private void OnABManagerInit(BaseEvent evt)
    {
        // Unbinding first means a later LOAD_COMPLETE from the manager does not restart config
        // loading.
        abManager.UnBind(LoadEvent.LOAD_COMPLETE, OnABManagerInit);
        ConfigManager.Instance.Bind("game.parse_config", OnParseConfig);
        ConfigManager.Instance.Init();
    }

    private void OnParseConfig(BaseEvent evt)
    {
        // Unbinds so that a repeated parse event does not replace the SceneController.
        ConfigManager.Instance.UnBind("game.parse_config", OnParseConfig);
        InitController();
    }

    private void InitController()
    {
        sceneClr = new SceneController();
    }



    void Update()
    {
        //垃圾回收器
        if (Time.frameCount % 3000 == 0)
        {
            // Runs on frames whose count is a multiple of 3000. At the 60 fps target set in Init,
            // that is about every 50 seconds.
            GC.Collect();
        }
        //场景在一定的状态下，才会监听触摸
        if (sceneClr != null)
        {
            sceneClr.Update();
        }
        //加载中的处理
        if (loaders != null && loaders.Count > 0)
        {
            // Budget of new loads for this frame: 10 on iOS, 12 elsewhere, minus the bundle
            // manager's loadingResNum. Example: on Android with 7 loading the budget is 5, so with
            // 8 queued, indices 0 to 4 start and 3 wait. A result of 0 or less starts none.
            int maxLoadingNum;
            if (ClientConfig.PLATFORM == PlatformType.IOS)
            {
                maxLoadingNum = 10 - abManager.loadingResNum;
            }
            else
            {
                maxLoadingNum = 12 - abManager.loadingResNum;
            }

            //当前这帧是否有加载
            bool isLoad = false;
            //进度加载中
            for (int i = 0; i < loaders.Count; ++i)
            {
                // Only the first maxLoadingNum entries are taken, in queue order. Null entries in
                // that range use up budget without loading anything.
                if (maxLoadingNum > i)
                {
                    isLoad = true;
                    if (loaders[i] != null)
                    {
                        loaders[i].BeginLoad();
                    }
                    // Nulled rather than removed, so the indices in this loop stay valid. The
                    // sweep below drops them.
                    loaders[i] = null;
                }
                else
                {
                    break;
                }
            }

            if (isLoad)
            {
                //用于清空所有已经调用过的
                for (int i = loaders.Count - 1; i >= 0; --i)
                {
                    // Walks backwards so that RemoveAt does not shift entries still to be checked.
                    if (loaders[i] == null)
                    {
                        loaders.RemoveAt(i);
                    }
                }
            }
        }
    }
    public void LateUpdate()
    {
        if (sceneClr != null)
        {
            sceneClr.LateUpdate();
        }
    }

    private void InitBugly()
    {
        // Sets up BuglyAgent with an app id, then turns on its exception handler. This runs near
        // the start of Init, before the managers are fetched.
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }

    /// <summary>
    /// 初始化游戏输出分辨率
    /// </summary>
	private void InitResolution()
    {
        // Android only; other platforms keep the resolution they start with.
        if (ClientConfig.PLATFORM != PlatformType.ANDROID)
        {
            return;
        }
        int width = Screen.currentResolution.width;
        int height = Screen.currentResolution.height;
        int curWidth = 1280;
        int curHeight = 720;
        // Screens at or below 1280 wide or 720 high are left alone, so this method only ever
        // lowers the resolution.
        if (width <= curWidth || height <= curHeight)
        {
            return;
        }
        // Keeps the screen's aspect ratio. A wider screen keeps height 720 and grows in width; a
        // taller one keeps width 1280 and grows in height. Example: 3000x1500 (ratio 2.0) gives
        // 1440x720, 1600x1280 (ratio 1.25) gives 1280x1024, and an exact 16:9 screen gets
        // 1280x720.
        float targetRatio = (float)curWidth / (float)curHeight;
        float curRatio = (float)width / (float)height;
        if (targetRatio < curRatio)
        {
            curWidth = Mathf.CeilToInt(curHeight * curRatio);

        }
        else if (targetRatio > curRatio)
        {
            curHeight = Mathf.FloorToInt(curWidth / curRatio);
        }
        Screen.SetResolution(curWidth, curHeight, true);

    }


    /// <summary>
    /// Queues a loader. It starts in a later Update, once the per-frame budget reaches its
    /// position.
    /// </summary>
    public void AddResourceLoaderLoader(ResourceLoader loader)
    {
        loaders.Add(loader);
    }

    private void OnApplicationFocus(bool focus)
    {
        //保存
        if (sceneClr != null && focus == false)
        {
            // On focus loss, touches are released before the scene archive is saved. Nothing
            // happens before the SceneController exists.
            sceneClr.ReleaseAllTouch();
            sceneClr.SaveSceneArchive();
        }
    }

    void OnDestroy()
    {

    }
}
