using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Hosts the game's modules as components of its object and runs the start process; the
    /// gameplay starts when the process finishes.
    /// </summary>
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        public void InitGameMgr()
        {
            Log.i("Init[GameMgr]");
            AddCom<StartProcessModule>().onFinish += OnStartProcessFinish;
        }

        public T AddCom<T>() where T : Component
        {
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// Needs the GuideModule, which InitModuleNode adds.
        /// </summary>
        public void StartGuide()
        {
            GetComponent<GuideModule>().StartGuide();
        }

        private void OnStartProcessFinish()
        {
            TMonoSingleton<GameplayMgr>.S.InitGameplay();
        }
    }
}
