/*
 * Guide trigger that calls the listener given to Start on every close-occupy-panel event. It
 * reports true because the flag is set just before isReady is read. Stop clears the listener,
 * resets the flag and unregisters the handler.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class FirstOccupyBuildingTrigger : ITrigger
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

            TSingleton<EventSystem>.S.Register((int)EventID.OnCloseOccupyPanelCall, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnCloseOccupyPanelCall, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            // Nothing here clears the flag between events, so once set it stays true until Stop.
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
