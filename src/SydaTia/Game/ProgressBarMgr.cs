/*
 * Shows timed progress bars at world positions. StartPreload loads the bar prefab through
 * Addressables. OnLoadDone wraps the prefab in a GameObject pool and reports to the preloader
 * manager. Init must also run so the bar lists exist. ShowProgressBar pairs a pooled object with a
 * reused or new ProgressBar, Update refreshes every bar in use each frame, and RecycleBar returns
 * both to their pools.
 */
using UnityEngine;
using System.Collections.Generic;
using Qarth;
using UnityEngine.AddressableAssets;

namespace SydaTia.Game
{
    public class ProgressBarMgr : TSingleton<ProgressBarMgr>, IAssetPreloader
    {
        private UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<GameObject> m_AssetHandler;
        /// <summary>
        /// Idle ProgressBar wrappers; these are reused before new ones are created.
        /// </summary>
        private List<ProgressBar> m_ProgressBarPool;
        private List<ProgressBar> m_ProgressBarInUse;
        private GameObjectPool m_ProgressBarObjPool;

        public void Init()
        {
            m_ProgressBarPool = new List<ProgressBar>();
            m_ProgressBarInUse = new List<ProgressBar>();
        }

        private void OnLoadDone(UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationHandle<GameObject> handler)
        {
            m_AssetHandler = handler;
            // Copies instantiated from the inactive prefab start hidden; ShowProgressBar activates
            // each one it takes.
            handler.Result.SetActive(false);
            m_ProgressBarObjPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool(Define.PROGRESS_BAR, m_AssetHandler.Result, 50, 3, TSingleton<UIPoolStrategy>.S);

            TSingleton<AssetPreloaderMgr>.S.OnLoadDone();
        }

        public void Update()
        {
            for (int i = 0; i < m_ProgressBarInUse.Count; i++)
            {
                m_ProgressBarInUse[i].Refresh(Time.deltaTime);
            }
        }

        public void ShowProgressBar(Vector3 pos, int sec)
        {
            // Requires OnLoadDone to have run, since the pool exists only after loading.
            GameObject obj = m_ProgressBarObjPool.Allocate();
            obj.SetActive(true);
            obj.transform.parent = TMonoSingleton<GameplayMgr>.S.EntityRoot;
            obj.transform.position = pos;

            ProgressBar bar;
            if (m_ProgressBarPool.Count == 0)
            {
                bar = new ProgressBar();
            }
            else
            {
                bar = m_ProgressBarPool[0];
                m_ProgressBarPool.Remove(bar);
            }
            bar.Init(obj, sec);

            m_ProgressBarInUse.Add(bar);
        }

        /// <summary>
        /// Moves the bar from in-use to idle so Update stops refreshing it, then returns its object
        /// to the pool before resetting the bar.
        /// </summary>
        public void RecycleBar(ProgressBar bar)
        {
            m_ProgressBarPool.Add(bar);
            m_ProgressBarInUse.Remove(bar);
            m_ProgressBarObjPool.Recycle(bar.BarObj);
            bar.Reset();
        }

        public bool IsLoadDone()
        {
            return false;
        }

        public void StartPreload()
        {
            Addressables.LoadAssetAsync<GameObject>(Define.PROGRESS_BAR).Completed += OnLoadDone;
        }
    }
}
