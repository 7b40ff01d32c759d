// Stand-in for the Qarth framework (Qarth): the application entry and the outside services (ads, SDKs, analytics, crash reports, remote config, AB tests), which only log.
using System;
using UnityEngine;

namespace Qarth
{
    /// <summary>
    /// Awake: InitThirdLibConfig, InitAppEnvironment, then StartGame. Application pause, focus and
    /// quit are sent as EngineEventID events (the bool as args[0]).
    /// </summary>
    public abstract class AbstractApplicationMgr<T> : TMonoSingleton<T> where T : MonoBehaviour
    {
        protected virtual void InitThirdLibConfig()
        {
        }

        protected virtual void InitAppEnvironment()
        {
        }

        protected virtual void StartGame()
        {
        }

        protected override void Awake()
        {
            base.Awake();
            InitThirdLibConfig();
            InitAppEnvironment();
            StartGame();
        }

        private void OnApplicationPause(bool paused)
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationPauseChange, paused);
        }

        private void OnApplicationFocus(bool focused)
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationFocusChange, focused);
        }

        private void OnApplicationQuit()
        {
            TSingleton<EventSystem>.S.Send(EngineEventID.OnApplicationQuit);
        }
    }

    /// <summary>
    /// Ads stand-in: a rewarded video "plays" at once and reports its reward; an interstitial "shows".
    /// A test may set rewardVideoReady to false: the video then does not play and reports failure.
    /// </summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        public bool rewardVideoReady = true;

        public void Init()
        {
            Log.i("AdsMgr: ads stand-in, no ad network");
        }

        public void InitAllAdData()
        {
            Log.i("AdsMgr: {0} ad placements", TDAdPlacementTable.table.rows.Count);
        }

        public bool IsRewardVideoReady(string placementID)
        {
            return rewardVideoReady;
        }

        /// <summary>
        /// Calls onFinish(true) at once when the video is ready (the reward is earned), else onFinish(false).
        /// </summary>
        public void PlayRewardVideo(string placementID, Action<bool> onFinish)
        {
            Log.i("AdsMgr: rewarded video {0} {1}", placementID, rewardVideoReady ? "played, reward earned" : "not ready");
            onFinish?.Invoke(rewardVideoReady);
        }

        public void ShowInterstitial(string placementID)
        {
            Log.i("AdsMgr: interstitial {0} shown", placementID);
        }
    }

    public class SDKMgr : TSingleton<SDKMgr>
    {
        public void Init()
        {
            Log.i("SDKMgr: SDK stand-in, nothing to start");
        }
    }

    public class BuglyMgr : TSingleton<BuglyMgr>
    {
        public void Init()
        {
            Log.i("BuglyMgr: crash report stand-in, nothing to start");
        }
    }

    /// <summary>
    /// Analytics stand-in: events are logged.
    /// </summary>
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void Init()
        {
            Log.i("DataAnalysisMgr: analytics stand-in, events are logged");
        }

        public void CustomEvent(string name, string value)
        {
            Log.i("DataAnalysisMgr: event {0} {1}", name, value);
        }

        public void SatoriEvt_AdSceneOpen(string scene)
        {
            CustomEvent("AdSceneOpen", scene);
        }

        public void SatoriEvt_AdShow(string scene)
        {
            CustomEvent("AdShow", scene);
        }

        public void SatoriEvt_StageUnlock(string stage, object unlockType)
        {
            CustomEvent("StageUnlock", stage + " " + unlockType);
        }
    }

    /// <summary>
    /// Remote config stand-in: the values are the local RemoteConfig table's.
    /// </summary>
    public class RemoteConfigMgr : TSingleton<RemoteConfigMgr>
    {
        public void StartChecker(Action onFinish)
        {
            Log.i("RemoteConfigMgr: no server, {0} local values", TDRemoteConfigTable.table.rows.Count);
            onFinish?.Invoke();
        }
    }

    public class SignSystem : TSingleton<SignSystem>
    {
        public void InitSignSystem()
        {
            Log.i("SignSystem: sign-in stand-in, nothing to check");
        }
    }

    public class SecurityMgr : TSingleton<SecurityMgr>
    {
        public void DoSecurityChecker()
        {
            Log.i("SecurityMgr: security stand-in, check passed");
        }
    }

    public class AppConfig : TSingleton<AppConfig>
    {
        public void InitAppConfig()
        {
            Log.i("AppConfig: default app config (stand-in)");
        }
    }

    /// <summary>
    /// AB test stand-in: finishes at once with the default group.
    /// </summary>
    public class ABTestModule : MonoBehaviour
    {
        public bool isABLoadFinish { get; private set; }

        private void Awake()
        {
            Log.i("ABTestModule: no AB server, default group");
            isABLoadFinish = true;
        }
    }
}
