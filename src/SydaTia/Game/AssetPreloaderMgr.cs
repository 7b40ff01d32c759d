using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// Runs the asset preloaders one after another: each reports OnLoadDone, which starts the next.
    /// </summary>
    public class AssetPreloaderMgr : TSingleton<AssetPreloaderMgr>
    {
        private List<IAssetPreloader> m_PreloaderList = new List<IAssetPreloader>();
        private int m_CurIndex;

        public void Init()
        {
            m_PreloaderList.Clear();
            m_PreloaderList.Add(TSingleton<SoldierLoader>.S);
            m_PreloaderList.Add(TSingleton<BattleFieldLoader>.S);
            m_PreloaderList.Add(TSingleton<EffectLoader>.S);
            m_PreloaderList.Add(TSingleton<ProgressBarMgr>.S);

            m_CurIndex = 0;
            m_PreloaderList[0].StartPreload();
        }

        /// <summary>
        /// Called by the running preloader when it is done; calls after the last one are ignored.
        /// </summary>
        public void OnLoadDone()
        {
            if (IsPreloaderDone())
            {
                return;
            }
            m_CurIndex++;
            if (m_CurIndex < m_PreloaderList.Count)
            {
                m_PreloaderList[m_CurIndex].StartPreload();
            }
        }

        public bool IsPreloaderDone()
        {
            return m_PreloaderList.Count > 0 && m_CurIndex >= m_PreloaderList.Count;
        }
    }
}
