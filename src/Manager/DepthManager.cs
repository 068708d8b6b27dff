/*
 * Holds the three DepthSystem layers of the current floor and forwards adds and sorts to the
 * matching one. Init must come before any Add or Sort call, since those use the layer without a
 * null check. Clear empties each layer and then forgets it.
 */
using Game.Component;
using Game.Core;

namespace Game.Manager
{
    /// <summary>
    /// The z order of the floor's three layers: the scene, the far layer and the storage box.
    /// </summary>
    public class DepthManager : Singleton<DepthManager>
    {
        private DepthSystem sceneLayer;
        private DepthSystem distLayer;
        private DepthSystem storageBoxLayer;

        public void Init(DepthSystem scene, DepthSystem dist, DepthSystem storageBox)
        {
            sceneLayer = scene;
            distLayer = dist;
            storageBoxLayer = storageBox;
        }

        public void Clear()
        {
            // The null checks let Clear run before Init, or twice in a row.
            if (sceneLayer != null)
                sceneLayer.Clear();
            if (distLayer != null)
                distLayer.Clear();
            if (storageBoxLayer != null)
                storageBoxLayer.Clear();
            // After this, Add and Sort calls need Init again.
            sceneLayer = null;
            distLayer = null;
            storageBoxLayer = null;
        }

        public void AddToSceneLayer(DepthSystem depthSystem, DepthType type)
        {
            sceneLayer.Add(depthSystem, type);
        }

        public void AddToDistLayer(DepthSystem depthSystem, DepthType type)
        {
            distLayer.Add(depthSystem, type);
        }

        public void AddToStorageBoxLayer(DepthSystem depthSystem, DepthType type)
        {
            storageBoxLayer.Add(depthSystem, type);
        }

        public void SortSceneLayer(bool isAll)
        {
            sceneLayer.Sort();
        }

        public void SortDistLayer(bool isAll)
        {
            distLayer.Sort();
        }

        public void SortStorageBoxLayer(bool isAll)
        {
            storageBoxLayer.Sort();
        }
    }
}
