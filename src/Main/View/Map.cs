/*
 * Loads a map prefab chosen by mapId, instantiates it and caches named child transforms in public
 * fields. Init only starts the load. The fields are filled in OnResourceLoadComplete, which then
 * fires LOAD_COMPLETE, so listeners should read them only after that event. ClearMap destroys the
 * instance.
 */
using UnityEngine;
using Game.Const;
using Game.Core;
using Game.Main.Event;
using Game.Core.Loader;

namespace Game.Main.View
{
    public class Map : EventObject
    {
        public int mapId;
        public Transform map;
        public Transform sceneLayer;
        public Transform sceneLayerItem;
        public Transform sceneLayerAudio;
        public Transform sceneLyaerFront;
        public float sceneLayerBorder;
        public Transform distLayer;
        public Transform distLayerItem;
        public Transform groundTrans;
        public Map(){}

        public override void Init()
        {
            // mapId must be set before Init; with mapId 3, the path is prefabs/map/map3 and the
            // asset is Map3.prefab.
            ResourceLoader loader = new ResourceLoader("prefabs/map/map" + mapId, "Map" + mapId + ".prefab", false);
            loader.Bind(LoadEvent.LOAD_COMPLETE, OnResourceLoadComplete);
            loader.Load();
        }

        void OnResourceLoadComplete(BaseEvent evt)
        {
            ResourceLoader loader = evt.sender as ResourceLoader;
            map = GameObject.Instantiate((GameObject)loader.resource).transform;
            map.name = "Map";
            map.localPosition = new Vector3(0F, 0F, 0F);
            // Every Find here except Texture/Front assumes the child exists in the prefab.
            sceneLayer = map.Find("SceneLayer");
            sceneLayerItem = sceneLayer.Find("Item");
            // Stores the Border's world x as a number, not its transform.
            sceneLayerBorder = sceneLayer.Find("Border").position.x;
            sceneLayerAudio = sceneLayer.Find("Audio");
            // Places the layers at fixed depths from ZAxisConst, and the optional Front layer is
            // reset to z 0.
            sceneLayer.position = new Vector3(0F, 0F, ZAxisConst.SCENE_LAYER_Z);
            sceneLayer.Find("Texture").position = new Vector3(0F, 0F, ZAxisConst.SCENE_LAYER_TEXTURE_Z);
            sceneLyaerFront = sceneLayer.Find("Texture/Front");
            if (sceneLyaerFront != null)
            {
                sceneLyaerFront.position = new Vector3(0F, 0F, 0F);
            }

            distLayer = map.Find("DistLayer");
            distLayerItem = distLayer.Find("Item");
            groundTrans = map.Find("Ground");
            // The loader is released after instantiation and before listeners are notified.
            loader.Destroy();
            Fire(new BaseEvent(LoadEvent.LOAD_COMPLETE));
        }

        public void UpdateLayerPosition(float scale)
        {
        }

        public void ClearMap()
        {
            // The null check and reset mean a second call does nothing.
            if (map != null)
            {
                GameObject.Destroy(map.gameObject);
                map = null;
            }
        }
    }
}
