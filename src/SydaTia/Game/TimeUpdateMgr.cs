using System;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// The game's one-second tick in real time: counts the timed ad boosts down and sends
    /// OnTimeRefresh for the panels showing them. Stops while the app is paused.
    /// </summary>
    public class TimeUpdateMgr : TSingleton<TimeUpdateMgr>
    {
        private bool m_IsStarted;
        private int m_TimerId = -1;

        public void Start()
        {
            m_IsStarted = true;
            Resume();
        }

        public void Pause()
        {
            if (m_TimerId != -1)
            {
                TMonoSingleton<Timer>.S.Cancel(m_TimerId);
                m_TimerId = -1;
            }
        }

        public void Resume()
        {
            if (m_IsStarted && m_TimerId == -1)
            {
                m_TimerId = TMonoSingleton<Timer>.S.Post2Really(OnTick, 1f, -1);
            }
        }

        private void OnTick(int count)
        {
            foreach (AdType adType in Enum.GetValues(typeof(AdType)))
            {
                PersistentlyAdEffectHandler handler = TSingleton<AdEffectHandleMgr>.S.GetAdHandler(adType) as PersistentlyAdEffectHandler;
                if (handler != null)
                {
                    handler.OnTick(1);
                }
            }
            TSingleton<EventSystem>.S.Send(EventID.OnTimeRefresh);
        }
    }
}
