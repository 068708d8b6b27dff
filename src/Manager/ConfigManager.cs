/*
 * Loads the item and compose tables as text assets side by side, with both completions going to
 * one handler. That handler waits until both resources are present, parses item then compose into
 * the SceneModel singleton, destroys both loaders and fires an event.
 */
using System.IO;
using Game.Const;
using Game.Core;
using Game.Core.Loader;
using Game.Main.Event;
using Game.Main.Model;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Reads the item and compose tables into SceneModel, then fires "game.parse_config".
    /// </summary>
    public class ConfigManager : Singleton<ConfigManager>
    {
        private ResourceLoader itemLoader;
        private ResourceLoader composeLoader;

        public override void Init()
        {
            // Both loaders must exist before either Load call, since OnLoadComplete reads both
            // fields.
            itemLoader = new ResourceLoader(PathConst.CONFIG, "item", false);
            composeLoader = new ResourceLoader(PathConst.CONFIG, "compose", false);
            itemLoader.Bind(LoadEvent.LOAD_COMPLETE, OnLoadComplete);
            composeLoader.Bind(LoadEvent.LOAD_COMPLETE, OnLoadComplete);
            itemLoader.Load();
            composeLoader.Load();
        }

        private void OnLoadComplete(BaseEvent evt)
        {
            // Both tables must be in before parsing; each has its own stream and count.
            if (itemLoader.resource == null || composeLoader.resource == null)
                return;
            SceneModel model = Singleton<SceneModel>.Instance;
            model.ParseItemConfig(new MemoryStream(((TextAsset)itemLoader.resource).bytes));
            model.ParseComposeConfig(new MemoryStream(((TextAsset)composeLoader.resource).bytes));
            // Destroyed only after parsing, since the bytes come from their resources.
            itemLoader.Destroy();
            composeLoader.Destroy();
            Fire(new BaseEvent("game.parse_config"));
        }
    }
}
