/*
 * Guide command whose parameter, start, finish and touch hooks all have empty bodies, so running
 * it changes no state in this class.
 */
using Qarth;
using UnityEngine;
using HedgehogTeam.EasyTouch;

namespace SydaTia.Game
{
    public class ShowMonsterCommand : AbstractGuideCommand
    {
        public override void SetParam(object[] pv)
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnFinish(bool forceClean)
        {
        }

        private void OnTouchStart(Gesture ges)
        {
        }
    }
}
