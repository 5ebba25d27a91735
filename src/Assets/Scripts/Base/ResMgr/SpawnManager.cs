/*
 * Keeps one reuse pool per resource path, matched case-insensitively, so GameObjects loaded
 * through Resources are handed out and taken back instead of being instantiated and destroyed each
 * time. Spawn and Despawn both create the pool for a path on first use, and the pool loads the
 * prefab once at that point. Returned instances wait inactive in a first-in first-out queue until
 * the next Spawn for that path. Clear destroys the waiting instances and forgets every pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Base.ResMgr
{
    class SpawnManager
    {
        private Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>(StringComparer.OrdinalIgnoreCase);

        public GameObject Spawn(string name)
        {
            PrefabPool pool;
            pools.TryGetValue(name,out pool);
            if(pool == null)
            {
                pool = new PrefabPool(name);
                pools[name] = pool;
            }
            return pool.Spawn(); 
        }

        public void Despawn(GameObject item,string name)
        {
            PrefabPool pool;
            pools.TryGetValue(name, out pool);
            if (pool == null)
            {
                pool = new PrefabPool(name);
                pools[name] = pool;
            }
            pool.Despawn(item);
        }

        public bool ContrainPool(string name)
        {
            return pools.ContainsKey(name);
        }

        public void Clear()
        {
            foreach (var pool in pools.Values)
            {
                pool.DestroySelf();
            }
            pools.Clear();
        }

        private class PrefabPool
        {
            private string name;
            private UnityEngine.Object prefab;
            private Queue<GameObject> queue= new Queue<GameObject>();

            private int index;
            public PrefabPool(string name)
            {
                this.name = name;
                prefab = Resources.Load(name);
                if(prefab == null)
                {
                    Logger.LogError("PrefabPool is Null : " + name);
                }
            }

            public GameObject Spawn()
            {
                while (queue.Count != 0)
                {
                    GameObject item = queue.Dequeue();
                    // Unity's null check is also true for queued instances that were destroyed
                    // elsewhere, so these are dropped from the queue rather than returned.
                    if (null != item)
                    {
                        item.SetActive(true);
                        return item;
                    }
                }
                {
                    GameObject item = UnityEngine.Object.Instantiate(prefab) as GameObject;
                    // A per-pool counter names new instances, so for "Hero" they become "Hero0",
                    // then "Hero1"; reused instances keep their names.
                    item.name = name + index++;
                    return item;
                }
            }

            public void Despawn(GameObject item)
            {
                if (item != null)
                {
                    // Moving the instance to the scene root keeps it alive if its former parent is
                    // destroyed later.
                    item.transform.parent = null;
                    item.SetActive(false);
                    queue.Enqueue(item);
                }
            }

            public void DestroySelf()
            {
                prefab = null;
                // Only instances waiting in the queue are destroyed; instances currently spawned
                // are left to whoever holds them.
                foreach (var item in queue)
                {
                    UnityEngine.Object.Destroy(item);
                }
                queue.Clear();
            }
        }
    }
}
