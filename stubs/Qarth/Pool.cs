// Stand-in for the Qarth framework (Qarth): GameObject pools by name. Nothing is drawn, so each object handed out or
// taken back is logged with its pool's name.
using System.Collections.Generic;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// The pooling rule for UI objects; here it is the common one: shown on Allocate, hidden on Recycle.
    /// </summary>
    public class UIPoolStrategy
    {
    }

    public class GameObjectPool
    {
        private readonly string m_Name;
        private readonly GameObject m_Prefab;
        private readonly int m_MaxCount;
        private readonly Stack<GameObject> m_Cache = new Stack<GameObject>();

        internal GameObjectPool(string name, GameObject prefab, int maxCount)
        {
            m_Name = name;
            m_Prefab = prefab;
            m_MaxCount = maxCount;
        }

        /// <summary>
        /// A recycled object, shown again, or a new clone of the prefab (active as the prefab is).
        /// </summary>
        public GameObject Allocate()
        {
            Log.i("GameObjectPoolMgr: allocate {0}", m_Name);
            while (m_Cache.Count > 0)
            {
                GameObject go = m_Cache.Pop();
                if (go != null)
                {
                    go.SetActive(true);
                    return go;
                }
            }
            GameObject clone = Object.Instantiate(m_Prefab);
            TMonoSingleton<GameObjectPoolMgr>.S.m_Owners[clone] = this;
            return clone;
        }

        /// <summary>
        /// Hides the object and keeps it, or destroys it when maxCount objects are already kept.
        /// </summary>
        public void Recycle(GameObject go)
        {
            Log.i("GameObjectPoolMgr: recycle {0}", m_Name);
            if (m_Cache.Count >= m_MaxCount)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.m_Owners.Remove(go);
                Object.Destroy(go);
                return;
            }
            go.SetActive(false);
            m_Cache.Push(go);
        }
    }

    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private readonly Dictionary<string, GameObjectPool> m_Pools = new Dictionary<string, GameObjectPool>();
        internal readonly Dictionary<GameObject, GameObjectPool> m_Owners = new Dictionary<GameObject, GameObjectPool>();

        /// <summary>
        /// The pool of that name (made on the first call). Objects are made on demand: initCount is
        /// not pre-made.
        /// </summary>
        public GameObjectPool CreatePool(string name, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy = null)
        {
            if (!m_Pools.TryGetValue(name, out GameObjectPool pool))
            {
                pool = new GameObjectPool(name, prefab, maxCount);
                m_Pools.Add(name, pool);
            }
            return pool;
        }

        public void AddPool(string name, GameObject prefab, int maxCount, int initCount)
        {
            CreatePool(name, prefab, maxCount, initCount);
        }

        /// <summary>
        /// An object from the pool of that name, or null when there is no such pool.
        /// </summary>
        public GameObject Allocate(string name)
        {
            return m_Pools.TryGetValue(name, out GameObjectPool pool) ? pool.Allocate() : null;
        }

        /// <summary>
        /// Gives the object back to the pool it came from; an object from no pool is destroyed.
        /// </summary>
        public void Recycle(GameObject go)
        {
            if (m_Owners.TryGetValue(go, out GameObjectPool pool))
            {
                pool.Recycle(go);
            }
            else
            {
                Object.Destroy(go);
            }
        }
    }
}
