/*
 * Guide trigger that listens to GuideEventTrigger events. It becomes ready only when an event's
 * first argument is the integer 1, and it stays ready until Stop. Every event, matching or not, is
 * reported to the listener with the current readiness.
 */
using System;

using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class GameStartTrigger : ITrigger
    {
        public bool isReady
        {
            get
            {
                return m_CanStart;
            }
        }

        private Action<bool, ITrigger> m_Listener;

        public bool m_CanStart;


        public void SetParam(object[] param)
        {

        }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;

            TSingleton<EventSystem>.S.Register((int)EventID.GuideEventTrigger, OnEventListerner);
        }

        public void Stop()
        {
            m_CanStart = false;
            m_Listener = null;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.GuideEventTrigger, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            // args[0] is cast to int. For example, args {1} sets the flag, while args {2} or an
            // empty array leave it unchanged.
            if (args.Length > 0 && (int) args[0] == 1)
            {
                m_CanStart = true;
            }

            if (isReady)
            {
                m_Listener(true, this);
            }
            else
            {
                m_Listener(false, this);
            }
        }
    }
}
