/*
 * Guide trigger bound to one guide ID, set through SetParam. It reports to its listener only when
 * a GuideEventTrigger event carries that ID as its first argument. Events with other IDs or no
 * arguments are ignored without a report.
 */
using System;

using Qarth;
using UnityEngine;

namespace SydaTia.Game
{
	public class MyEventTrigger : ITrigger
    {
    	public bool isReady
    	{
    		get
    		{
    			return CanGuide;
            }
    	}

    	private Action<bool, ITrigger> m_Listener;

    	private bool CanGuide;

        /// <summary>
        /// Stays -1 until SetParam supplies an ID, so without a parameter only an event carrying -1
        /// matches.
        /// </summary>
        private int m_GuideID = -1;

        /// <summary>
        /// Builds a key of the form "guidekey_" plus the ID; for example, 7 gives "guidekey_7".
        /// </summary>
        public static string GetLastKeyStepKey(int guideID)
        {
            return string.Format("guidekey_{0}", guideID);
        }


    	public void SetParam(object[] param)
    	{
            if (param.Length > 0)
            {
                m_GuideID = Helper.String2Int((string)param[0]);
            }
        }

    	public void Start(Action<bool, ITrigger> l)
    	{
    		m_Listener = l;

            TSingleton<EventSystem>.S.Register((int)EventID.GuideEventTrigger, OnEventListerner);
    	}

    	public void Stop()
    	{
    		m_Listener = null;
    		CanGuide = false;

            TSingleton<EventSystem>.S.UnRegister((int)EventID.GuideEventTrigger, OnEventListerner);
    	}

    	private void OnEventListerner(int key, params object[] args)
    	{
            if (args.Length > 0 && m_GuideID == (int)args[0])
            {
                CanGuide = true;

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
}
