/*
 * Fills in the startup hooks of AbstractApplicationMgr. Third-party setup caps the frame rate at
 * 60 and initialises DOTween and SDKMgr. The environment hook keeps the screen from sleeping, and
 * StartGame hands control to GameMgr.InitGameMgr.
 */
using DG.Tweening;
using Qarth;
using UnityEngine;
namespace SydaTia.Game
{
    [TMonoSingletonAttribute("[App]/ApplicationMgr")]
    /// <summary>
    /// 游戏运行的主入口
    /// </summary>
    public class ApplicationMgr : AbstractApplicationMgr<ApplicationMgr>
    {
        /// <summary>
        /// 初始化第三方SDK
        /// </summary>
        protected  override void InitThirdLibConfig()
        {
            Application.targetFrameRate = 60;
            // The arguments turn default tween recycling off, turn safe mode on, and log only
            // errors.
            DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
            SDKMgr.S.Init();
        }

        void InitSDK()
        {
            DataAnalysisMgr.S.Init();
            BuglyMgr.S.Init();
            AdsMgr.S.Init();
        }

        protected override void InitAppEnvironment()
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
        /// <summary>
        /// 初始化游戏
        /// </summary>
        protected override void StartGame()
        {
            GameMgr.S.InitGameMgr();
        }
    }
}
