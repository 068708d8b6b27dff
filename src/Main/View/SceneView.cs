using Game.Core;
using Game.Main.Controller;
using Game.Manager;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Main.View
{
    /// <summary>
    /// The floor's HUD: a back button to the map, and the lock mask of a locked floor.
    /// </summary>
    public class SceneView : BaseView
    {
        private SceneController clr;
        private GameObject lockMask;
        private bool isLockMaskActive;

        public SceneView(SceneController clr) : base("prefabs/ui/scene/sceneview", Singleton<UIManager>.Instance.uiLayer)
        {
            viewName = "SceneView";
            this.clr = clr;
        }

        protected override void OnLoaded()
        {
            lockMask = GetChild("LockMask").gameObject;
            lockMask.SetActive(isLockMaskActive);
            UIEventSystem.Get(GetChild("BtnBack").gameObject).AddEventListener(EventTriggerType.PointerClick, delegate (BaseEventData evt)
            {
                Singleton<AudioManager>.Instance.PlaySound("sound_btn_1");
                clr.ChangeScene(SceneType.MAP_VIEW);
            });
        }

        // May come before the prefab has loaded; OnLoaded applies it then.
        public void SetLockMaskActive(bool val)
        {
            isLockMaskActive = val;
            if (lockMask != null)
            {
                lockMask.SetActive(val);
            }
        }
    }
}
