/*
 * Keeps per-key pools of instances of a prefab under one "GamePool" root. InitPrefabPool registers
 * a key and pre-creates inactive copies. Spawn hands out an idle copy, or a new one, at a
 * position. Despawn hides the copy for reuse, or destroys it when enough are already idle. A key
 * must be registered before Spawn returns anything, and ClearPerfabPool destroys the root together
 * with every instance and forgets all keys.
 */
using System.Collections.Generic;
using Game.Core;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Pools of instances by key (the effect's bundle path): a despawned instance is hidden and
    /// reused by the next spawn.
    /// </summary>
    public class GamePoolManager : Singleton<GamePoolManager>
    {
        /// <summary>
        /// Per-key state: spawned holds the instances that are out now, and despawned holds
        /// inactive ones ready for reuse.
        /// </summary>
        private class PrefabPool
        {
            public Transform prefab;
            public int limitAmount;
            public int cullAbove;
            public List<Transform> spawned = new List<Transform>();
            public List<Transform> despawned = new List<Transform>();
        }

        private Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>();
        private Transform root;

        /// <summary>
        /// preloadAmount instances are made at once; no more than limitAmount are out at a time;
        /// a despawned instance beyond cullAbove hidden ones is destroyed at once.
        /// </summary>
        public void InitPrefabPool(string key, Transform prefab, int preloadAmount, int limitAmount, int cullAbove, int cullDelay)
        {
            // A second init for the same key is ignored, keeping the first prefab and limits.
            if (pools.ContainsKey(key))
                return;
            if (root == null)
                root = new GameObject("GamePool").transform;
            PrefabPool pool = new PrefabPool();
            pool.prefab = prefab;
            pool.limitAmount = limitAmount;
            pool.cullAbove = cullAbove;
            pools.Add(key, pool);
            for (int i = 0; i < preloadAmount; i++)
            {
                Transform trans = Object.Instantiate(prefab.gameObject).transform;
                trans.SetParent(root);
                trans.gameObject.SetActive(false);
                pool.despawned.Add(trans);
            }
        }

        public Transform Spawn(string key, Vector3 pos)
        {
            PrefabPool pool;
            // Returns null for an unregistered key or when limitAmount instances are already out.
            // With limitAmount 3 and three spawned, a fourth Spawn gets null until one is
            // despawned.
            if (!pools.TryGetValue(key, out pool) || pool.spawned.Count >= pool.limitAmount)
                return null;
            Transform trans;
            if (pool.despawned.Count > 0)
            {
                // Takes from the end of the list so that RemoveAt does not shift the other
                // elements.
                trans = pool.despawned[pool.despawned.Count - 1];
                pool.despawned.RemoveAt(pool.despawned.Count - 1);
            }
            else
            {
                trans = Object.Instantiate(pool.prefab.gameObject).transform;
                trans.SetParent(root);
            }
            trans.position = pos;
            trans.gameObject.SetActive(true);
            pool.spawned.Add(trans);
            return trans;
        }

        public void Despawn(string key, Transform trans)
        {
            PrefabPool pool;
            // Only an instance this pool handed out is taken back; an unknown or already despawned
            // one is ignored.
            if (!pools.TryGetValue(key, out pool) || !pool.spawned.Remove(trans) || trans == null)
                return;
            // Keeps at most cullAbove idle copies. With cullAbove 2 and two already idle, the next
            // despawned instance is destroyed instead of stored.
            if (pool.despawned.Count >= pool.cullAbove)
            {
                Object.Destroy(trans.gameObject);
                return;
            }
            trans.gameObject.SetActive(false);
            pool.despawned.Add(trans);
        }

        public void ClearPerfabPool()
        {
            if (root != null)
            {
                // Every instance, spawned or idle, is parented to root, so all go with it. Keys
                // must be registered again before Spawn gives anything.
                Object.Destroy(root.gameObject);
                root = null;
            }
            pools.Clear();
        }
    }
}
