// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): the touch-start event; the host raises the touches.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// One touch as EasyTouch reports it.
    /// </summary>
    public class Gesture
    {
    }

    public static class EasyTouch
    {
        public static event Action<Gesture> On_TouchStart;

        static EasyTouch()
        {
            EngineHost.OnReset += () => On_TouchStart = null;
        }

        /// <summary>
        /// Host hook: a touch starts on the screen.
        /// </summary>
        public static void RaiseTouchStart(Gesture gesture)
        {
            Action<Gesture> handler = On_TouchStart;
            if (handler != null)
            {
                handler(gesture);
            }
        }
    }
}
