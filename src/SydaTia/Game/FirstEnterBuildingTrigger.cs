/*
 * Guide trigger that answers every occupy-progress-refresh event by calling the listener given to
 * Start. It reports true because the flag is set just before isReady is read. Stop clears the
 * listener, resets the flag and unregisters the handler.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class FirstEnterBuildingTrigger : ITrigger
    {
        public bool isReady
        {
            get
            {
                return CanTrigger;
            }
        }

        private Action<bool, ITrigger> m_Listener;

        private bool CanTrigger;

        public void SetParam(object[] param)
        {

        }

        public void Start(Action<bool, ITrigger> l)
        {
            m_Listener = l;

            TSingleton<EventSystem>.S.Register((int)EventID.OnOccupyProgressRefresh, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            // Uses the same event ID and handler as the Register call in Start, so the
            // registration made there is the one removed.
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnOccupyProgressRefresh, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            CanTrigger = true;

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
