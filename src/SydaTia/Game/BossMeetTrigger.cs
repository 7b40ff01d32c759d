/*
 * Guide trigger that waits for the boss-spawn event on the shared EventSystem singleton and
 * reports to the listener given to Start. Stop clears the listener, resets the ready flag and
 * unregisters the handler.
 */
using System;

using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class BossMeetTrigger : ITrigger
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

            TSingleton<EventSystem>.S.Register((int)EventID.OnBossSpawn, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnBossSpawn, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            // The flag is set before isReady is read, so each boss-spawn event reports true to the
            // listener.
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
