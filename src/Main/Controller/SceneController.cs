/*
 * Chooses which screen is shown. It owns one current view and, for a floor, has the shared Scene
 * load that floor's map. The constructor loads the archive into SceneModel, links the Scene back
 * to this controller, binds four global events and opens the title screen. Every switch goes
 * through ChangeScene, which first has LeaveScene tear down the old view and, when a floor is
 * left, save and clear it. The purchase view lives beside the current view and is opened and
 * closed on its own.
 */
using Game.Core;
using Game.Main.Model;
using Game.Main.View;
using UnityEngine.EventSystems;

namespace Game.Main.Controller
{
    /// <summary>
    /// The screen flow: title, hospital map and the six floors; the purchase view, the progress
    /// reset and the lock mask.
    /// </summary>
    public class SceneController
    {
        /// <summary>
        /// Holds the type last passed to ChangeScene. It starts at the enum default 0, which is no
        /// member, so the first LeaveScene saves nothing.
        /// </summary>
        private SceneType curSceneType;
        private BaseView curView;
        private PurchaseView purchaseView;
        private Scene scene;
        private SceneModel model;

        public SceneController()
        {
            model = Singleton<SceneModel>.Instance;
            model.LoadArchiveData();
            scene = Singleton<Scene>.Instance;
            scene.SetController(this);
            // Items reach the controller only through these global events. Each handler unboxes
            // evt.Parameters, so a sender must pass the exact type that handler casts to.
            GlobalEventSystem.Bind("game.change_scene_by_ambulance", OnChangeSceneByAmbulance);
            GlobalEventSystem.Bind("game.can_touch_ui", OnCanTouchUI);
            GlobalEventSystem.Bind("game.can_touch_scene", OnCanTouchScene);
            GlobalEventSystem.Bind("game.remove_item", OnRemoveItem);
            ChangeScene(SceneType.MAIN_VIEW);
        }

        public void ChangeScene(SceneType type)
        {
            // This must run before curSceneType is overwritten, because LeaveScene checks the old
            // type to decide whether to save. For example, SCENE_3 to MAP_VIEW saves floor 3,
            // while MAP_VIEW to SCENE_3 saves nothing.
            LeaveScene();
            curSceneType = type;
            if (type == SceneType.MAIN_VIEW)
            {
                curView = new MainView(this);
            }
            else if (type == SceneType.MAP_VIEW)
            {
                curView = new MapView(this);
            }
            else
            {
                // A floor: its HUD and its map. Touch stays off until OnSceneInitComplete.
                SetUITouch(false);
                curView = new SceneView(this);
                // Every config whose id equals the floor number is initialised; if none matches,
                // no map is set up.
                for (int i = 0; i < model.mapConfig.Length; i++)
                {
                    if (model.mapConfig[i].id == (int)type)
                        scene.InitMap(model.mapConfig[i]);
                }
            }
            curView.Open();
        }

        private void LeaveScene()
        {
            if (curView != null)
            {
                curView.Destroy();
                curView = null;
            }
            // MAIN_VIEW is -2 and MAP_VIEW is -1, so only floors 1-6 pass this test.
            if (curSceneType >= SceneType.SCENE_1)
            {
                // Saving comes before StopGame and ClearScene, while the floor's items still
                // exist.
                scene.SaveMapArchive();
                scene.StopGame();
                scene.ClearScene();
            }
        }

        public void Update()
        {
            scene.Update();
        }

        public void LateUpdate()
        {
            scene.LateUpdate();
        }

        public void ReleaseAllTouch()
        {
            scene.ReleaseAllTouch();
        }

        public void SaveSceneArchive()
        {
            scene.SaveMapArchive();
        }

        public void OnSceneInitComplete(BaseEvent evt)
        {
            scene.CanTouch(true);
            SetUITouch(true);
        }

        public void SetLockMaskActive(bool val)
        {
            // Only a floor's HUD has a lock mask; on the title or map screen this does nothing.
            SceneView view = curView as SceneView;
            if (view != null)
            {
                view.SetLockMaskActive(val);
            }
        }

        /// <summary>
        /// Opens or closes the purchase view; isCheckAge starts it at the year-of-birth gate.
        /// </summary>
        public void OCPurchaseView(bool isOpen, bool isCheckAge)
        {
            // Opening while already open, or closing while closed, is ignored; a second open keeps
            // the first view's isCheckAge.
            if (isOpen && purchaseView == null)
            {
                purchaseView = new PurchaseView(this, isCheckAge);
                purchaseView.Open();
            }
            else if (!isOpen && purchaseView != null)
            {
                purchaseView.Destroy();
                purchaseView = null;
            }
        }

        public void ClearArchive()
        {
            model.ResetArchiveData();
        }

        private void SetUITouch(bool val)
        {
            EventSystem.current.enabled = val;
        }

        private void OnChangeSceneByAmbulance(BaseEvent evt)
        {
            // ChangeScene saves the floor it leaves.
            model.isAmbulanceTransfer = true;
            // The flag is set first, so it is already true while ChangeScene initialises the new
            // map. Parameters must be a boxed int; (int) on any other boxed type throws
            // InvalidCastException.
            ChangeScene((SceneType)(int)evt.Parameters);
        }

        private void OnCanTouchUI(BaseEvent evt)
        {
            SetUITouch((bool)evt.Parameters);
        }

        private void OnCanTouchScene(BaseEvent evt)
        {
            scene.CanTouch((bool)evt.Parameters);
        }

        private void OnRemoveItem(BaseEvent evt)
        {
            // Parameters must be a boxed uint item index; a boxed int throws InvalidCastException
            // when unboxed.
            scene.RemoveItemByIndex((uint)evt.Parameters, true);
        }
    }
}
