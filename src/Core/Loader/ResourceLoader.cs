using Game.Core;
using Game.Main.Event;
using Game.Manager;

namespace Game.Core.Loader
{
    /// <summary>
    /// Loads one asset from an asset bundle and fires LOAD_COMPLETE on a later frame, with the
    /// loader as sender. A queued loader waits for Client.Update to begin it under its budget.
    /// The loader keeps its own reference to the asset, so it outlives the bundle.
    /// </summary>
    public class ResourceLoader : EventObject
    {
        public string path;
        public string assetName;
        public UnityEngine.Object resource;

        private bool isQueued;
        private bool isBegin;
        private bool isDestroyed;

        public ResourceLoader(string path, string assetName, bool isQueued) : base("ResourceLoader")
        {
            this.path = path;
            this.assetName = assetName;
            this.isQueued = isQueued;
        }

        public void Load()
        {
            if (isQueued)
            {
                Client.Instance.AddResourceLoaderLoader(this);
            }
            else
            {
                BeginLoad();
            }
        }

        public void BeginLoad()
        {
            // A loader destroyed while it waited in the queue never begins.
            if (isDestroyed || isBegin)
                return;
            isBegin = true;
            Singleton<AssetBundleManager>.Instance.LoadAsset(this);
        }

        /// <summary>
        /// Called by AssetBundleManager when the asset is ready.
        /// </summary>
        public void OnLoaded(UnityEngine.Object asset)
        {
            if (isDestroyed)
                return;
            resource = asset;
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        public override void Destroy()
        {
            if (isDestroyed)
                return;
            isDestroyed = true;
            if (isBegin)
            {
                Singleton<AssetBundleManager>.Instance.ReleaseBundle(path);
            }
            resource = null;
            base.Destroy();
        }
    }
}
