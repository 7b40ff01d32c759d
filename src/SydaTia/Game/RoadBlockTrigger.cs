/*
 * Guide trigger that waits for the road-block spawn event and reports ready to the listener passed
 * to Start each time the event arrives. Stop unregisters the handler, clears the listener and
 * resets the flag.
 */
using System;

using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class RoadBlockTrigger : ITrigger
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

            TSingleton<EventSystem>.S.Register((int)EventID.OnRoadBlockSpwn, OnEventListerner);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnRoadBlockSpwn, OnEventListerner);
        }

        private void OnEventListerner(int key, params object[] args)
        {
            // The flag is set before isReady is read, so the listener receives true on every
            // event.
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
