/*
 * Loads soldier prefabs through Addressables and keeps one loader item per prefab name. Each
 * finished load first creates an object pool for the prefab and then calls the caller's callback.
 * StartPreload queues a fixed list of soldier, boss and road-block prefabs, counts completions and
 * tells AssetPreloaderMgr once all have arrived. SoldierMgr later looks items up by name and reads
 * the loaded prefab from their handle.
 */
using System;
using System.Collections.Generic;
using Qarth;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;


namespace SydaTia.Game
{
    public class SoldierLoader : TSingleton<SoldierLoader>, IAssetPreloader
    {
        /// <summary>
        /// One entry per prefab name. Entries are added when a load starts, not when it finishes,
        /// and nothing in this class removes them.
        /// </summary>
        private List<SoldierLoaderItem> m_SoldierLoaderList = new List<SoldierLoaderItem>();
        private List<string> m_PreloadSoldierPrefabList = new List<string>();
        /// <summary>
        /// Counts finished preload callbacks; OnLoadDone compares it with the length of the preload
        /// list.
        /// </summary>
        private int m_PreloadDoneCount;
        public void Init()
        {
        }
        public void OnReset()
        {
        }
        /// <summary>
        /// 加载士兵
        /// </summary>
        public void LoadSoldier(string prefabName, Action<string, GameObject> callback)
        {
            // A second request for a name already in the list only logs a warning. Its callback is
            // neither stored nor called, so only the first caller is told when the load finishes.
            SoldierLoaderItem loaderItem = GetLoaderItem(prefabName);
            if (loaderItem == null)
            {
                loaderItem = new SoldierLoaderItem(prefabName, callback);
                loaderItem.StartLoad();
                m_SoldierLoaderList.Add(loaderItem);
            }
            else
            {
                Log.w("Soldier loader start, but already exist");
            }
        }

        /// <summary>
        /// Linear search by exact name. Returns null when no load was ever started for that name,
        /// and a returned item may still be loading.
        /// </summary>
        public SoldierLoaderItem GetLoaderItem(string prefabName)
        {
            foreach (var item in m_SoldierLoaderList)
            {
                if (item.m_PrefabName == prefabName)
                {
                    return item;
                }
            }
            return null;
        }
        /// <summary>
        /// 预加载士兵资源
        /// </summary>
        public void StartPreload()
        {
            // The list gets 14 names: four soldier prefabs plus the giant, six bosses and three
            // road blocks. Each is loaded with OnLoadDone as its callback.
            Log.i("Soldier loader start preload");
            //预加载prefab
            m_PreloadSoldierPrefabList.Add(Define.OUR_ONE_HAND_SOLDIER);
            m_PreloadSoldierPrefabList.Add(Define.OUR_TWO_HAND_SOLDIER);
            m_PreloadSoldierPrefabList.Add(Define.ENEMY_ONE_HAND_SOLDIER);
            m_PreloadSoldierPrefabList.Add(Define.ENEMY_TWO_HAND_SOLDIER);
            m_PreloadSoldierPrefabList.Add(Define.GIANTMAN_PREFAB);
            //boss
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss1));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss2));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss3));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss4));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss5));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.EnemyBoss6));
            //道路障碍
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.RoadBlock1EnemySoldier));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.RoadBlock2EnemySoldier));
            m_PreloadSoldierPrefabList.Add(nameof(SoldierType.RoadBlock3EnemySoldier));
            //初始化战士Data数据
            TSingleton<OurSoldierDataMgr>.S.Init();
            TSingleton<EnemySoldierDataMgr>.S.Init();

            // Loads start only after both soldier data managers above have been initialised.
            foreach (var item in m_PreloadSoldierPrefabList)
            {
                TSingleton<SoldierLoader>.S.LoadSoldier(item, OnLoadDone);
            }
        }

        /// <summary>
        /// Runs once per completed preload. On the 14th completion the count reaches the list
        /// length, and AssetPreloaderMgr is told to go on.
        /// </summary>
        private void OnLoadDone(string prefabName, GameObject obj)
        {
            m_PreloadDoneCount++;

            if (m_PreloadDoneCount >= m_PreloadSoldierPrefabList.Count)
            {
                //所有的都加载完成
                Log.i("Soldier preload done");

                // Call Next Preloader
                TSingleton<AssetPreloaderMgr>.S.OnLoadDone();
            }
        }

        private void InitSoldierPool(string prefabName, GameObject prefab)
        {
            // Called before the item's callback, so a pool for the prefab already exists when
            // spawning code allocates from it.
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool(prefabName, prefab, 100, 10);
        }

        #region SoldierLoaderItem
        public class SoldierLoaderItem
        {
            public string m_PrefabName;
            /// <summary>
            /// Left at its default until the load completes, so readers check IsValid before using
            /// Result.
            /// </summary>
            public AsyncOperationHandle<GameObject> m_LoadHandler;
            Action<string, GameObject> m_Callback;

            public SoldierLoaderItem(string prefabName, Action<string, GameObject> callback)
            {
                m_PrefabName = prefabName;
                m_Callback = callback;
            }

            public void StartLoad()
            {
                // The handle returned here is not kept; it is stored only when Completed fires.
                Addressables.LoadAssetAsync<GameObject>(m_PrefabName).Completed += OnLoadDone;
            }

            public void Release()
            {
                Addressables.Release(m_LoadHandler);
            }

            private void OnLoadDone(AsyncOperationHandle<GameObject> obj)
            {
                m_LoadHandler = obj;
                TSingleton<SoldierLoader>.S.InitSoldierPool(m_PrefabName, obj.Result);

                if (m_Callback != null)
                {
                    m_Callback.Invoke(m_PrefabName, m_LoadHandler.Result);
                }
            }
        }
        #endregion
    }
}
