/*
 * Guide trigger that becomes ready once at least four soldiers are really unlocked and an event
 * has set its flag. Close-occupy-panel events report the current readiness to the listener.
 * Soldier-unlock events only set the flag without reporting, so the check waits for the next panel
 * close.
 */
using System;
using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
    public class WeaponUnlockTrigger : ITrigger
    {
        public bool isReady
        {
            get
            {
                // For example, three unlocked soldiers give false even after an event, while four
                // or more with the flag set give true.
                return TSingleton<OurSoldierDataMgr>.S.GetRealUnlockSoldierCount() >= 4 && CanTrigger;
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
            TSingleton<EventSystem>.S.Register((int)EventID.OnSoldierUnlock, OnSoldierUnlock);
        }

        public void Stop()
        {
            m_Listener = null;
            CanTrigger = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnCloseOccupyPanelCall, OnEventListerner);
            TSingleton<EventSystem>.S.UnRegister((int)EventID.OnSoldierUnlock, OnSoldierUnlock);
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

        private void OnSoldierUnlock(int key, params object[] args)
        {
            CanTrigger = true;
        }
    }
}
