/*
 * Holds the state of one asset bundle load: the creation request, the loaded AssetBundle, an asset
 * request, the loaded resource and any sprites, plus a quoteNum count. Dispose unloads the bundle
 * and drops every reference.
 */
using UnityEngine;

namespace Game.Core.Loader
{
    public class AssetBundleData
    {
        /// <summary>
        /// Starts at the constructor's quoteNum, 1 by default; no code here changes it.
        /// </summary>
        public int quoteNum;

        public AssetBundleCreateRequest www;

        public AssetBundle assetBundle;

        public AssetBundleRequest request;

        public Object resource;

        public Sprite[] sprites;


        public AssetBundleData(AssetBundleCreateRequest www, int quoteNum = 1)
        {
            this.quoteNum = quoteNum;
            this.www = www;
        }

        /// <summary>
        /// 清空内存
        /// </summary>
        public void Dispose()
        {
            // Unity's boolean check on the bundle is false both for null and for an already
            // destroyed bundle, and Unload is skipped in those cases.
            if (assetBundle)
            {
                // Passing false unloads the bundle's data but leaves assets already loaded from
                // it, such as resource and sprites, in memory.
                assetBundle.Unload(false);
            }
            assetBundle = null;
            if (www != null)
            {
                www = null;
            }
            request = null;
            resource = null;
            sprites = null;
        }
    }
}
