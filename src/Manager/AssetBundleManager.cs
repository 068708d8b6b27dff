/*
 * Loads named assets out of bundle files under StreamingAssets and shares each opened bundle among
 * its loaders. LoadAsset opens a bundle file once per path, keeps it in bundles, raises its
 * quoteNum on repeat requests, and runs LoadAssetAsync as a coroutine on Client. That coroutine
 * waits for the bundle, loads the asset and hands it to the loader's OnLoaded. ReleaseBundle
 * lowers the count and disposes the bundle at zero, while ClearAssets drops every bundle whatever
 * its count.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Game.Const;
using Game.Core;
using Game.Core.Loader;
using Game.Main.Event;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Loads asset bundles from StreamingAssets, shared and counted through AssetBundleData, and
    /// keeps the character part library.
    /// </summary>
    public class AssetBundleManager : Singleton<AssetBundleManager>
    {
        private static readonly string CHARACTER_PATH = PathConst.MODEL + "character";

        /// <summary>
        /// Loads begun and not yet finished; Client.Update lowers its start budget by this.
        /// </summary>
        public int loadingResNum;
        /// <summary>
        /// Set once the character prefab has loaded; while it is non-null, LoadCharacterResources
        /// skips loading.
        /// </summary>
        public GameObject characterResource;

        /// <summary>
        /// Keyed by the loader's path, so loaders of different assets in one bundle file share one
        /// entry and one open bundle.
        /// </summary>
        private Dictionary<string, AssetBundleData> bundles = new Dictionary<string, AssetBundleData>();
        private ResourceLoader characterLoader;

        public override void Init()
        {
            // Bundles are plain folders beside the game, so nothing needs preparing.
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        public void LoadAsset(ResourceLoader loader)
        {
            // Raised before any wait, so the count includes requests still waiting for their
            // bundle file to open; LoadAssetAsync lowers it whether or not the asset is found.
            loadingResNum++;
            AssetBundleData data;
            if (bundles.TryGetValue(loader.path, out data))
            {
                // A repeat path does not open the file again; this extra count is what
                // ReleaseBundle later takes back.
                data.quoteNum++;
            }
            else
            {
                string file = Path.Combine(Application.streamingAssetsPath, loader.path);
                // The asynchronous open is stored at once, so a second request for the same path
                // made before it finishes waits on the same request.
                data = new AssetBundleData(AssetBundle.LoadFromFileAsync(file));
                bundles.Add(loader.path, data);
            }
            Client.Instance.StartCoroutine(LoadAssetAsync(data, loader));
        }

        private IEnumerator LoadAssetAsync(AssetBundleData data, ResourceLoader loader)
        {
            // Completion always comes on a later frame than the request.
            yield return null;
            // Polls once per frame; a request that is already done falls straight through.
            while (data.www != null && !data.www.isDone)
                yield return null;
            // Only the first waiter takes the bundle out of the request; later ones find it
            // already set.
            if (data.assetBundle == null && data.www != null)
                data.assetBundle = data.www.assetBundle;

            Object asset = null;
            if (data.assetBundle != null)
            {
                // The name is looked up in the shared bundle, so two loaders of one path may ask
                // for different assets.
                AssetBundleRequest request = data.assetBundle.LoadAssetAsync(loader.assetName);
                while (!request.isDone)
                    yield return null;
                // Overwritten by each load from this bundle, so it holds the latest asset loaded.
                data.request = request;
                data.resource = request.asset;
                asset = request.asset;
            }
            loadingResNum--;
            if (asset == null)
            {
                Debug.LogError("Asset " + loader.path + "/" + loader.assetName + " not found");
            }
            // Called even when the asset is null, so the loader hears back once for each
            // LoadAsset.
            loader.OnLoaded(asset);
        }

        public void ReleaseBundle(string path)
        {
            AssetBundleData data;
            if (bundles.TryGetValue(path, out data))
            {
                data.quoteNum--;
                // An unknown path does nothing; at zero or below the entry goes, and a later
                // LoadAsset on that path opens the file anew.
                if (data.quoteNum <= 0)
                {
                    data.Dispose();
                    bundles.Remove(path);
                }
            }
        }

        /// <summary>
        /// Loads the character part prefab once and fires LOAD_COMPLETE each time, on a later frame.
        /// </summary>
        public void LoadCharacterResources()
        {
            if (characterResource != null)
            {
                // Firing from a coroutine delays the event to a later frame, as loading does, so
                // callers can bind after calling.
                Client.Instance.StartCoroutine(FireLater());
                return;
            }
            characterLoader = new ResourceLoader(CHARACTER_PATH, "character.prefab", false);
            characterLoader.Bind(LoadEvent.LOAD_COMPLETE, OnCharacterLoadComplete);
            characterLoader.Load();
        }

        private void OnCharacterLoadComplete(BaseEvent evt)
        {
            // The cast gives null when the resource is not a GameObject, and the next
            // LoadCharacterResources call then loads again.
            characterResource = characterLoader.resource as GameObject;
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        private IEnumerator FireLater()
        {
            yield return null;
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        /// <summary>
        /// Unloads every bundle; assets already loaded stay alive with their loaders.
        /// </summary>
        public void ClearAssets(bool unloadAllLoadedObjects)
        {
            foreach (var entry in bundles)
            {
                // Disposes regardless of quoteNum; a later ReleaseBundle for one of these paths
                // finds no entry and does nothing.
                entry.Value.Dispose();
            }
            bundles.Clear();
            if (unloadAllLoadedObjects)
            {
                Resources.UnloadUnusedAssets();
            }
        }

        public void UnloadUnusedAssets(bool isCollect)
        {
            Resources.UnloadUnusedAssets();
            if (isCollect)
            {
                // Runs only on request, since a full collection can stall the frame.
                System.GC.Collect();
            }
        }
    }
}
