/*
 * Guide step that ends on the first screen touch. OnStart subscribes to EasyTouch's touch-start
 * event and OnFinish unsubscribes, so later touches no longer call FinishStep.
 */
using Qarth;
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public class ScreenTouchCommand : AbstractGuideCommand
    {
        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {
            EasyTouch.On_TouchStart += OnTouchStart;
        }

        protected override void OnFinish(bool forceClean)
        {
            EasyTouch.On_TouchStart -= OnTouchStart;
        }

        private void OnTouchStart(Gesture ges)
        {
            Log.w("=======screen touched======");

            FinishStep();
        }
    }
}
