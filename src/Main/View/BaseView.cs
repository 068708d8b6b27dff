/*
 * Wraps one UI prefab that is loaded asynchronously and shown under a parent transform. The first
 * Open starts a ResourceLoader; on completion the prefab is instantiated, activated, registered
 * with UIManager and handed to the OnLoaded hook, and VIEW_OPEN fires. Later Opens just reactivate
 * it. Close either hides it or, when destroying, removes it from UIManager and releases the
 * instance.
 */
using Game.Core;
using Game.Core.Loader;
using Game.Main.Event;
using Game.Manager;
using System;
using UnityEngine;

namespace Game.Main.View
{
    public class BaseView : EventObject
    {
        public GameObject prefab;
        public Transform transform;

        protected Transform parent;
        protected string prefabPath;
        protected string viewName;
        protected bool isLoad;
        protected bool isInitComplete;
        public bool isHideScene;

        /// <summary>
        /// Without an explicit parent, the view is placed on UIManager's uiLayer.
        /// </summary>
        public BaseView(string prefabPath) : this(prefabPath, Singleton<UIManager>.Instance.uiLayer)
        {
        }

        public BaseView(string prefabPath, Transform parent)
        {
            this.prefabPath = prefabPath;
            this.parent = parent;
        }

        public virtual void Open()
        {
            if (prefab == null)
            {
                // Until the view is destroyed, a started load makes Open do nothing more.
                if (!isLoad)
                {
                    isLoad = true;
                    Load();
                }
            }
            else
            {
                ActiveView();
                Fire(new BaseEvent(ViewEvent.VIEW_OPEN));
            }
        }

        public virtual void Close(bool isDestroy = false)
        {
            // Destroy proceeds even when the view is hidden, or was never loaded.
            if (IsOpen || isDestroy)
            {
                if (isDestroy)
                {
                    Singleton<UIManager>.Instance.RemoveView(this);
                    UnityEngine.Object.Destroy(prefab);
                    prefab = null;
                    isLoad = false;
                    // Unloads assets left unused after the instance is gone.
                    Singleton<AssetBundleManager>.Instance.UnloadUnusedAssets(false);
                }
                else
                {
                    prefab.SetActive(false);
                }

                // UIManager is told of the close both when hiding and when destroying.
                Singleton<UIManager>.Instance.CloseView(this);
            }
        }

        public override void Destroy()
        {
            base.Destroy();
            Close(true);
        }

        public virtual void Load()
        {
            ResourceLoader resLoader = new ResourceLoader(prefabPath, viewName, false);
            resLoader.Bind(LoadEvent.LOAD_COMPLETE, OnLoadComplete);
            resLoader.Load();
        }

        private void OnLoadComplete(BaseEvent evt)
        {
            ResourceLoader loader = (ResourceLoader)evt.sender;
            // With no parent the resource is not instantiated, prefab stays null and isLoad stays
            // true, so later Open calls start no new load.
            if (parent != null)
            {
                prefab = UnityEngine.Object.Instantiate((GameObject)(loader.resource));
                transform = prefab.transform;
                transform.SetParent(parent, false);
                transform.name = viewName;
                ActiveView();
                OnLoaded();
                // Set after OnLoaded, so IsInitComplete is still false while a subclass runs its
                // hook.
                isInitComplete = true;
                Fire(new BaseEvent(ViewEvent.VIEW_OPEN));
            }
            // The loader is destroyed whether or not the prefab was instantiated.
            loader.Destroy();
        }

        protected virtual void ActiveView()
        {
            prefab.SetActive(true);
            Singleton<UIManager>.Instance.AddView(this);
        }

        public bool IsOpen
        {
            get
            {
                return prefab == null ? false : prefab.activeSelf;
            }
        }

        public bool IsInitComplete
        {
            get
            {
                // False after a destroy, because prefab is null, even though the flag itself is
                // not reset.
                return prefab == null ? false : isInitComplete;
            }
        }

        protected virtual void OnLoaded()
        {

        }

        public Transform GetChild(string name)
        {
            try
            {
                // Transform.Find returns null when no child matches. An exception, such as
                // transform being null before load, is logged and also gives null.
                return transform.Find(name);
            }
            catch (Exception e)
            {
                Trace.Log(e.Message);
                return null;
            }
        }
    }
}
