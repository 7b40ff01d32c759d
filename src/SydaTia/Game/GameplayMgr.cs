/*
 * Drives startup and the top-level frame loop. The Init coroutine spreads manager setup over
 * several frames and sends load-progress events along the way. Update then waits for the asset
 * preloader before it switches from the logo panel to the main game panel and starts WorldMgr, and
 * after that switch it forwards every frame to WorldMgr.Update. Application pause, focus and quit
 * events are routed here to pause timers, save data and grant an offline reward when the player
 * returns.
 */
using UnityEngine;
using System.Collections;
using Qarth;
using SydaTia.Game;
using System.Collections.Generic;
using BitBenderGames;

namespace SydaTia.Game
{
    public class GameplayMgr : TMonoSingleton<GameplayMgr>
    {
        [SerializeField]
        private Transform m_EntityRoot; //实体根节点

        /// <summary>
        /// Parent for spawned soldiers; SoldierMgr puts both pooled and newly instantiated objects
        /// under it.
        /// </summary>
        public Transform EntityRoot { get { return m_EntityRoot; } set { m_EntityRoot = value; } }

        private int m_GameplaySecTimer = -1;
        private int m_GameplayMinuteTimer;
        private bool m_IsLoadingBarFinished;
        private bool m_IsGameStart;

        private MonoBehaviour m_Mono;
        /// <summary>
        /// SoldierMgr runs coroutines and delayed calls through this. It is set in InitGameplay, so
        /// it is null before that call.
        /// </summary>
        public MonoBehaviour Mono { get { return m_Mono; } set { m_Mono = value; } }

        public static bool isCheatingMode;

        public void InitGameplay()
        {
            // GetComponent<MonoBehaviour>() returns a MonoBehaviour on this GameObject, which can
            // be this component itself.
            m_Mono = GetComponent<MonoBehaviour>();
            StartCoroutine(Init());
        }

        private IEnumerator Init()
        {

            TSingleton<GameDataMgr>.S.Init();
            TSingleton<AssetPreloaderMgr>.S.Init();
            // Each yield return null pushes the next step to a later frame, so the load bar gets
            // its 0.2 progress events across separate frames.
            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;
            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;
            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;

            TMonoSingleton<AudioMgr>.S.OnSingletonInit();

            // These handlers are registered only after the first frames of Init, so pause or focus
            // changes before this point are not handled here.
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationQuit, ApplicationQuit);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnGamePauseChange);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnGameFocusChange);

            GameMgr.S.StartGuide();
            TSingleton<EventSystem>.S.Send(EventID.OnUpdateLoadProgress, 0.2f);
            yield return null;

            Camera.main.transform.GetComponent<MobileTouchCamera>().Init();
            TMonoSingleton<EffectControl>.S.InitMgr();
            TSingleton<RemoteConfigMgr>.S.StartChecker(null);
            // Once this is set, Update starts polling the preloader; before it, Update returns at
            // once.
            m_IsLoadingBarFinished = true;

            // Hands the Timer a callback that stamps the last offline time, with a 10-second
            // argument. The pause handler also stamps this time.
            TMonoSingleton<Timer>.S.Post2Really((x) =>
            {
                TSingleton<GameDataMgr>.S.GetGameData().SetLastOfflineTime();
            }, 10f, -1);
            // Runs once at startup, so time spent away since the last stamp can be rewarded.
            CalOfflineReward();
        }

        /// <summary>
        /// Reads the time since the last stamped offline moment and asks the offline reward
        /// strategy for a money amount only when that time is 120 seconds or more. For example, 90
        /// s returns with no panel. 600 s reaches GetReward, and OfflinePanel opens with the amount
        /// and 600 only if the amount is above zero.
        /// </summary>
        private void CalOfflineReward()
        {
            double passSeconds = TSingleton<GameDataMgr>.S.GetGameData().GetTotalOfflineTime();
            if (passSeconds < 120)
            {
                //离线时长必须大于等于两分钟
                return;
            }
            //计算奖励
            double moneyReward = TSingleton<OfflineRewardMgr>.S.OfflineReawrdStargegy.GetReward(passSeconds);
            if (moneyReward > 0)
            {
                //根据离线时间打开界面
                TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.OfflinePanel, null, moneyReward, passSeconds);
            }
        }

        /// <summary>
        /// args[0] is the paused flag. On resume, the time updates restart before the reward is
        /// computed. On pause, they stop and the offline start time is stamped, which the next
        /// CalOfflineReward measures from.
        /// </summary>
        private void OnGamePauseChange(int key, params object[] args)
        {
            if (!(bool)args[0])
            {
                TSingleton<TimeUpdateMgr>.S.Resume();
                CalOfflineReward();
            }
            else
            {
                TSingleton<TimeUpdateMgr>.S.Pause();
                TSingleton<GameDataMgr>.S.GetGameData().SetLastOfflineTime();
            }
        }

        /// <summary>
        /// Only losing focus does anything here: it saves the game data.
        /// </summary>
        private void OnGameFocusChange(int key, params object[] args)
        {
            if ((bool)args[0])
            {

            }
            else
            {
                //失去焦点时 保存存档
                TSingleton<GameDataMgr>.S.Save();
            }
        }

        private void ApplicationQuit(int key, params object[] args)
        {

        }

        /// <summary>
        /// Works in three phases. Nothing happens until Init finishes. Then the preloader is polled
        /// each frame, and when it reports done a one-time switch starts the game; from the next
        /// frame on, the world is updated instead.
        /// </summary>
        void Update()
        {
            if (!m_IsLoadingBarFinished)
            {
                return;
            }
            if (!m_IsGameStart)
            {
                if (TSingleton<AssetPreloaderMgr>.S.IsPreloaderDone())
                {
                    // Set before the panel and world setup so that setup runs only once.
                    m_IsGameStart = true;
                    TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.LogoPanel);
                    TMonoSingleton<UIMgr>.S.OpenPanel(UIID.MainGamePanel);
                    TSingleton<WorldMgr>.S.Init();
                    TSingleton<AdTimeControl>.S.StartPopAd();
                    TSingleton<EventSystem>.S.Send(EventID.GuideEventTrigger, 1);
                }
            }
            else
            {
                TSingleton<WorldMgr>.S.Update();
            }

            // Once loading has finished, pressing G adds 1e100 coins, both before and after the
            // game starts.
            if (Input.GetKeyDown(KeyCode.G))
            {
                TSingleton<GameDataMgr>.S.GetPlayerInfoData().AddCoinNum(1e100);
            }
        }

        private void FixedUpdate() { }
    }
}
