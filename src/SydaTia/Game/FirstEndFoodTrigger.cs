/*
 * Guide trigger that fires once, the first time a food-refresh event arrives while the camp's
 * current food value is zero or below. Each refresh before that is reported to the listener as
 * false. After the first true report, m_IsStart blocks all further reports.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class FirstEndFoodTrigger : ITrigger
    {
        public bool isReady
        {
            get
            {
                return TSingleton<OurCampMgr>.S.GetFoodCurrentValue <= 0 && CanTrigger;
            }
        }

        private Action<bool, ITrigger> m_Listener;

        private bool CanTrigger;

        /// <summary>
        /// Latches after the first true report. Stop does not reset it, so a restarted instance
        /// stays silent.
        /// </summary>
        private bool m_IsStart;

        public void SetParam(object[] param)
        {

        }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;

            TSingleton<EventSystem>.S.Register((int)EventID.OnFoodRefresh, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnFoodRefresh, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            if (m_IsStart)
            {
                return;
            }

            CanTrigger = true;

            if (isReady)
            {
                m_IsStart = true;
                m_Listener(true, this);
            }
            else
            {
                m_Listener(false, this);
            }
        }
    }
}
